using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// オブジェクトプールを管理するマネージャー.
/// Each pool is keyed by a tag and holds inactive copies of one prefab under this object; a copy is
/// handed out active and goes back inactive.
/// </summary>
public class PoolManager : AbstractManager<PoolManager>
{
	/// <summary>
	/// プールのタグ. The values stay clear of the tags the callers give as numbers (1, 8, 128, 256).
	/// </summary>
	public enum ePoolTags
	{
		LimitCell		= 2,
		AttributeCell	= 4,
		MissionCell		= 16,
		MailCell		= 32,
		Scout			= 64,
		HelperCell		= 128,
		GachaCell		= 256,
		FriendCell		= 512,
	}

	private class Pool
	{
		public GameObject Prefab;
		public Stack<GameObject> Objects = new Stack<GameObject>();
	}

	private Dictionary<int, Pool> pools = new Dictionary<int, Pool>();

	/// <summary>
	/// プールを作成する. A tag that already has a pool keeps it as it is.
	/// </summary>
	public void AddPool(int tag, GameObject prefab, int count)
	{
		if (this.pools.ContainsKey(tag))
		{
			return;
		}

		Pool pool = new Pool();
		pool.Prefab = prefab;
		this.pools.Add(tag, pool);

		for (int i = 0; i < count; i++)
		{
			this.Store(pool, Instantiate(prefab) as GameObject);
		}
	}

	public void AddPool(ePoolTags tag, GameObject prefab, int count)
	{
		this.AddPool((int)tag, prefab, count);
	}

	/// <summary>
	/// プールからオブジェクトを取り出す. When the pool is empty, another copy of its prefab is made.
	/// </summary>
	public GameObject GetPoolingObject(int tag)
	{
		Pool pool = this.pools[tag];

		GameObject obj = null;
		while (obj == null && 0 < pool.Objects.Count)
		{
			// A copy destroyed with the view that borrowed it is skipped.
			obj = pool.Objects.Pop();
		}
		if (obj == null)
		{
			obj = Instantiate(pool.Prefab) as GameObject;
		}

		obj.SetActive(true);
		return obj;
	}

	public GameObject GetPoolingObject(ePoolTags tag)
	{
		return this.GetPoolingObject((int)tag);
	}

	/// <summary>
	/// オブジェクトをプールに戻す.
	/// </summary>
	public void ReturnPoolingObject(int tag, GameObject obj)
	{
		this.Store(this.pools[tag], obj);
	}

	public void ReturnPoolingObject(ePoolTags tag, GameObject obj)
	{
		this.ReturnPoolingObject((int)tag, obj);
	}

	private void Store(Pool pool, GameObject obj)
	{
		obj.SetActive(false);
		obj.AdoptedChild(this.gameObject);
		pool.Objects.Push(obj);
	}
}
