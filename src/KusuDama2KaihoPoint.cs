/*
 * Acts as one target of the KusuDama2 gimmick. While enabled, any collision or trigger entry hides
 * a visible HideObject and plays the root's first animation; when ChangeSwitch is set, a contact
 * shows a hidden HideObject again instead. Awake reads the root from the GimmickCollider on the
 * same object, so that component must be present. KusuDama2Controller switches Collide_Enable off
 * and on around its cool-down.
 */
using UnityEngine;

public class KusuDama2KaihoPoint : MonoBehaviour
{

	public GameObject HideObject;
	public bool ChangeSwitch;

	GameObject rootObj;
	AnimationPlayer animationPlayer;
	bool collide_enable;
	public bool Collide_Enable
	{
		get { return collide_enable; }
		set { collide_enable = value; }
	}

	void Awake()
	{
		GimmickCollider gc = gameObject.GetComponent<GimmickCollider>();
		rootObj = gc.GimmickRoot;
		animationPlayer = rootObj.ReliableGetComponent<AnimationPlayer>();
		collide_enable = true;
	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (!collide_enable)
		{
			return;
		}

		if (HideObject.activeSelf)
		{
			animationPlayer.Play(0);
			HideObject.SetActive(false);
		}
		else if (ChangeSwitch)
		{
			HideObject.SetActive(true);
		}
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		if (!collide_enable)
		{
			return;
		}

		if (HideObject.activeSelf)
		{
			animationPlayer.Play(0);
			HideObject.SetActive(false);
		}
		else if (ChangeSwitch)
		{
			HideObject.SetActive(true);
		}
	}
}
