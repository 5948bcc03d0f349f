/*
 * Creates a single instance of the configured prefab on Start or on the first read of Instance,
 * whichever comes first. It passes the instance to AdoptedChild with this object, resets its local
 * scale to one and, while isLayerOverride is set, moves it to this object's layer.
 */
using UnityEngine;
[System.Serializable]
public class UISubViewPrefab : MonoBehaviour
{
	[SerializeField]
	private GameObject viewPrefab;
	private GameObject instance;

	[SerializeField]
	private bool isLayerOverride = true;

	public GameObject Instance
	{
		get
		{
			if (instance == null)
			{
				CreateInstance();
			}
			return instance;
		}
	}

	private void Start()
	{
		if (instance == null)
		{
			CreateInstance();
		}
	}

	private void CreateInstance()
	{
		instance = Instantiate(viewPrefab) as GameObject;
		instance.AdoptedChild(this.gameObject);
		instance.gameObject.transform.localScale = Vector3.one;
		if (isLayerOverride)
		{
			instance.ChangeLayer(this.gameObject.layer);
		}
	}
}
