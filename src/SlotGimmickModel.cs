/*
 * Settings for one slot reel: item objects, their ids, sprite names, step speed and cooldown.
 * Awake adds and enables the SlotGimmickController.
 */
using UnityEngine;

/// <summary>
/// スロットギミックモデル
/// </summary>
public class SlotGimmickModel : GimmickBaseModel
{
	public GameObject[] Items;

	/// <summary>
	/// Runs parallel to Items: the id at the selected index becomes the reel's SelectIndex, which
	/// MultiSlotController reads.
	/// </summary>
	public int[] Items_ID;

	/// <summary>
	/// スロットの次の変更までのクールタイム
	/// </summary>
	public float CoolTime;
	
	/// <summary>
	/// タイル名
	/// </summary>
	public string[] SpriteName;
	
	/// <summary>
	/// アイテムスロットの更新の早さ
	/// </summary>
	public float Speed = 0.1f;

	protected override void Awake()
	{
		base.Awake();
		SlotGimmickController controller = gameObject.AddComponent<SlotGimmickController>();
		controller.enabled = true;
	}

	public override void CopyParams (GimmickBaseModel source)
	{
		base.CopyParams (source);
		SlotGimmickModel param = source as SlotGimmickModel;
		this.Items = param.Items;
		// CoolTime is not copied, so the target keeps its own value.
		this.Speed = param.Speed;
		this.SpriteName = param.SpriteName;
		this.Items_ID = param.Items_ID;
	}
}
