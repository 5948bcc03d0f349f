/*
 * Scrolls a mesh's texture vertically to animate a gacha reel, then freezes it on a hit or miss
 * band. The texture is read as four horizontal bands, a quarter of its height each. Lottery starts
 * ReelTask, which moves the UV window every frame until Stop sets the flag and result, and then
 * Set shows the final band.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
public class GachaReelController : MonoBehaviour
{

	//====================================================================================
	//======================================= Private.
	//====================================================================================

	//! メッシュ.
	private Mesh mesh;
	//! 画像の分割数.
	private const float DivisionSize = 4f;

	private Vector2[] uvs;

	//! スクロール制御.
	private float moveY;

	//! 回転停止フラグ.
	private bool isStop;
	//! 結果.
	private bool isHit;

	//! スクロールの速度.
	private float speed = 1f;

	//====================================================================================
	//======================================= Accessors.
	//====================================================================================

	//! 結果.
	public bool IsHit
	{
		get
		{
			return isHit;
		}
	}

	/// <summary>
	///　初期化.
	/// </summary>
	private void Start ()
	{

		mesh = GetComponent<MeshFilter>().mesh;

		uvs = new Vector2[4]{ 
			new Vector2(), 
			new Vector2(), 
			new Vector2(), 
			new Vector2()
		};

        // Integer Range excludes 7, so the starting offset is 0 to 6 bands.
        int rand = UnityEngine.Random.Range(0, 7);
        SetUVs(rand);
	}

	/// <summary>
	/// UVを計算してセットする.
	/// </summary>
	/// <param name="moveY">ずらすY座標.</param>
	private void SetUVs (float moveY)
	{
		float lx = 0f;
		float rx = 1f;
        
        // One unit of moveY scrolls one band: moveY 2 gives dy 0.5 and uy 0.75.
        float dy = moveY / DivisionSize;
        float uy = dy + 1.0f / DivisionSize;
		
		SetUV(lx,rx,dy,uy);
	}

	/// <summary>
	/// UVを計算してセットする
	/// </summary>
	/// <param name="lx">左座標.</param>
	/// <param name="rx">右座標.</param>
	/// <param name="dy">下座標.</param>
	/// <param name="uy">上座標.</param>
	private void SetUV(float lx, float rx, float dy, float uy)
	{
		uvs [0].Set (lx, dy);
		uvs [2].Set (rx, dy);
		uvs [3].Set (lx, uy);
		uvs [1].Set (rx, uy);

		// mesh is assigned only in Start, so earlier calls just fill the array.
		if (mesh != null) {
			mesh.uv = uvs;
		}
	}

	/// <summary>
	/// リールを回転させる
	/// </summary>
	/// <param name="speed">スクロールの速度.</param>
	public void Lottery( float speed)
	{

		isStop = false;
		this.speed = speed;
		StartCoroutine(ReelTask());

	}

	/// <summary>
	/// リールを停止させる
	/// </summary>
	/// <param name="isHit">結果.</param>
	public void Stop(bool isHit)
	{
		// ReelTask sees this at its next frame check and then calls Set with the stored result.
		isStop = true;
		this.isHit = isHit;
	}

	/// <summary>
	/// リールを静止させる.
	/// </summary>
	/// <param name="hit">結果.</param>
	public void Set(bool hit)
	{

		float y = 1f / DivisionSize;

        // 当たり
        if (hit) {
			float x = 0f;
			// A hit shows the bottom band, V 0 to 0.25.
			SetUV (x, x + 1f, 0f, 0f + y);
		}
        // ハズレ
        else {
			
			float x = 1f / DivisionSize;
			// A miss shows the second band, V 0.25 to 0.5.
			SetUV (0f, 1f, x, x + y);

		}

	}

	/// <summary>
	/// コルーチン　UVをスライドしてスクロールしているように見せる.
	/// </summary>
	/// <returns>The task.</returns>
	private System.Collections.IEnumerator ReelTask()
	{

		while (!isStop) {

			// moveY is never reset, so each spin continues from the last scroll position.
			moveY += Time.deltaTime * speed;
			SetUVs (moveY);

			yield return 0;
		}

		Set (isHit);
	}

}
