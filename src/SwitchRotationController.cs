using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// スイッチで回転
/// </summary>
public class SwitchRotationController : GimmickBaseController {

	/// <summary>
	/// SwitchRotationのモデル
	/// </summary>
	private SwitchRotationModel model;
	/// <summary>
	/// 残りLife(クールタイムの制御)
	/// </summary>
	private int life;
	/// <summary>
	/// 現在の回転速度のインデックス番号
	/// </summary>
	private int activeIndex;
	/// <summary>
	/// 回転速度の数
	/// </summary>
	private int cnt;
	/// <summary>
	/// 回転させるオブジェクトのTransform
	/// </summary>
	private Transform rot_transform;

	/// <summary>
	/// Awake関数
	/// </summary>
	protected override void Awake()
	{
		//基底クラスのAwake関数を呼ぶ
		base.Awake ();
		//SwitchRotationModel取得
		model = gimmickModel as SwitchRotationModel;
		//Life値の設定
		if(model.Life<=0){
			// A non-positive Life would leave the switch in permanent cool-down, so it is clamped
			// to one hit; this writes back into the model itself.
			model.Life = 1;
		}
		//Life値とRorationSecondsの数を取得
		life = model.Life;
		// An empty RotationSeconds makes Update index out of range and the sequential modulo
		// divide by zero.
		cnt = model.RotationSeconds.Length;
	}

	/// <summary>
	/// 最初に呼ばれる関数
	/// </summary>
	protected override void Start ()
	{
        base.Start();
        // Read in Start, not Awake, so the model's Awake has already assigned RotationObject.
        rot_transform = model.RotationObject.transform;
	}

	/// <summary>
	/// 毎フレーム呼ばれる
	/// </summary>
	void Update ()
	{
		//回転量を求める
		var rotValue = model.RotationSeconds [activeIndex] * 360f * Time.deltaTime;
		//回転速度分回転
		rot_transform.Rotate (new Vector3(0.0f,0.0f,1.0f),rotValue);
	}

	/// <summary>
	/// ボールが接触した時の処理
	/// </summary>
	/// <param name="ballController">衝突したボール</param>
	protected override void OnCollisionBall (BallController ballController)
	{
		//Lifeクールタイム中
		if (life <= 0) {
			// Hits during cool-down are ignored entirely, including the base collision handling.
			return;
		}

		base.OnCollisionBall (ballController);
		
		// Life counts hits left before the speed changes; e.g. Life 3 switches speed on every
		// third hit.
		life--;
		if (life<=0) {
			if(model.IsRandom){
				//回転速度をランダムに変更(前の回転速度と同じならやり直し)
				var befor = activeIndex;
				// With a single speed there is no other index to pick, so the cnt check stops an
				// endless loop.
				while(activeIndex==befor && cnt > 1){
					activeIndex = Random.Range (0, cnt);
				}
			}else{
				//回転速度を順番に変更
				activeIndex = (activeIndex+=1)%cnt;
			}
			// Life stays at zero until the coroutine restores it, which is what blocks further
			// hits.
			StartCoroutine(CoolTask());
		}
	}

	/// <summary>
	/// クールタイムCoroutine
	/// </summary>
	IEnumerator CoolTask()
	{
		//CoolTime秒待機
		yield return new WaitForSeconds (model.CoolTime);
		//Life値回復
		life = model.Life;
	}

    
}
