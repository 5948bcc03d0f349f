using UnityEngine;

/// <summary>
/// プレハブのまとまりを保持し、そのインスタンスを子として作るコンテナ.
/// The instances are made inactive, in the order of the prefabs, by Build or at the first read of
/// Instances; Dispose destroys them, and the next read makes them again.
/// </summary>
public class PrefabContainer : MonoBehaviour
{
	[SerializeField]
	private GameObject[] prefabs;

	private GameObject[] instances;

	/// <summary>
	/// 作成したインスタンス.
	/// </summary>
	public GameObject[] Instances
	{
		get
		{
			if (this.instances == null)
			{
				this.Build();
			}
			return this.instances;
		}
	}

	/// <summary>
	/// インスタンスを作成する.
	/// </summary>
	public void Build()
	{
		this.Dispose();

		this.instances = new GameObject[this.prefabs.Length];
		for (int i = 0; i < this.prefabs.Length; i++)
		{
			GameObject instance = Instantiate(this.prefabs[i]) as GameObject;
			instance.AdoptedChild(this.gameObject);
			instance.SetActive(false);
			this.instances[i] = instance;
		}
	}

	/// <summary>
	/// インスタンスを破棄する.
	/// </summary>
	public void Dispose()
	{
		if (this.instances == null)
		{
			return;
		}

		foreach (GameObject instance in this.instances)
		{
			Destroy(instance);
		}
		this.instances = null;
	}
}
