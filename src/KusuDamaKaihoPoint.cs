/*
 * Acts as a one-shot trigger point. The first 2D trigger entry while HideObject is active plays
 * animation 0 on the gimmick root's AnimationPlayer, sets IsHit and hides HideObject. Later
 * entries do nothing, because HideObject is then inactive.
 */
using UnityEngine;

public class KusuDamaKaihoPoint : MonoBehaviour
{
	public GameObject HideObject;		//消す対象

	private GameObject rootObj;

	private AnimationPlayer animationPlayer;

	public bool IsHit
	{
		get { return isHit; }
		set { isHit = value; }
	}
	[SerializeField]
	private bool isHit;				//消したかどうか

	// Use this for initialization
	void Awake()
	{
		GimmickCollider gc = gameObject.GetComponent<GimmickCollider>();
		// Awake needs a GimmickCollider on this same object, and its GimmickRoot must carry the
		// AnimationPlayer.
		rootObj = gc.GimmickRoot;
		animationPlayer = rootObj.ReliableGetComponent<AnimationPlayer>();
	}

	// Update is called once per frame
	void Update()
	{

	}

	//-----------------------------------------------------------------------------
	//	@brief	コリジョンオンエンター
	//	@param	Collider 対象コライダ
	//			
	//-----------------------------------------------------------------------------
	void OnTriggerEnter2D(Collider2D other)
	{
		if (HideObject.activeSelf == true)
		{
			animationPlayer.Play(0);
			isHit = true;
			HideObject.SetActive(false);
		}
	}
}
