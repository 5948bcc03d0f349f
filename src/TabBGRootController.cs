/*
 * On Start, also in edit mode, puts this object at local position (0, 0, 510) with identity
 * rotation and unit scale.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TabBGRootController : MonoBehaviour
{
	void Start()
	{
		Reset();
	}

	private void Reset()
	{
		this.gameObject.transform.localPosition = new Vector3(0f, 0f, 510f);
		this.gameObject.transform.rotation = Quaternion.identity;
		this.gameObject.transform.localScale = Vector3.one;
	}

	void Update()
	{
	}
}
