/*
 * Base for pooled drop items that fly from a source to a spawn point and then react to ball hits.
 * Show resets the per-use state, places the item and can start a timeout; hits are dropped until
 * Show has finished. An endurance of zero or less hides the item and shows a rank object, which
 * the subclass picks from healRate. Subclasses also supply the break effects and the pool return
 * that DestroyGimmick uses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class DropItemController : GimmickBaseController {
	
	public System.Action<int, int> OnHealEvent;
	public System.Action<DropItemController> OnBreakedEvent;
	public System.Action<DropItemController> OnReleaseEvent;

	protected int		healRate;
	protected float		elapsedTime;
	protected bool		isShow;
	protected DamageTrailer		trailer;
	protected GameObject	dummyParentObject;
	protected string	hideAnimationName;
	protected DropItemModel	item;
	protected SpawnPoint point;

	public DropItemModel Item { get { return item; } }
	public SpawnPoint Point { get { return point; } }

	protected override void Awake()
	{
		trailer = gameObject.GetComponent<DamageTrailer>();
		base.Awake();
		item = gimmickModel as DropItemModel;
		// The collider starts disabled so that a parked item cannot be hit. Show enables it either
		// at once or when the fly-in trailer finishes.
		item.CollideObject.enabled = false;
		// Uses the first animation name that contains "Hide" for the timeout; if no name matches,
		// the field stays null.
		foreach(var name in animationNames)
		{
			if(name.Contains("Hide"))
			{
				hideAnimationName = name;
				break;
			}
		}
	}

	abstract protected void Release();
	abstract protected void SetHealRate();
	abstract protected int GetRank(int rate);
	abstract public void ShowEffects();

	public void Show(GameObject source, SpawnPoint target, PlayerTeamController team, bool isImmediately)
	{
		point = target;
		dummyParentObject = target.gameObject;
		isShow = false;

		this.playerTeam = team;
		collideBallIDList.Clear();
		foreach(var rankObject in item.RankObjects)
			rankObject.SetActive(false);

		// Without a valid show animation ID, this method does not enable the collider, so it keeps
		// whatever state it had.
		if(showAnimationID.IsValid)
		{
			this.animation.Play(showAnimationID.Value);
			trailer.SourcePosition = source;
			trailer.TargetPosition = target.gameObject;
			if(isImmediately)
			{
				item.transform.position = target.transform.position;
				item.CollideObject.enabled = true;
			}
			else
			{
				trailer.StartSimulate();
				trailer.OnFinishedSimulateEvent = () =>
				{
					item.CollideObject.enabled = true;
				};
			}
		}
		// Endurance goes back to the model default on every Show.
		endurance = gimmickModel.DefaultEndurance;
		SetHealRate();
		if(source != null)
		gameObject.transform.position = source.gameObject.transform.position;

		gameObject.SetActive(true);
		isShow = true;

		// A DisableTimeOnSec of zero or less turns the timeout off. With the default of 10, the
		// item hides itself after ten seconds unless it broke first.
		if(0 < item.DisableTimeOnSec)
			StartCoroutine(DisableTask());
	}

	protected void ShowRankObject()
	{
		var rank = GetRank(healRate);
		item.RankObjects[rank].SetActive(true);
	}

	protected void ShowItemEffect()
	{
		AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE1215, false);
		ShowEffects();

		if(OnBreakedEvent != null)
			OnBreakedEvent(this);
	}

	private IEnumerator DisableTask()
	{
		var elapsedTime = 0.0f;
		while(elapsedTime < item.DisableTimeOnSec)
		{
			elapsedTime += Time.deltaTime;
			yield return 0;
		}
		if(isShow)
		{
			this.animation.Play(hideAnimationName);
			isShow = false;
		}
	}

	protected override void OnCollisionBall(BallController ballController)
	{
		if(isShow == false)
			return;

		if(item.IsDestoryBall == true)
			ballController.Shutdown();
		
		// Only Heart, Ball and Mana drops trigger the ball's BallCollidedBox timing; Fever drops
		// do not.
		if( item.DropType == DropItemModel.eDropItemType.Heart ||
		    item.DropType == DropItemModel.eDropItemType.Ball ||
		    item.DropType == DropItemModel.eDropItemType.Mana )
			if( ballController.OnCollideEvent != null)
				ballController.OnCollideEvent(Ability.eExecTiming.BallCollidedBox);

       if(endurance <= 0)
        {
            item.CollideObject.enabled = false;
            isShow = false;

            // Stopping all coroutines cancels a pending DisableTask, so the timeout cannot play
            // the hide animation again.
            StopAllCoroutines();
            if(hideAnimationID.IsValid)
                item.AnimationObject.animation.Play(hideAnimationID.Value);

            ShowRankObject();
        }
        else
        {
            if(collideAnimationID.IsValid)
                item.AnimationObject.animation.Play(collideAnimationID.Value);
        }
	}

    public override void DestroyGimmick()
    {
        if(OnReleaseEvent != null)
            OnReleaseEvent(this);
        // Cleared after use so that a later DestroyGimmick does not notify the same listener
        // twice.
        OnReleaseEvent = null;
        Release();
    }

    /// <summary>
    /// Adds heal to endurance; a negative value lowers it. When the result is zero or less, the
    /// same break steps as a breaking hit run.
    /// </summary>
    public void HealEndurance(int heal)
    {
        endurance += heal;

        if(endurance <= 0)
        {
            item.CollideObject.enabled = false;
            isShow = false;

            StopAllCoroutines();
            if(hideAnimationID.IsValid)
                item.AnimationObject.animation.Play(hideAnimationID.Value);

            ShowRankObject();
        }
    }
}
