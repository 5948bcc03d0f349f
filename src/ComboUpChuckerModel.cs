/*
 * Chucker model variant whose hits are multiplied; it carries the number of extra combos and the
 * moving chucker body.
 */
using UnityEngine;

/// <summary>
/// 擬似コンボ数増加チャッカー
/// </summary>
public class ComboUpChuckerModel : ChuckerModel
{
    /// <summary>
    /// ぷるぷらうごくチャッカー本体
    /// </summary>
    public GameObject Chucker;

    public int ComboUpCount = 1;        //増加コンボ数
     
    protected override void Awake()
    {
        DefaultEndurance = -1;

        // The controller is added before base.Awake, so it exists alongside the ChuckerController
        // that base.Awake adds; it is enabled only after that.
        ComboUpChuckerController mc = gameObject.AddComponent<ComboUpChuckerController>();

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
        // source must be a ComboUpChuckerModel, otherwise src is null.
        var src = source as ComboUpChuckerModel;
        this.ComboUpCount = src.ComboUpCount;
        this.Chucker = src.Chucker;
    }
}
