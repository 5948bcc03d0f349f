/*
 * Plays the feeding animation after a training request succeeds: the materials line up and attack
 * the base one by one while running totals of experience, bonus factor, plus value and skill level
 * are shown, then the result cell counts up the gained experience. Control moves through
 * animator-finished callbacks: StartTrainingDirection hooks the start animation, each food
 * animation calls OnFinishedFoodAnimation to slide the line forward or end, EndTraining hooks the
 * end animation, and FinishTrainingDirection waits for the result and a tap before fading out and
 * popping the view. The skip button either jumps to the final totals or cuts the result count
 * short.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[RequireComponent(typeof(TrainingExpTextManager))]
[RequireComponent(typeof(TrainingResultMonsterCellController))]
public class MonsterTrainingDirectionViewController : UIViewController
{
	/// <summary>
	/// One slot per material; Awake records each slot's starting local position into foodPositions
	/// by index, so the two lists line up.
	/// </summary>
	[SerializeField] private GameObject[] foodObjects = new GameObject[6];
	[SerializeField] private tk2dButtonPhysics2D skipButton = null;
	[SerializeField] private GameObject baseMonsterRoot = null;
	[SerializeField] private tk2dTextMesh baseMonsterPlusText = null;
	[SerializeField] private AnimationPlayer baseMonsterPlusAnim = null;
	[SerializeField] private AnimationPlayer skillLvUpAnim = null;

	private MonsterTrainingReceived trainingReceived = null;
	private InventoryModel baseMonster;
	private InventoryModel prevBaseMonster;
	private List<MonsterTrainingReceived.TrainingDetail> foodMonsters;
	private Animator rootAnimator;
	private Animator baseAnimator;
	private List<Vector3> foodPositions;

	/// <summary>
	/// Index of the material currently attacking; it indexes foodMonsters, foodObjects,
	/// detailSkillLevels and the received details alike.
	/// </summary>
	private int activeFoodIndex = 0;
	private int currentTotalExp = 0;
	private float currentTotalMagnification = 1.0f;
	private float prevTotalMagnification = 1.0f;
	private int lastTotalExp = 0;
	private int currentBasePlus = 0;
	private int currentSkillLevel;
	private int[] detailSkillLevels;
	/// <summary>
	/// Set by skipping so that later food animation callbacks stop advancing the sequence.
	/// </summary>
	private bool isSkip = false;
	private bool isPlayingTrainingResult = false;
	/// <summary>
	/// True only when base, previous base and at least one material are present; otherwise the
	/// fight steps are bypassed.
	/// </summary>
	private bool isGotMonsterModelsNormally = false;
	
	private const int DefaultTotalExp = 0;
	private const float DefaultTotalMagnification = 1.0f;

	private TrainingExpTextManager expTextManager;
	private TrainingResultMonsterCellController resultController;

	private HomeTabController homeTabController;

	protected override void Awake ()
	{
		expTextManager = GetComponent<TrainingExpTextManager>();
		resultController = GetComponent<TrainingResultMonsterCellController>();

		foodMonsters = new List<MonsterTrainingReceived.TrainingDetail>();
		foodPositions = new List<Vector3>();
		rootAnimator = GetComponentInChildren<Animator>();
		baseAnimator = baseMonsterRoot.GetComponentInChildren<Animator>();

		skipButton.ButtonPressedEvent += OnPressedSkipButton;
		// Both magnification animations share one finish handler, which commits the running total
		// to the text.
		expTextManager.OnFinishedPlusExpAnimEvent = OnFinishedPlusExpAnimation;
		expTextManager.OnFinishedPlusMagniAnimEvent = OnFinishedPlusMagnificationAnimation;
		expTextManager.OnFinishedPlusMagniSuperAnimEvent = OnFinishedPlusMagnificationAnimation;

		foreach(var foodObject in foodObjects)
		{
			foodPositions.Add(foodObject.transform.localPosition);
			foodObject.GetComponent<AnimatorStateChecker>().OnFinishedEvent = OnFinishedFoodAnimation;
		}
		base.Awake();
	}

	protected override void Start ()
	{
		base.Start();
	}

	public void SetHomeTabController(HomeTabController homeTabController)
	{
		this.homeTabController = homeTabController;
	}

	public void StartTrainingDirection(InventoryModel baseMonsterModel,
	                                   MonsterTrainingReceived received,
	                                   int[] detailSkillLevels)
	{
		// Counters and food slots are reset first so values from an earlier run do not carry over.
		ResetFoodMonster();
		activeFoodIndex = 0;
		isSkip = false;
		// The skip button stays inactive until the start animation finishes.
		skipButton.collider2D.enabled = false;
		currentTotalExp = lastTotalExp = DefaultTotalExp;
		prevTotalMagnification = currentTotalMagnification = DefaultTotalMagnification;
		expTextManager.SetTotalExp(currentTotalExp);
		expTextManager.SetTotalMagnification(currentTotalMagnification);
		trainingReceived = received;
		SetBaseMonster(baseMonsterModel, received.PrevBaseMonsterInstance);
		SetSelectMonsters(received, detailSkillLevels);
		isGotMonsterModelsNormally = baseMonster != null && prevBaseMonster != null && foodMonsters.Count > 0;

		var checker = rootAnimator.GetComponent<AnimatorStateChecker>();
		// Replaces any earlier handler, so the end of the start animation leads into the fight
		// sequence.
		checker.OnFinishedEvent = OnFinishedStartAnimation;
	}

	private void ResetFoodMonster()
	{
		for(int i=0; i<foodObjects.Length; i++)
		{
			// Restores each slot to its recorded position, since MoveFoodMonster shifts slots
			// forward during a run, and stops its animator until its turn.
			foodObjects[i].transform.localPosition = foodPositions[i];
			foodObjects[i].SetActive(true);
			foodObjects[i].GetComponent<Animator>().enabled = false;
			foodObjects[i].GetComponent<AnimatorStateChecker>().enabled = false;
			foodObjects[i].GetComponent<FoodMonsterIconManager>().DisableAllIcon();
		}
	}

	private void SetBaseMonster(InventoryModel baseModel, InventoryModel prevBaseModel)
	{
		baseMonster = baseModel;
		prevBaseMonster = prevBaseModel;

		if(prevBaseMonster != null)
		{
			// The plus value is read before Rebuild, which receives the new model's Plus, so the
			// label starts from the old value and StartMonsterFight counts upward from it.
			int plusValue = prevBaseMonster.Plus;
			var monsterMaster = PlayerManager.GetMonsterMaster(prevBaseMonster.MonsterID);
			prevBaseMonster.Instance.Rebuild(monsterMaster, DefaultTotalExp, baseMonster.Plus, baseMonster.BP, baseMonster.SkillRank, baseMonster.AttributeLevel);
			resultController.SetMonster (prevBaseMonster);
			if(plusValue > 0)
			{
				baseMonsterPlusText.text = 	"+" + plusValue;
			}
			else
			{
				baseMonsterPlusText.text = string.Empty;
			}
			currentBasePlus = plusValue;
			currentSkillLevel = prevBaseModel.SkillRank;
		}
	}
	
	private void SetSelectMonsters(MonsterTrainingReceived received, int[] skillLevels)
	{
		foodMonsters.Clear();
		foreach(var model in received.Details)
		{
			// Null details are dropped, so foodMonsters can be shorter than the received list.
			if(model == null)	continue;

			foodMonsters.Add(model);
		}

		for(int i=0; i<foodObjects.Length; i++)
		{
			// Slots beyond the number of materials are hidden.
			if(i >= foodMonsters.Count)
			{
				foodObjects[i].SetActive(false);
				continue;
			}
			detailSkillLevels = skillLevels;
			var iconManager = foodObjects[i].GetComponent<FoodMonsterIconManager>();
			iconManager.SetCharacterIcon(foodMonsters[i].MonsterId);
			if(baseMonster != null)
			{
				// A non-friend material with the base's MonsterId gets a skill-up icon while the
				// base has a skill and its previous skill rank is below the cap for its rarity.
				if(foodMonsters[i].MonsterId == baseMonster.MonsterID && !foodMonsters[i].IsFriend)
				{
					var monsterMaster = PlayerManager.GetMonsterMaster(baseMonster.MonsterID);
					if(baseMonster.SkillID > 0 && 
					   !MonsterSkillRankMaster.IsMaxSkillRank(prevBaseMonster.SkillRank, monsterMaster.Rare))
					{
						iconManager.SetSkillLvUpIcon(true);
					}
				}
			}
			if(foodMonsters[i].IsFriend)
			{
				iconManager.SetFriendIcon(true);
				iconManager.SetFriendName(foodMonsters[i].FriendName);
			}
			if(foodMonsters[i].Plus > 0)
			{
				iconManager.SetPlusIcon(foodMonsters[i].Plus);
			}
			if(received.Details[i].IsQuestion)
			{
				iconManager.SetQuestionIcon(true);
			}
		}
	}

	private void OnFinishedStartAnimation()
	{
		skipButton.collider2D.enabled = true;
		// Without complete models the fight is bypassed and the food-finished handler decides
		// whether to advance or end.
		if(isGotMonsterModelsNormally)
		{
			StartMonsterFight();
		}
		else
		{
			OnFinishedFoodAnimation();
		}
	}

	private void StartMonsterFight()
	{
		var foodAnimator = foodObjects[activeFoodIndex].GetComponent<Animator>();
		foodAnimator.enabled = true;
		foodAnimator.SetTrigger("Food_attack00");
		baseAnimator.SetTrigger("Target_attack");
		AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE1260, false);

		PlayPlusExp(foodMonsters[activeFoodIndex].Exp);
		if(trainingReceived.Details[activeFoodIndex].IsQuestion)
		{
			float factor = trainingReceived.Details[activeFoodIndex].Factor;
			PlayPlusMagnification(factor);
		}

		var foodMasterID = foodMonsters[activeFoodIndex].MonsterId;
		var foodMonsterMaster = PlayerManager.GetMonsterMaster(foodMasterID);
		//進化前、進化後なら＋値加算
		if( foodMonsters[activeFoodIndex].Plus > 0 &&
		    (int)baseMonster.Instance.Tribe.Tribe == foodMonsterMaster.Tribe &&
		    foodMonsters[activeFoodIndex].IsPlus)
		{
			currentBasePlus += foodMonsters[activeFoodIndex].Plus;
			// The plus value is kept within 0 to 300; for example 280 plus a material's 50 shows
			// +300.
			currentBasePlus = Mathf.Clamp(currentBasePlus, 0, 300);
			baseMonsterPlusText.text = "+"+currentBasePlus;
			baseMonsterPlusAnim.Play();
		}

		var baseMonsterMaster = PlayerManager.GetMonsterMaster(baseMonster.MonsterID);
		var isBaseSelfTraining = baseMonster.MonsterID == foodMonsters[activeFoodIndex].MonsterId;
		// These checks use the running currentSkillLevel, so once earlier materials reach the cap,
		// later ones play no skill-up animation.
		var isMaxSkillRank = MonsterSkillRankMaster.IsMaxSkillRank(currentSkillLevel, baseMonsterMaster.Rare);
		if( baseMonster.SkillID > 0 && isBaseSelfTraining && !isMaxSkillRank && !foodMonsters[activeFoodIndex].IsFriend )
		{
			skillLvUpAnim.Play();
			// Adds the value passed in for this material (the training view passes each material's
			// skill rank) and keeps the result between 1 and the rarity's maximum.
			currentSkillLevel += detailSkillLevels[activeFoodIndex];
			var maxRank = MonsterSkillRankMaster.GetMaxSkillRank(baseMonsterMaster.Rare);
			currentSkillLevel = Mathf.Clamp(currentSkillLevel, 1, maxRank);
		}
	}

	private void PlayPlusExp(int exp)
	{
		// If the previous +exp animation is still running, the total before this material is
		// committed first so the displayed sum keeps up.
		if(expTextManager.IsPlayingPlusExpAnim)
		{
			OnFinishedPlusExpAnimation();
		}
		expTextManager.PlayPlusExp(exp);
		currentTotalExp += exp;
	}

	private void PlayPlusMagnification(float factor)
	{
		AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE1215, false);

		// Rounds the factor up to one decimal: 0.23 becomes 2.3, then 3, then 0.3.
		factor *= 10f;
		factor = Mathf.Ceil(factor);
		factor /= 10f;
		if(expTextManager.IsPlayingPlusMagniAnim)
		{
			OnFinishedPlusMagnificationAnimation();
		}
		// Factors of 1.0 or more use the larger animation.
		if(1.0f <= factor)
		{
			expTextManager.PlayPlusMagnificationSuper(factor);
		}
		else
		{
			expTextManager.PlayPlusMagnification(factor);
		}
		// The previous total is kept so the finish handler plays the total animation only when the
		// sum changed.
		prevTotalMagnification = currentTotalMagnification;
		currentTotalMagnification += factor;

	}

	private void OnFinishedFoodAnimation()
	{
		if(isSkip)	return;

		// Advances while another material remains; after the last one the server's AddExp, not the
		// local sum, becomes the final figure.
		if(activeFoodIndex + 1 < foodMonsters.Count)
		{
			activeFoodIndex++;
			StartCoroutine("MoveFoodMonster");
		}
		else
		{
			expTextManager.SetLastExpText(trainingReceived.AddExp);
			lastTotalExp = trainingReceived.AddExp;
			EndTraining();
		}
	}
	
	/// <summary>
	/// Slides the remaining materials forward over 0.5 seconds: material i moves to slot i -
	/// activeFoodIndex, so with activeFoodIndex 2, material 2 takes slot 0 and material 3 slot 1.
	/// It is started by name so SkipTrainingDirection can stop it by name.
	/// </summary>
	private IEnumerator MoveFoodMonster()
	{
		List<Vector3> currentPos = new List<Vector3>();
		foreach(var obj in foodObjects)
		{
			currentPos.Add(obj.transform.localPosition);
		}
		float time = 0;
		while(true)
		{
			time += Time.deltaTime;
			for(int i=activeFoodIndex; i<foodMonsters.Count; i++)
			{
				var pos = Vector3.Lerp(currentPos[i], foodPositions[i - activeFoodIndex], time / 0.5f);
				foodObjects[i].transform.localPosition = pos;
			}
			// Vector3.Lerp clamps its t to 1, so the last frame lands exactly on the target before
			// the loop breaks.
			if(time / 0.5f >= 1.0f)	break;
			yield return null;
		}
		StartMonsterFight();
	}

	private void OnFinishedPlusExpAnimation()
	{
		expTextManager.SetTotalExp(currentTotalExp);
	}

	private void OnFinishedPlusMagnificationAnimation()
	{
		expTextManager.SetTotalMagnification(currentTotalMagnification);
		if(currentTotalMagnification != prevTotalMagnification)
		{
			expTextManager.PlayTotalMagnificationAnim();
		}
	}

	private void EndTraining()
	{
		// Rebinds the root animator's finish callback to the end stage before triggering it; the
		// skip button is off while the end animation plays.
		rootAnimator.GetComponent<AnimatorStateChecker>().OnFinishedEvent = OnFinishedEndAnimation;
		rootAnimator.SetTrigger("End");
		skipButton.collider2D.enabled = false;
	}

	private void OnFinishedEndAnimation()
	{
		StartCoroutine(FinishTrainingDirection());
		skipButton.collider2D.enabled = true;
	}

	private IEnumerator FinishTrainingDirection()
	{
		// The result cell's GetExp coroutine clears this flag through its callback; while it is
		// set, the skip button breaks the result instead of skipping the direction.
		isPlayingTrainingResult = true;
		if(isGotMonsterModelsNormally)
		{
			StartCoroutine (resultController.GetExp (lastTotalExp, () => isPlayingTrainingResult = false));
		}
		else
		{
			isPlayingTrainingResult = false;
		}
		while(isPlayingTrainingResult)
		{
			yield return null;
		}
		// One extra frame passes before polling, then the first press of mouse button 0 starts the
		// closing fade.
		yield return null;
		while(true)
		{
			if(Input.GetMouseButtonDown(0))
			{
				rootAnimator.SetTrigger("Start");
				yield return null;

				homeTabController.TitleFadeController.FadeOut(
					Color.black,
					fadeTime: 0.1f,
					onFinishedEvent: () =>
					{
						// The view is popped while the screen is black, then faded back in.
						navigationController.Pop();
					    homeTabController.TitleFadeController.FadeIn(
								Color.black,
								fadeTime: 0.1f);
					});
				yield break;
			}
			yield return null;
		}
	}

	private void OnPressedSkipButton(tk2dButtonPhysics2D button)
	{
		if(isPlayingTrainingResult)
		{
			SkipTrainingResult();
		}
		else
		{
			SkipTrainingDirection();
		}
	}

	private void SkipTrainingDirection()
	{
		isSkip = true;
		StopCoroutine("MoveFoodMonster");
		// Jumps straight to the final state: exp is the local sum of material exp, the factor is
		// the server's SumBonus, and prev equals current so no total animation replays.
		int total = 0;
		foreach(var food in foodMonsters)
		{
			total += food.Exp;
		}
		currentTotalExp = total;
		currentTotalMagnification = trainingReceived.SumBonus;
		prevTotalMagnification = currentTotalMagnification;
		
		// The base's post-training Plus replaces the running value; the label is left as it is
		// when that value is 0.
		currentBasePlus = baseMonster.Plus;
		if(currentBasePlus > 0)
		{
			baseMonsterPlusText.text = "+" + currentBasePlus;
		}
		
		expTextManager.SetTotalExp(currentTotalExp);
		expTextManager.SetTotalMagnification(currentTotalMagnification);
		expTextManager.SetLastExpText(trainingReceived.AddExp);
		lastTotalExp = trainingReceived.AddExp;
		EndTraining();
	}

	private void SkipTrainingResult()
	{
		resultController.Break();
	}

	public override void Show (FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show (finishedEvent, hashTag);
	}

	protected override void ShowUpdate (float deltaTime)
	{
		// No show transition: each update finishes immediately, and HideUpdate does the same for
		// hiding.
		ShowFinish ();
	}

	public override void Hide (FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide (finishedEvent, hashTag);
	}

	protected override void HideUpdate (float deltaTime)
	{
		HideFinish ();
	}
}
