/*
 * Inspector settings for the jumping car, exposed read-only: hits before a jump, the moving part,
 * landing points, explosion effect parent and spin count. Awake adds the EDFCarController.
 */
using UnityEngine;

public class EDFCarModel : GimmickBaseModel
{
    [SerializeField, TooltipAttribute("ここで指定した回数当てると、ジャンプします")]
    int carEndurance = 1;
    public int CarEndurance
    {
        get { return carEndurance; }
    }

    [SerializeField]
    GameObject moveParent;
    public GameObject MoveParent
    {
        get { return moveParent; }
    }

    [SerializeField, TooltipAttribute("着地地点を入れて下さい")]
    EDFCarPoint[] carPoints = null;
    public EDFCarPoint[] CarPoints
    {
        get { return carPoints; }
    }

    [SerializeField, TooltipAttribute("爆発エフェクトの親")]
    GameObject effectParent;
    public GameObject EffectParent
    {
        get { return effectParent; }
    }

    [SerializeField, TooltipAttribute("回転数")]
    int rollCount = 8;
    public int RollCount
    {
        get { return rollCount; }
    }

    protected override void Awake()
    {
        base.Awake();
        gameObject.AddComponent<EDFCarController>();
    }

    public override void CopyParams(GimmickBaseModel source)
    {
        base.CopyParams(source);

        // Only the landing points and endurance are copied; moveParent, effectParent and rollCount
        // keep this instance's values. The points array is shared with the source, not cloned.
        var src = source as EDFCarModel;
        this.carPoints = src.carPoints;
        this.carEndurance = src.carEndurance;
    }
}
