/*
 * Plays the limit-break cutscene. The base instance is reparented, material icons fill up to five
 * slots, and the description, result BP and level-up figures are derived from the BP difference.
 * Show enables the root animator, and ShowUpdate starts polling for a skip tap. When the main
 * animation ends or a tap skips it, the BGM changes, the "End" trigger fires, the material slots
 * hide and a sound effect plays. Once the end animation finishes, the next tap fades out and pops
 * the view, and Hide destroys the base instance.
 */
using System.Collections;
using UnityEngine;

public class MonsterLimitBreakDirectionViewController : UIViewController
{
	[SerializeField]
	private GameObject baseInstanceParent;

	[SerializeField]
	private GameObject[] materialInstanceParent = new GameObject[5];

	[SerializeField]
	private Animator rootAnimator;
	[SerializeField]
	private AnimatorStateChecker animatorStateChecker;
	/// <summary>
	/// Reports the end of the "End" animation, which unlocks the final tap.
	/// </summary>
	[SerializeField]
	private AnimatorStateChecker endAnimationChecker;

	[SerializeField]
	private tk2dBaseSprite[] materialSprites = new tk2dBaseSprite[5];

	[SerializeField]
	private GameObject levelupObject;

	[SerializeField]
	private MonsterDescriptionViewController monsterViewController;

	[SerializeField]
	private tk2dTextMesh resultBpText;
	
	
	private GameObject baseInstance;
	private MonsterLevelupController levelupController;

	private bool enableSkip;
	
	protected override void Awake()
	{
		this.endAnimationChecker.OnFinishedEvent = OnFinishedLimitBreakEndAnimation;

		levelupController = levelupObject.GetComponent<MonsterLevelupController>();
		// Stays inactive in this class; only its parameters are set.
		levelupObject.SetActive(false);
		
		base.Awake();
	}

	public void SetMonstersData(GameObject baseInstance, int[] materialMonsterIds, InventoryModel baseModel, InventoryModel beforeBaseModel)
	{
		if (baseInstance != null)
		{
			this.baseInstance = baseInstance;
			this.baseInstance.AdoptedChild(baseInstanceParent);
			this.baseInstance.transform.localScale = Vector3.one;
		}

		// Slots past the end of materialMonsterIds are hidden, and IDs beyond the slot count are
		// ignored. With 3 IDs, slots 0 to 2 get icons and slots 3 and 4 are hidden.
		for (var i = 0; i < materialInstanceParent.Length; i++)
		{
			if (i < materialMonsterIds.Length)
			{
				materialInstanceParent[i].gameObject.SetActive(true);
				MonsterIconFactory.GetInstance().BuildIcon(materialMonsterIds[i], 0, materialSprites[i]);
			}
			else
			{
				materialInstanceParent[i].gameObject.SetActive(false);
			}
		}

		if (baseModel != null)
		{
			// モンスター詳細
			monsterViewController.SetMonster(baseModel.Instance);
			
			// 結果BPテキスト
			resultBpText.text = baseModel.BP.ToString();
		}

		// These stay at 0 unless both models are given.
		var getBp = 0;
		var getLimitExp = 0;
		var getLimitMoney = 0;
		
		if (baseModel != null && beforeBaseModel != null)
		{
			// For example, a before BP of 3 and an after BP of 5 give getBp 2, so both exp and
			// money are 20. SetParams receives money before exp.
			getBp = baseModel.BP - beforeBaseModel.BP;
			getLimitExp = getBp * 10;
			getLimitMoney = getBp * 10;
		}
		
		levelupController.SetParams(getBp, getLimitMoney, getLimitExp);
	}
	
	private IEnumerator SkipTask()
	{
		enableSkip = true;
		while (enableSkip)
		{
			// A tap jumps straight to the end handling of the main animation.
			if (Input.GetMouseButtonDown(0))
			{
				OnFinishedLimitBreakAnimation();
			}
			
			yield return null;
		}
	}

	private void OnFinishedLimitBreakAnimation()
	{
		// Runs on both a natural end and a skip, so the BGM switch and sound effect happen either
		// way.
		SoundManager.GetInstance().PlayBGM(SoundManager.eBGMTable.BGM_PM_01);
		// Stops SkipTask, so later taps cannot run this again.
		enableSkip = false;
		rootAnimator.SetTrigger("End");

		foreach (var instance in materialInstanceParent)
		{
			instance.SetActive(false);
		}

		SoundManager.GetInstance().PlaySE(SoundManager.eSETable.SE1247, false);
	}
	
	private void OnFinishedLimitBreakEndAnimation()
	{
		StartCoroutine(FinishLimitBreakDirection());
	}

	private IEnumerator FinishLimitBreakDirection()
	{
		while (true)
		{
			// Only the first tap after the end animation counts; the view pops after the 0.1 s
			// fade.
			if (Input.GetMouseButtonDown(0))
			{
				FadeManager.GetInstance().FadeOut(Color.black, 0.1f, () => navigationController.Pop());
				break;
			}
			
			yield return null;
		}
	}
	
	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		if (baseInstance != null)
		{
			baseInstance.SetActive(true);
		}
		
		rootAnimator.enabled = true;
		animatorStateChecker.OnFinishedEvent = OnFinishedLimitBreakAnimation;
		
		base.Show(finishedEvent, hashTag);
	}
	
	protected override void ShowUpdate(float deltaTime)
	{
		ShowFinish();
		StartCoroutine(SkipTask());
	}
	
	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		enableSkip = false;
		// Only the base instance is destroyed, because the materials are icons drawn into
		// serialized sprites.
		DestroyMonsterObjects();

		base.Hide(finishedEvent, hashTag);
	}
	
	protected override void HideUpdate(float deltaTime)
	{
		// Fades back in from the black fade-out over 0.1 s.
		FadeManager.GetInstance().FadeIn(Color.black, 0.1f, null);
		HideFinish();
	}

	private void DestroyMonsterObjects()
	{
		if (baseInstance != null)
		{
			Destroy(baseInstance);
		}
	}
}
