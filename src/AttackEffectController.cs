/*
 * Plays one monster's attack on an enemy. Attack records the attacker's element and critical flag,
 * aims the outgoing trailer from this object at the enemy, and starts the attack animation. Fire,
 * called from that animation, spawns pooled hit, element and critical effects under the enemy and
 * frees them one second later. Shutdown then stops the outgoing trailer and sends the return
 * trailer back to the root object given to Attack. IsFinish goes false when Attack starts and
 * turns true only when the return trailer reports it is done, so callers can poll it between
 * attacks.
 */
using UnityEngine;
using System.Collections;

public class AttackEffectController : MonoBehaviour
{
    /// <summary>
    /// Values are cast to int and handed to AnimationPlayer as clip indexes, so Attack plays index
    /// 0 and LandingOut plays index 5.
    /// </summary>
    public enum eEffectType
    {
        Attack = 0,
        Common,
        Alived,
        Dead,
        LandingIn,
        LandingOut,
    }
    #region field

    [SerializeField]
    private DamageTrailer trailer;
    public DamageTrailer AttackTrailer {
        get {
                return trailer;
        }
    }

    [SerializeField]
    private DamageTrailer returnTrailer;
    public DamageTrailer ReturnTrailer {
        get {
            return returnTrailer;
        }
    }

    [SerializeField]
    private MonsterIconController[] icons;

    [SerializeField]
    private AnimationPlayer animationPlayer;

    [SerializeField]
    private ChainController chainController;
    public ChainController ChainControllerInst {
        get {
            return chainController;
        }
    }

    /// <summary>
    /// Element overlays: Attack enables at most one of these four per attack, matching the
    /// attacker's element.
    /// </summary>
    [SerializeField]
    private GameObject fireEffect;
    
    [SerializeField]
    private GameObject waterEffect;
    
    [SerializeField]
    private GameObject thunderEffect;
    
    [SerializeField]
    private GameObject darkEffect;

	[SerializeField]
	private tk2dSpriteColorContainer container;

	public System.Action OnFinishAttack;
    private GameObject targetObject;
    private GameObject rootObjecet;

	/// <summary>
	/// Copied from the attacker in Attack and read later by Fire, so Fire has to follow an Attack.
	/// </summary>
	private eAttributeType attackAttribute;
    private bool isCritical;

	/// <summary>
	/// Starts true, so a controller that has never attacked reads as finished.
	/// </summary>
	private bool isFinish = true;
    public bool IsFinish {
        get {
            return isFinish;
        }
    }

    #endregion

    #region method

    /// <summary>
    /// Gives every icon the same monster, always with 0 as the second argument.
    /// </summary>
    public void SetMonsterID(int monsterID)
    {
        foreach (var icon in icons)
        {
            icon.SetIcon(monsterID,0);
        }
    }

	public void StopAnimation()
	{
		animationPlayer.Stop ();
	}

    /// <summary>
    /// モンスターへ一度だけアニメーションを掛ける
    /// </summary>
    /// <param name="src">表示するモンスターアイコン</param>
    /// <param name="target">当たっている敵</param>
    public void Show(int monsterID, GameObject src, GameObject target)
    {
        targetObject = target;
        // src becomes a child of this object, so the icon moves with this object's animation.
        GameObjectExtension.AdoptedChild(gameObject, src);

        animationPlayer.Play((int)eEffectType.Attack);
    }

    /// <summary>
    /// 引数のanimationTagを再生する。
    /// </summary>
    public void Play(eEffectType type)
    {
        animationPlayer.RePlay((int)type);
    }
    
    /// <summary>
    /// 敵へ攻撃する
    /// </summary>
    /// <param name="actor">攻撃するモンスターアイコン</param>
    /// <param name="source">つかんでいるパネル</param>
    /// <param name="target">当たっている敵</param>
    /// <param name="root">赤いパネルの場所</param>
    public void Attack(MonsterCardController actor , GameObject source, MonsterController target, GameObject root)
    {
        // Cleared here and set back to true only by OnFinishReturn, after Shutdown's return trip
        // completes.
        isFinish = false;
        rootObjecet = root;
        returnTrailer.StopAllCoroutines();    // (warning:会心状態で連続攻撃時に始点が移動してしまう。のでコルーチン止めて開始地点用のオブジェクトを開始地点へとワープさせる)
        
        // The element and critical flag are read before the reset below. The critical flag is
        // consumed, so the actor's next attack is not critical unless something sets the flag
        // again.
        attackAttribute = actor.StatusFactor.EffectAttribute;
        isCritical = actor.StatusFactor.IsCriticalAttack;
        actor.StatusFactor.IsCriticalAttack = false;
        
        trailer.SourcePosition = gameObject;
        trailer.TargetPosition = target.gameObject;

        // All four overlays are switched off first, so one left over from a previous attack does
        // not linger. eAttributeType.None, or any element not listed, leaves all four off.
        fireEffect.SetActive(false);
        waterEffect.SetActive(false);
        thunderEffect.SetActive(false);
        darkEffect.SetActive(false);
        switch(attackAttribute)
        {
        case eAttributeType.Fire:
            fireEffect.SetActive(true);
            break;
        case eAttributeType.Water:
            waterEffect.SetActive(true);
            break;
        case eAttributeType.Thunder:
            thunderEffect.SetActive(true);
            break;
        case eAttributeType.Dark:
            darkEffect.SetActive(true);
            break;
        }
        
        animationPlayer.RePlay((int)eEffectType.Attack);
    }

    /// <summary>
    /// アニメーションから発射タイミングで呼ぶ
    /// </summary>
    public void Fire()
    {
        //当たったときのエフェクトを生成
        GameObject target = AbstractFactory<EffectFactory>.GetInstance().GetAttackEffect();
        // Effects are parented to the enemy held as the outgoing trailer's target, so they appear
        // on whichever enemy Attack aimed at.
        GameObjectExtension.AdoptedChild(target, trailer.TargetPosition);
        target.SetActive(true);

        GameObject attribute = null;
        // None skips the element effect and leaves attribute null, which tells Wait not to release
        // one.
        if(attackAttribute != eAttributeType.None)
        {
            attribute = AbstractFactory<EffectFactory>.GetInstance().GetAttributeAttackEffect(attackAttribute);
            GameObjectExtension.AdoptedChild(attribute, trailer.TargetPosition);
            attribute.SetActive(true);            
        }
		AbstractManager<SoundManager> .GetInstance().PlaySE(SoundManager.eSETable.SE_PM_007);
        
        // 会心ならエフェクト追加
        GameObject critical = null;
        // A critical hit adds a third pooled effect and a second sound effect on top of the normal
        // hit sound.
        if(isCritical)
        {
            critical = AbstractFactory<EffectFactory>.GetInstance().GetCriticalEffect();
            GameObjectExtension.AdoptedChild(critical, trailer.TargetPosition);
            critical.SetActive(true);
			AbstractManager<SoundManager> .GetInstance().PlaySE(SoundManager.eSETable.SE_PM_008);
        }
        
        // The element is passed by value, so the release goes to the right pool even if a later
        // Attack changes attackAttribute during the one-second wait.
        StartCoroutine(Wait(target, attribute, attackAttribute, critical));
    }

    /// <summary>
    /// After one second, returns each spawned effect to the factory pool it came from. Null
    /// arguments stand for effects that Fire did not spawn.
    /// </summary>
    private IEnumerator Wait(GameObject go, GameObject attribute, eAttributeType attributeType, GameObject critical)
    {
        yield return new WaitForSeconds(1.0f);
        AbstractFactory<EffectFactory>.GetInstance().ReleaseAttackEffect(go);
        if(attribute != null)
        {
            AbstractFactory<EffectFactory>.GetInstance().ReleaseAttributeAttackEffect(attributeType, attribute);
        }

        if(critical != null)
        {
            AbstractFactory<EffectFactory>.GetInstance().ReleaseCriticalEffect(critical);
        }
	}

	public void OnFinishAttackEvent()
	{
		// Nothing happens when no handler is attached.
		if(OnFinishAttack != null)
		{
			OnFinishAttack();
		}
	}

    /// <summary>
    /// 攻撃アニメーションを強制停止する
    /// </summary>
    public void Shutdown()
    {
        // Runs as a coroutine, so the stop and the return start on a later frame.
        StartCoroutine(ShutdownTask());
    }

    private IEnumerator ShutdownTask()
    {
        // (warning:一応1フレーム待つ)
        yield return 0;
        
        // 弾を開放
        var src = trailer.TargetPosition;
        // Stops the outgoing trailer before the return trailer starts from this object's current
        // position.
        trailer.Stop();
        
        // 開始地点に帰る
        returnTrailer.TargetPosition = rootObjecet;
        returnTrailer.SourcePosition = gameObject;
        returnTrailer.OnFinishedSimulateEvent = OnFinishReturn;
        returnTrailer.StartSimulate();
    }

    private void OnFinishReturn()
    {
        isFinish = true;
    }

    public void SetContainerColor(Color c)
    {
        container.SetColor(c);
    }

    public void ResetTrailPosition()
    {
        // Snaps the trail object back onto its parent's origin by zeroing its local position.
        trailer.TrailObject.transform.localPosition = Vector3.zero;
    }

    #endregion
}
