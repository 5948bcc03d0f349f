/*
 * Plays the evolution cutscene using base, evolved and material GameObjects that the caller builds
 * and hands over; they are reparented under anchor objects and destroyed on Hide. Show resets
 * their visibility and enables the root animator, and ShowUpdate completes the show at once and
 * starts polling for a skip tap. When the main animation ends, or a tap skips it, the "End"
 * trigger fires, the base and materials are hidden, and the evolved monster and the unveiling
 * sub-view appear. After the unveiling animation ends, the next tap fades to black and pops this
 * view, and HideUpdate fades back in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MonsterEvolutionDirectionViewController : UIViewController
{
	[SerializeField]
	private GameObject baseMonsterParent;
	/// <summary>
	/// Indexed in step with the materialInstances array passed to SetMonstersData, so it must be at
	/// least as long as that array.
	/// </summary>
	[SerializeField]
	private GameObject[] materialMonsterParent = new GameObject[5];

	[SerializeField]
	private Animator rootAnimator;
	[SerializeField]
	private AnimatorStateChecker animatorStateChecker;
	[SerializeField]
	private GameObject fadeSprite;

	[SerializeField]
	private UISubViewPrefab unveiling;
	
	/// <summary>
	/// These instances are adopted from the caller and destroyed in DestroyMonsterObjects.
	/// </summary>
	private GameObject baseMonsterInstance;
	private GameObject evolutionMonsterInstance;
	private List<GameObject> materialMonsterInstances;

	private AnimatorStateChecker unveilingStateChecker;

	/// <summary>
	/// Keeps SkipTask looping; clearing it ends the coroutine on its next frame.
	/// </summary>
	private bool enableSkip;
	
	public System.Action<MonsterModel> OpenMonsterInfoTab;

	private UnveilingController unveilingControlller;
	
	protected override void Awake()
	{
		materialMonsterInstances = new List<GameObject>();
		unveilingStateChecker = unveiling.Instance.GetComponent<AnimatorStateChecker>();
		// Set once here, so every unveiling end leads to FinishEvolutionDirection.
		unveilingStateChecker.OnFinishedEvent = OnFinishedUnveilingAnimation;

		unveilingControlller = unveiling.Instance.GetComponent<UnveilingController>();
		
		base.Awake();
	}
	
	/// <summary>
	/// A null base or evolution instance is skipped and the earlier field value stays.
	/// evolutionMonster must be non-null because its ID is read for the unveiling rarity and name.
	/// </summary>
	public void SetMonstersData(GameObject baseInstance, GameObject evolutionInstance, MonsterModel evolutionMonster, GameObject[] materialInstances)
	{
		if (baseInstance != null)
		{
			this.baseMonsterInstance = baseInstance;
			this.baseMonsterInstance.AdoptedChild(baseMonsterParent);
			this.baseMonsterInstance.transform.localScale = new Vector3(1f, 1f, 1f);
		}

		if (evolutionInstance != null)
		{
			this.evolutionMonsterInstance = evolutionInstance;
			this.evolutionMonsterInstance.AdoptedChild(baseMonsterParent);
			// Kept hidden until UnveilingTask reveals it.
			this.evolutionMonsterInstance.SetActive(false);
			this.evolutionMonsterInstance.transform.localScale = new Vector3(1f, 1f, 1f);
		}

		MonsterModelMaster master = PlayerManager.GetMonsterMaster(evolutionMonster.ID);
		unveilingControlller.SetMonster(master.Rare, master.Name);

		// The list is rebuilt on each call.
		materialMonsterInstances.Clear();

		// Null entries are skipped but keep their index, so positions hold: [a, null, c] puts a
		// under parent 0 and c under parent 2, and the list holds a and c.
		for (int i = 0; i < materialInstances.Length; i++)
		{
			if (materialInstances[i] == null)
			{
				continue;
			}

			materialMonsterInstances.Add(materialInstances[i]);
			materialInstances[i].AdoptedChild(materialMonsterParent[i]);
			materialInstances[i].transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}
	
	private void OnFinishedEvolutionAnimation()
	{
		// Stops SkipTask, so later taps cannot run this again.
		enableSkip = false;
		rootAnimator.SetTrigger("End");
		StartCoroutine(UnveilingTask());
	}

	private IEnumerator UnveilingTask()
	{
		if (baseMonsterInstance != null)
		{
			baseMonsterInstance.SetActive(false);
		}

		if(evolutionMonsterInstance != null)
		{
			evolutionMonsterInstance.SetActive(true);
		}

		foreach (var materialMonsterInstance in materialMonsterInstances)
		{
			materialMonsterInstance.SetActive(false);
		}
		
		unveiling.Instance.SetActive(true);
		
		// Waits one frame after activating the unveiling view before hiding the fade sprite and
		// playing the sound effect.
		yield return null;
		fadeSprite.SetActive(false);
		SoundManager.GetInstance().PlaySE(SoundManager.eSETable.SE1247, false);
	}
	
	private void OnFinishedUnveilingAnimation()
	{
		StartCoroutine(FinishEvolutionDirection());
	}
	
	private IEnumerator SkipTask()
	{
		enableSkip = true;
		while (enableSkip)
		{
			// A tap during the main animation jumps straight to its end handling.
			if (Input.GetMouseButtonDown(0))
			{
				OnFinishedEvolutionAnimation();
			}
			
			yield return null;
		}
	}

	private IEnumerator FinishEvolutionDirection()
	{
		// Polls every frame until the first tap; the 0.1 s black fade then pops the view in
		// OnFinishedFadeOut.
		while (true)
		{
			if (Input.GetMouseButtonDown(0))
			{
				FadeManager.GetInstance().FadeOut(Color.black, 0.1f, OnFinishedFadeOut);
				break;
			}
			
			yield return null;
		}
	}

	private void OnFinishedFadeOut()
	{
		navigationController.Pop();
	}
	
	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		// The reset comes before base.Show so that a reused view starts from the pre-evolution
		// state.
		unveiling.Instance.SetActive(false);

		if (baseMonsterInstance != null)
		{
			baseMonsterInstance.SetActive(true);
		}

		if (evolutionMonsterInstance != null)
		{
			evolutionMonsterInstance.SetActive(false);
		}

		foreach (var materialMonsterInstance in materialMonsterInstances)
		{
			if (materialMonsterInstance != null)
			{
				materialMonsterInstance.SetActive(true);
			}
		}

		rootAnimator.enabled = true;
		animatorStateChecker.OnFinishedEvent = OnFinishedEvolutionAnimation;
		
		base.Show(finishedEvent, hashTag);
	}
	
	protected override void ShowUpdate(float deltaTime)
	{
		// The show completes at once; the cutscene itself runs on the animator, and skip polling
		// starts alongside it.
		ShowFinish();
		StartCoroutine(SkipTask());
	}
	
	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		// Stops skip polling before the objects it would act on are destroyed.
		enableSkip = false;
		DestroyMonsterObjects();

		base.Hide(finishedEvent, hashTag);
	}
	
	protected override void HideUpdate(float deltaTime)
	{
		// Undoes the black fade-out from FinishEvolutionDirection over 0.1 s.
		FadeManager.GetInstance().FadeIn(Color.black, 0.1f, null);
		HideFinish();
	}

	private void DestroyMonsterObjects()
	{
		if (baseMonsterInstance != null)
		{
			Destroy(baseMonsterInstance);
		}

		if (evolutionMonsterInstance != null)
		{
			Destroy(evolutionMonsterInstance);
		}

		foreach (var materialMonsterInstance in materialMonsterInstances)
		{
			if (materialMonsterInstance != null)
			{
				Destroy(materialMonsterInstance);
			} 
		}
	}
}
