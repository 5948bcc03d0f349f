/*
 * Holds the attacker's scene references and adds its controller in Awake. Collision starts hidden
 * until SetEnabled turns it on.
 */
using UnityEngine;

public class AttackerModel : GimmickBaseModel
{
	public GameObject Collision;
	public LerpedGauge LerpedGauge;
	public GameObject[] Keys;
	public GameObject ChargedEffect;

	protected override void Awake()
	{
		base.Awake();

		gameObject.AddComponent<AttackerController>();

		Collision.SetActive(false);
	}
}
