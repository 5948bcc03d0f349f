/*
 * Keeps a reusable set of inactive instances of one prefab, all parented under one object. The
 * constructors pre-create a number of instances. GetObject takes one from the queue and makes a
 * new instance when the queue is empty. ReleaseObject deactivates an object and queues it again.
 * managedObjectList remembers every instance this pool made, so Recovery can return all of them to
 * the queue and Dispose can destroy all of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//==============================================================
// オブジェクトプール
//==============================================================
[Serializable]
public class PooledObject
{
	/// <summary>
	/// Pairs a prefab with a count so they can be set in the inspector. The pool itself takes these
	/// values as constructor arguments.
	/// </summary>
	public GameObject Prefab;
	public int PoolSize;
}

public class GameObjectPool : IDisposable {

	// プレハブ
	private GameObject			instancedPrefab;

	// 親
	private GameObject			parentObject;

	// プールオブジェクト
	private Queue<GameObject>	poolingObjects = new Queue<GameObject>();

	/// <summary>
	/// Holds every instance created here, both those handed out and those waiting in the queue.
	/// </summary>
	private List<GameObject>	managedObjectList = new List<GameObject>();

	//--------------------------------
	// コンストラクタ
	//--------------------------------
	public GameObjectPool( GameObject prefab, GameObject parent )
	{
		Initialize( prefab, 1, parent );
	}

	//--------------------------------
	// コンストラクタ
	//--------------------------------
	public GameObjectPool( GameObject prefab, int size, GameObject parent )
	{
		Initialize( prefab, size, parent );
	}

	//--------------------------------
	// セットアップ
	//--------------------------------
	private void Initialize( GameObject prefab, int size, GameObject parent )
	{
		// The parent has to be assigned before AddObject runs, because AddObject reparents each
		// new instance under it.
		parentObject = parent;
		instancedPrefab = prefab;

		// A size of zero or less creates nothing. The first GetObject call then builds one
		// instance.
		for( int i = 0; i < size; ++i ) 
		{
			this.AddObject( prefab );
		}
	}

	//--------------------------------
	// 破棄
	//--------------------------------
	public void Dispose()
	{
		foreach( GameObject obj in managedObjectList )
		{
			// Instances that are still handed out are destroyed as well.
			GameObject.Destroy( obj );
		}
		managedObjectList.Clear();
		poolingObjects.Clear();
	}
			
	//--------------------------------
	// オブジェクト追加
	//--------------------------------
	private void AddObject( GameObject prefab )
	{
		GameObject obj		= GameObject.Instantiate( prefab ) as GameObject;
		obj.transform.parent = parentObject.transform;
		obj.SetActive( false );
		managedObjectList.Add( obj );
		poolingObjects.Enqueue( obj );
	}

	//--------------------------------
	// オブジェクトを取得
	//--------------------------------
	public GameObject GetObject()
	{
		GameObject obj = null;
		if( 0 < poolingObjects.Count )
		{
			// The object comes back inactive, so the caller has to activate it.
			obj = poolingObjects.Dequeue();
		}
		else
		{
			// An empty queue grows the pool by one instance, so the caller never has to wait for a
			// release.
			AddObject( instancedPrefab );
			obj = poolingObjects.Dequeue();
		}
		return obj;
	}

	//--------------------------------
	// オブジェクトを解放
	//--------------------------------
	public void ReleaseObject( GameObject obj )
	{
		// A null argument is ignored.
		if( obj != null )
		{
			// アクティブでなくする
			obj.transform.parent = parentObject.transform;
			obj.SetActive( false );

			// キューにコンテインされていなければ追加する
			if( poolingObjects.Contains( obj ) == false )
			{
				// The Contains check keeps an object from being queued twice, which would let two
				// GetObject calls return the same object.
				poolingObjects.Enqueue( obj );
			}
		}
	}

	//--------------------------------
	// プール内のオブジェクトを再利用可能な状態にする
	//--------------------------------
	public void Recovery()
	{
		// Queueの参照を捨てる
		poolingObjects.Clear();

		foreach( GameObject obj in managedObjectList )
		{
			// The queue was cleared first, so each managed object ends up inactive and queued
			// exactly once.
			ReleaseObject( obj );
		}
	}

};
