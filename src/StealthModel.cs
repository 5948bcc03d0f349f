/*
 * Settings for the stealth gimmick: the object to reveal, its show effect and how long it stays
 * visible. Awake adds the StealthController.
 */
using UnityEngine;

public class StealthModel : GimmickBaseModel
{
    /// <summary>
    /// ステルスするオブジェクト
    /// </summary>
    public GameObject StealthObject;
    
    /// <summary>
    /// 見えるようになるときのエフェクト
    /// </summary>
    public GameObject ShowEffectPrefab;

	/// <summary>
	/// 可視の時間
	/// </summary>
	public float VisibleTime = 2.0f;   // sec.

	protected override void Awake ()
	{
		base.Awake ();
		base.gameObject.AddComponent<StealthController> ();
	}

	public override void CopyParams (GimmickBaseModel source)
	{
		base.CopyParams (source);
		StealthModel param = source as StealthModel;
        this.StealthObject = param.StealthObject;
        // VisibleTime is not copied, so the target keeps its own duration.
        this.ShowEffectPrefab = param.ShowEffectPrefab;
	}
}
