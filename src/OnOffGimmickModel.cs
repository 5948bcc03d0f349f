using UnityEngine;

/// <summary>
/// Settings of the on/off gimmick: the object shown while on, the one shown while off, and the
/// current state, which OnOffGimmickController flips on each ball hit.
/// </summary>
public class OnOffGimmickModel : GimmickBaseModel {

	public enum eOnOff
	{
		On,
		Off,
	}

	public GameObject OnObject;
	public GameObject OffObject;
	public eOnOff OnOff = eOnOff.On;

	protected override void Awake()
	{
		base.Awake();
		gameObject.AddComponent<OnOffGimmickController>();
	}

	public override void CopyParams(GimmickBaseModel source)
	{
		base.CopyParams(source);

		OnOffGimmickModel s = source as OnOffGimmickModel;
		OnObject = s.OnObject;
		OffObject = s.OffObject;
		OnOff = s.OnOff;
	}
}
