/*
 * Chucker model that moves up or down in steps: it holds the direction, hits per step, step count
 * and total distance. Awake adds its controller before base.Awake and enables it afterwards.
 */
using UnityEngine;

public class UpDownChuckerModel : ChuckerModel
{
    /// <summary>
    /// 上下どちらに移動するか
    /// </summary>
    public bool IsDown;

    /// <summary>
    /// 何回反応したら移動するか
    /// </summary>
    public int MoveCount = 3;

    /// <summary>
    /// 何回移動したら戻るか
    /// </summary>
    public int StayPointCount = 3;

    /// <summary>
    /// どれだけ移動するか(?)
    /// </summary>
    public float MoveLength = 3.0f;
	    
    protected override void Awake()
    {
        DefaultEndurance = -1;

        UpDownChuckerController mc = gameObject.AddComponent<UpDownChuckerController>();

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
        var src = source as UpDownChuckerModel;
        this.MoveCount = src.MoveCount;
        // StayPointCount is copied as currently stored; a source whose controller has already run
        // Start holds a value lowered by one.
        this.StayPointCount = src.StayPointCount;
        this.IsDown = src.IsDown;
        this.MoveLength = src.MoveLength;
    }
}
