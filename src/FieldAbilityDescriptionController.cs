/*
 * Shows a stack of ability description messages that fly from a source object to a target anchor,
 * in one of two modes chosen by IsEnableAnimation. The animated mode spawns the messages one after
 * another, waits for them to settle and, in wait mode, for a tap, then hides and destroys them
 * itself. The static mode stops time, places the messages and leaves them on screen until
 * HideFieldAbilityDescription restores time and destroys them. Both paths fill one shared list of
 * spawned controllers, which HideFieldAbilityDescription empties, and
 * IsShowingFieldAbilityDescription stays true from spawning until cleanup.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class FieldAbilityDescriptionController : MonoBehaviour
{
	public bool IsEnableAnimation
	{
		get;
		set;
	}

	public Action<bool> SetTapModeVisibleHandler;

	[SerializeField]
	private GameObject monsterMessagePrefab = null;

	[SerializeField]
	private GameObject messageTarget = null;

	[SerializeField]
	private GameObject filter = null;

	[SerializeField]
	private tk2dButtonPhysics2D returnButton = null;

	[SerializeField]
	private tk2dTextMesh returnButtonText = null;

	public bool IsShowingFieldAbilityDescription
	{
		get;
		private set;
	}

	private Action onPressedReturnButtonHandler = null;

	private List<MonsterMessageController> fieldAbilityDescriptionController = null;

	private void OnEnable()
	{
		// The handler is added on enable and removed on disable, so repeated show and hide cycles,
		// which toggle this object, keep a single registration.
		returnButton.ButtonUpEvent += OnPressedReturnButton;
	}

	private void OnDisable()
	{
		returnButton.ButtonUpEvent -= OnPressedReturnButton;
	}

	/// <summary>
	/// The handler is stored rather than subscribed, so each showing can swap it without touching
	/// the button event; a null handler makes the button do nothing.
	/// </summary>
	public void SetReturnButton(bool isEnable, string text, Action handler)
	{
		returnButton.gameObject.SetActive(isEnable);
		returnButtonText.text = text;
		onPressedReturnButtonHandler = handler;
	}

	public void SetFilterEnable(bool enable)
	{
		filter.SetActive(enable);
	}

	public IEnumerator ShowFieldAbilityDescription(List<string> messages, GameObject source)
	{
		// Activation comes first, because coroutines cannot be started on an inactive object and
		// the button event is only registered while enabled.
		gameObject.SetActive(true);
		if (IsEnableAnimation)
		{
			yield return StartCoroutine(ShowFieldAbilityDescriptionTask(messages, source));
		}
		else
		{
			// With animation off, time stops while the messages are shown. It stays at zero, even
			// for an empty list, until HideFieldAbilityDescription sets it back to one.
			Time.timeScale = 0f;

			if (messages.Count == 0) yield break;

			IsShowingFieldAbilityDescription = true;
			fieldAbilityDescriptionController = new List<MonsterMessageController>();
			for (int i = 0; i < messages.Count; ++i)
			{
				GameObject fieldAbilityDescriptionInstance = Instantiate(monsterMessagePrefab) as GameObject;
				fieldAbilityDescriptionInstance.AdoptedChild(messageTarget);
				fieldAbilityDescriptionController.Add(fieldAbilityDescriptionInstance.GetComponent<MonsterMessageController>());
				var trailers = new DamageTrailer[fieldAbilityDescriptionController.Count];
				fieldAbilityDescriptionController[i].SetMessage(messages[i]);
				fieldAbilityDescriptionController[i].gameObject.SetActive(true);
				// The static path calls Stop and starts no timed stop task, so these messages stay
				// until HideFieldAbilityDescription destroys them.
				fieldAbilityDescriptionController[i].Stop();
				// Each row sits 1.15 units below the previous one at both ends of its path; for
				// example, the third message (i = 2) starts and lands 2.3 units lower than the
				// first.
				var offset = new Vector3(0f, -1.15f * i, 0f);
				var sourcePosition = source.transform.position + offset;
				var targetPosition = messageTarget.transform.position + offset;
				trailers[i] = fieldAbilityDescriptionController[i].GetComponent<DamageTrailer>();
				trailers[i].StartSimulate(sourcePosition, targetPosition);
			}
		}
	}

	private IEnumerator ShowFieldAbilityDescriptionTask(List<string> messages, GameObject source)
	{
		if (messages.Count == 0) yield break;

		IsShowingFieldAbilityDescription = true;
		fieldAbilityDescriptionController = new List<MonsterMessageController>();
		for (int i = 0; i < messages.Count; ++i)
		{
			GameObject fieldAbilityDescriptionInstance = Instantiate(monsterMessagePrefab) as GameObject;
			fieldAbilityDescriptionInstance.AdoptedChild(messageTarget);
			fieldAbilityDescriptionController.Add(fieldAbilityDescriptionInstance.GetComponent<MonsterMessageController>());
			var trailers = new DamageTrailer[fieldAbilityDescriptionController.Count];
			fieldAbilityDescriptionController[i].SetMessage(messages[i]);
			fieldAbilityDescriptionController[i].gameObject.SetActive(true);
			var offset = new Vector3(0f, -1.15f * i, 0f);
			var sourcePosition = source.transform.position + offset;
			var targetPosition = messageTarget.transform.position + offset;
			trailers[i] = fieldAbilityDescriptionController[i].GetComponent<DamageTrailer>();
			trailers[i].StartSimulate(sourcePosition, targetPosition);
			// Messages start 0.15 s apart and each stops after the same 2.2 s, so the last one
			// finishes last, which is why only its task is polled below.
			fieldAbilityDescriptionController[i].StartAnimationStopTask(2.2f);
			// 移動と同時に音を鳴らす
			AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE_PM_014a, false);
			yield return new WaitForSeconds(0.15f);
		}

		// The index is in range because an empty list returned early.
		while (fieldAbilityDescriptionController[messages.Count - 1].IsRunningAnimationStopTask)
		{
			yield return null;
		}

		// In wait mode, hiding starts only after the mouse button is released, with the tap prompt
		// shown meanwhile; the handler is called without a null check, so it must be set here.
		if (GameSettings.Instance.IsWaitMode)
		{
			SetTapModeVisibleHandler(true);
			while (!Input.GetMouseButtonUp(0)) yield return 0;

			SetTapModeVisibleHandler(false);
		}

		bool isFinished = false;
		// Messages hide in spawn order with the same 0.15 s stagger. Only the last one reports
		// completion, and the wait below relies on that report.
		for (int i = 0; i < messages.Count; ++i)
		{
			if (i == (messages.Count - 1))
			{
				fieldAbilityDescriptionController[i].HideAnimation(() => isFinished = true);
			}
			else
			{
				fieldAbilityDescriptionController[i].HideAnimation(null);
			}
			yield return new WaitForSeconds(0.15f);
		}

		var startWaitTime = 0f;
		// The callback may already have fired during the staggered waits, in which case no extra
		// frame is spent.
		if (isFinished == false)
		{
			// アニメーションが終了するまで待機
			while (isFinished == false)
			{
				yield return null;
				startWaitTime += Time.deltaTime;
			}
		}

		// This cleanup matches HideFieldAbilityDescription but leaves the object active and time
		// unchanged.
		foreach (var controller in fieldAbilityDescriptionController)
		{
			Destroy(controller.gameObject);
		}

		fieldAbilityDescriptionController.Clear();

		IsShowingFieldAbilityDescription = false;
	}

	public void HideFieldAbilityDescription()
	{
		// Time is restored first, undoing the stop set by the static path. StopAllCoroutines ends
		// an animated sequence started on this component, so it cannot touch destroyed messages.
		// The null check covers a hide before any show created the list.
		Time.timeScale = 1f;
		StopAllCoroutines();
		if (fieldAbilityDescriptionController != null)
		{
			foreach (var controller in fieldAbilityDescriptionController)
			{
				Destroy(controller.gameObject);
			}
			fieldAbilityDescriptionController.Clear();
		}
		gameObject.SetActive(false);
		IsShowingFieldAbilityDescription = false;
	}

	private void OnPressedReturnButton(tk2dButtonPhysics2D button)
	{
		if (onPressedReturnButtonHandler != null)
		{
			onPressedReturnButtonHandler();
		}
	}
}
