/*
 * Configures a drop item and, on wake, attaches the controller that matches DropType. None and
 * Random attach no controller.
 */
using UnityEngine;

public class DropItemModel : GimmickBaseModel {
	public enum eDropItemType
	{
		None,
		Heart,
		Mana,
		Ball,
		Fever,
		Random
	}

	public eDropItemType DropType = eDropItemType.Heart;

    public GameObject   BlockObject;
    public GameObject[] RankObjects;
    public Collider2D   CollideObject;

	/// <summary>
	/// Seconds before an unbroken item hides itself; zero or less turns this timeout off.
	/// </summary>
	public float DisableTimeOnSec = 10.0f;
	
	protected override void Awake()
	{
		base.Awake();

		switch(DropType)
		{
			case eDropItemType.Heart:	gameObject.AddComponent<DropHeartController>(); break;
			case eDropItemType.Mana:	gameObject.AddComponent<DropManaController>(); break;
			case eDropItemType.Fever:	gameObject.AddComponent<DropFeverController>(); break;
			case eDropItemType.Ball:	gameObject.AddComponent<DropBallController>(); break;
		}
	}
}
