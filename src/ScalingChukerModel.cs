using UnityEngine;

/// <summary>
/// Fields here are read by ScalingChukerController; the timings are in seconds.
/// </summary>
public class ScalingChukerModel : ChuckerModel
{
    
    /// <summary>
    /// チャッカー本体
    /// </summary>
    public GameObject Chucker;

    /// <summary>
    /// 演出オブジェクト
    /// </summary>
    public GameObject EffectObject;

    /// <summary>
    /// 一番大きくなったときのスケール倍率
    /// </summary>
    public float Max_Sixe;

    /// <summary>
    /// 大きくなり終わってから、小さくなるまで待機する秒数
    /// </summary>
    public float WaitTime;

    /// <summary>
    /// 小さいまま待機する秒数
    /// </summary>
    public float ReturnWaitTime;

    /// <summary>
    /// 小さくなるのにかかる秒数
    /// </summary>
    public float Time;

    /// <summary>
    /// 大きくなるのにかかる秒数
    /// </summary>
    public float ReturnTime;

    

    protected override void Awake()
    {
        DefaultEndurance = -1;

        ScalingChukerController mc = gameObject.AddComponent<ScalingChukerController>();

        base.Awake();

        mc.enabled = true;
    }

    /// <summary>
    /// 各種パラメータをGimmickBaseModelを元にコピー
    /// </summary>
    /// <param name="source"></param>
    public override void CopyParams(GimmickBaseModel source)
    {
        base.CopyParams(source);
        // The source must be a ScalingChukerModel, otherwise the cast gives null and the next
        // lines throw.
        var src = source as ScalingChukerModel;
        this.Max_Sixe = src.Max_Sixe;
        this.WaitTime = src.WaitTime;
        this.ReturnWaitTime = src.ReturnWaitTime;
        this.Time = src.Time;
        this.ReturnTime = src.ReturnTime;
        this.EffectObject = src.EffectObject;
    }

}
