using UnityEngine;
/// <summary>
/// スイッチで回転
/// </summary>
public class SwitchRotationModel : GimmickBaseModel {
	/// <summary>
	/// 回転速度のリスト
	/// </summary>
	public float[] RotationSeconds;
	/// <summary>
	/// クールタイムを制御するLife
	/// </summary>
	public int Life;
	/// <summary>
	/// 回転させるオブジェクト
	/// </summary>
	public GameObject RotationObject;
	/// <summary>
	/// 回転速度のインデックス値をランダムで変更するかのフラグ
	/// </summary>
	public bool IsRandom;
	/// <summary>
	/// クールタイム
	/// </summary>
	public float CoolTime;

	/// <summary>
	/// Awake関数
	/// </summary>
	protected override void Awake ()
	{
		// Set before base.Awake so the base initialisation sees it.
		DefaultEndurance = -1;
		//基底クラスのAwake関数を呼ぶ
		base.Awake ();
		//SwitchRotationControllerをGameObjectに設定
		var c = gameObject.AddComponent<SwitchRotationController> ();
		// The controller's Awake runs inside AddComponent, so this model must already be
		// initialised above.
		c.enabled = true;
	}

	/// <summary>
	/// パラメータのコピー
	/// </summary>
	/// <param name="source">コピーされるデータ</param>
	public override void CopyParams (GimmickBaseModel source)
	{
		//基底クラスのCopyParams関数を呼ぶ
		base.CopyParams (source);
		//sourceをSwitchRotationModel型にキャスト
		var m = source as SwitchRotationModel;
		//値をコピー
        RotationSeconds = m.RotationSeconds;
		// RotationSeconds is an array, so both models share the same instance rather than a copy.
		Life = m.Life;
		RotationObject = m.RotationObject;
		IsRandom = m.IsRandom;
		CoolTime = m.CoolTime;
	}

}
