/*
 * Chucker model that slides: it holds the moving object, the distance, and the out-and-back
 * timing. Awake adds and enables a MoveChuckerController.
 */
using UnityEngine;

public class MoveChuckerModel : ChuckerModel
{
    /// <summary>
    /// 動く物を指定
    /// </summary>
    public GameObject MoveObject;

    /// <summary>
    /// どれだけ動くか
    /// </summary>
    public float MoveLength = 3.0f;

    /// <summary>
    /// 何秒間待機するか
    /// </summary>
    public float WaitTime = 2.0f;

    /// <summary>
    /// 何秒でMoveLengthの位置まで移動するか
    /// </summary>
    public float MoveSeconds = 5.0f;

    protected override void Awake()
    {
        DefaultEndurance = -1;

        // Here the controller is added after base.Awake, whereas the other chucker variants add
        // theirs before it.
        base.Awake();

        MoveChuckerController mc = gameObject.AddComponent<MoveChuckerController>();

        mc.enabled = true;
    }

    /// <summary>
    /// 各種パラメータをGimmickBaseModelを元にコピー
    /// </summary>
    /// <param name="source"></param>
    public override void CopyParams(GimmickBaseModel source)
    {
        base.CopyParams(source);
        // source must be a MoveChuckerModel, otherwise src is null.
        var src = source as MoveChuckerModel;
        MoveLength = src.MoveLength;
        WaitTime = src.WaitTime;
        MoveSeconds = src.MoveSeconds;
        MoveObject = src.MoveObject;
    }
}
