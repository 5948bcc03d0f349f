/*
 * Chucker model that teleports: it names the object to move and how many hits trigger a move.
 * Awake adds its controller before base.Awake and enables it afterwards.
 */
using UnityEngine;

public class TeleportChuckerModel : ChuckerModel
{
	/// <summary>
	/// ワープ動作を行うオブジェクト
	/// </summary>
	public GameObject TeleportObject;

    /// <summary>
    /// 何回反応したらワープするか
    /// </summary>
	public int TeleportCnt = 3;

    protected override void Awake()
    {
        DefaultEndurance = -1;

        TeleportChuckerController mc = gameObject.AddComponent<TeleportChuckerController>();
        
        base.Awake();

        mc.enabled = true;
    }

    public override void CopyParams(GimmickBaseModel source)
    {
		base.CopyParams(source);
		// source must be a TeleportChuckerModel, otherwise src is null.
		var src = source as TeleportChuckerModel;
        TeleportCnt = src.TeleportCnt;
		TeleportObject = src.TeleportObject;
	}
}
