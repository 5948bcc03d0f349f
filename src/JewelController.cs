/*
 * Drives one pooled drop effect. Show activates it and plays the drop clip. ShowGold and ShowEgg
 * each play a sound, set the animator trigger handler and play their reward clip. When the
 * animator reports the animation finished, the object returns itself to the effect factory one
 * frame later. The jewel trailers aim at whatever object BonusKeyObject is given, and the egg
 * trailer aims at the target passed to SetEggTarget.
 */
using UnityEngine;
using System.Collections;

public class JewelController : MonoBehaviour
{
	/// <summary>
	/// Cast to int and used as AnimationPlayer clip indexes. This class plays only Drop, GetGold
	/// and GetSoul1.
	/// </summary>
	private enum eAnimationTag
	{
		Drop = 0,
		GetGold,
		GetJewel1, 
		GetJewel2,
		GetJewel3,
		GetSoul1,
		GetSoul2,
		GetSoul3,
	}
	
	#region field
	public GameObject AnimatorObject;
	public tk2dTextMesh TresureGoldText;

	private AnimationPlayer animationPlayer;
	private BonusKeyController bonusKeyController;
	private AnimatorStateChecker animatorState;
	[SerializeField]
	private DamageTrailer[] jewelTrailers;

	[SerializeField]
	private DamageTrailer eggTrailer;

	public GameObject JewelRoot;
	[HideInInspector]
	private GameObject bonusKeyObject;

	public System.Action<int> OnGetGold;

	public GameObject BonusKeyObject
	{
		set{
			this.bonusKeyObject = value;
			// Setting null throws, because GetComponent is called on the value.
			this.bonusKeyController = value.GetComponent<BonusKeyController>();
			this.SetJewelTarget(bonusKeyObject);
		}
	}

	private int dropCount; //獲得する魔法石やゴールドの数

	private DamageCounter goldText;
	#endregion

	#region

	void Awake()
	{
		this.animationPlayer = AnimatorObject.GetComponent<AnimationPlayer>();
		this.animatorState = AnimatorObject.GetComponent<AnimatorStateChecker>();
		this.animatorState.OnFinishedEvent = this.OnFinish;
	}

	private void SetJewelTarget(GameObject target)
	{
		for(int i = 0;i < jewelTrailers.Length;i++)
		{
			jewelTrailers[i].TargetPosition = target;
		}
	}

	public void SetEggTarget(GameObject eggTarget)
	{
		this.eggTrailer.TargetPosition = eggTarget;
	}

	public void Show()
	{
		this.gameObject.SetActive(true);
		animationPlayer.Play((int)eAnimationTag.Drop);
	}

	public void ShowGold(int count)
	{
		AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE1313);
		// Each reward call replaces the trigger handler, so the most recent one decides which
		// handler runs.
		this.animatorState.OnTriggerEvent = this.GetGold;
		dropCount = count;

		// For example, a count of 50 shows "+50Gold".
		this.TresureGoldText.text = string.Format("+{0}Gold", dropCount);
		animationPlayer.Play((int)eAnimationTag.GetGold);
	}

	public void ShowEgg(int rare)
	{
		AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE1312);
		this.animatorState.OnTriggerEvent = this.GetEgg;
		dropCount = rare;

		// The same GetSoul1 clip plays for every rarity; rare is only stored in dropCount.
		animationPlayer.Play((int)eAnimationTag.GetSoul1);
	}
	#endregion

	#region PrivateMethod
	private void OnFinish()
	{
		StartCoroutine(Hide());
	}

	private void GetGold(string tag)
	{
	}

	private void GetEgg(string tag)
	{		
	}

	private IEnumerator Hide()
	{
		// The release is deferred by one frame, so it happens outside the animator callback that
		// started Hide.
		yield return 0;
		AbstractFactory<EffectFactory>.GetInstance ().ReleaseJewelEffect (gameObject);
	}
	#endregion
}
