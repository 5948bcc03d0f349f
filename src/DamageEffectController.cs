/*
 * Shows one pooled damage or heal number. SetDamage stores the absolute amounts and the effect
 * type, writes the source amount to the text and plays a sound. StartCounter then counts the
 * display from the source amount to the real one. When the animator reports the animation
 * finished, the object releases itself to the factory pool for its effect type. SetDamage depends
 * on OnEnable having run first, because it writes to the text mesh that OnEnable caches.
 */
using UnityEngine;

/// <summary>
///  ダメージ表示がしたい場合のコントローラースクリプト(warning:Animationのjump(共通遷移)の次のフレームにジャンプしないと動かない)
/// </summary>
[ExecuteInEditMode]
public class DamageEffectController : MonoBehaviour
{
	public enum eDamageEffectType
	{
		Normal = 0,
		Weak,
		Strong,
		Player,
		Heal,
		ManaHeal,
		ManaDamage,
		// Ball count taken away (Curse) or added (Eisele), shown on the turn counter.
		Curse,
		Eisele,
	}

    public const float StrongDamageFactor = 3f;
    public const float WeakDamageFactor = 0.7f;
    public const float WeakAttributeDamageFactor = 0.5f;
    #region field
    private tk2dTextMesh textMesh;
    private AnimatorStateChecker stateChacker;

	[SerializeField]
	private DamageCounter damageCounter;

	private eDamageEffectType effectType;

	private int realDamage;
	private int sourceDamage;

    #endregion

    #region method
    // Use this for initialization
    void OnEnable () 
    {
        if(textMesh == null)
        {
            textMesh = gameObject.GetComponentInChildren<tk2dTextMesh>();
        }
        if(stateChacker == null)
        {
            stateChacker = gameObject.GetComponentInChildren<AnimatorStateChecker>();
        }

		//アニメション終了時にオブジェクトを破棄する
        stateChacker.OnFinishedEvent = () => 
            {
				AbstractFactory<EffectFactory>.GetInstance().ReleaseDamageEffect(effectType , gameObject);
            };
	}

	public void StartCounter()
	{
		this.damageCounter.CounterStart(this.sourceDamage, this.realDamage);
	}

	//---------------------------
	// 補正後のダメージ・補正前のダメージ・表示の情報をセットしてください
	//---------------------------
	public void SetDamage(int realDamage, int sourceDamage, eDamageEffectType type)
	{
		this.effectType = type;
        // Signs are dropped: SetDamage(-120, -200, Normal) shows 200 and later counts down to 120.
        this.realDamage = Mathf.Abs(realDamage);
        this.sourceDamage = Mathf.Abs(sourceDamage);
        this.textMesh.text = Mathf.Abs(this.sourceDamage).ToString();
		if(type == eDamageEffectType.Heal || type == eDamageEffectType.ManaHeal || type == eDamageEffectType.ManaDamage)
		{
			AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE1208);
		}
		else
		{
			AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE_PM_011);
		}
	}

    #endregion
}
