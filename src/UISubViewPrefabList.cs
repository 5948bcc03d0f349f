/*
 * Instantiates a prefab several times under this object and arranges the copies in a grid. Each
 * row holds blockCount cells, the rows are centered horizontally, and they go downward. Creation
 * happens either in Awake, or on the first read of InstanceList when createOnAwake is set, or
 * through an explicit Create(count). Clear destroys every instance in the list.
 */
using UnityEngine;
using System.Collections.Generic;

// サブビューのプレハブを並べて配置するクラス
//-----------------------------------------------
public class UISubViewPrefabList : MonoBehaviour {
	// エディタ上で操作できるメンバ
	//--------------------------------
	// サブビューのプレハブ
	[SerializeField] private GameObject layoutPrefab;
	/// <summary>
	/// When set, each instance takes this object's layer.
	/// </summary>
	[SerializeField] private bool isLayerOverride;

	// サブビューの配置設定
	[SerializeField] public int blockCount = 1;
	/// <summary>
	/// The count used by the parameterless Create.
	/// </summary>
	[SerializeField] private int objectCount = 1;
	/// <summary>
	/// The spacing of one grid cell.
	/// </summary>
	[SerializeField] private Vector2 size = Vector2.one;

	[SerializeField] private bool createOnAwake = true;
	/// <summary>
	/// The active state given to each new instance.
	/// </summary>
	[SerializeField] private bool createObjectEnabled = true;

	// インスタンスリスト
	//--------------------------------
	private List<GameObject> instanceList = new List<GameObject>();
	public  List<GameObject> InstanceList
	{
		get 
		{
			// A list that is still empty is built here, so a read before Awake still gets the
			// instances.
			if( instanceList.Count == 0 && createOnAwake == true ) { Create(); }
			return instanceList;
		}
	}

	// アーリー
	//--------------------------------
	void Awake()
	{
		// With createOnAwake off, nothing is built until Create(count) is called; a list already built
		// through InstanceList (read in another Awake first) is not built twice.
		if( createOnAwake == true && instanceList.Count == 0 ) { Create(); }
	}

	// 生成
	//--------------------------------
	[ContextMenu("Create")]
	private void Create()
	{ Create( objectCount ); }

	// 指定した数のデフォルトオブジェクトインスタンスを作成する
	//------------------------------------------------------------
	// count=生成数
	//------------------------------------------------------------
	public void Create( int count )
	{
		// Example: blockCount 3 and size.x 2 give offsetX 6 and halfOffsetX 2, so the columns sit
		// at x -2, 0 and 2.
		float offsetX = ( blockCount * size.x );
		float halfOffsetX = ( offsetX * 0.5f - size.x * 0.5f);

		for( int i = 0; i < count; i++ )
		{
			GameObject instance = Instantiate( layoutPrefab ) as GameObject;
			instance.AdoptedChild( gameObject );

			// A blockCount of zero makes this modulo throw. Example: i=4 with blockCount 3 gives
			// column 1, row 1, at (0, -size.y).
			int indexX = i % blockCount;
			int indexY = i / blockCount;
			float localPositionX = indexX * size.x - halfOffsetX;
			float localPositionY = indexY * -size.y;
			instance.transform.localPosition = new Vector3( localPositionX, localPositionY, instance.transform.localPosition.z );

			// Indices start again at zero on every call, so a second Create without Clear puts new
			// instances on top of the earlier ones.
			instanceList.Add( instance );
			instance.SetActive( createObjectEnabled );

			if( isLayerOverride == true )
			{ instance.ChangeLayer( this.gameObject.layer ); }
		}
	}

	// クリア
	//--------------------------------
	[ContextMenu("Clear")]
	public void Clear()
	{
		// Destroy takes effect later, but the list is emptied right away.
		foreach( GameObject instance in instanceList )
		{ Destroy( instance ); }
		instanceList.Clear();
	}

} // class UISubViewPrefabList
