/*
 * Fires the child ShootBullet objects one at a time from the model's ShootObject. Update
 * accumulates time and launches the first inactive bullet whose DelayTime has passed. It then
 * moves that bullet to the end of the list, so inactive bullets are tried in rotation. BulletMove
 * slides the bullet for Length along ShootObject's up direction over Seconds and halts while
 * isPauseOn is set. It then shows that bullet's pooled break effect and deactivates the bullet.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 発射ギミックコントローラ
/// </summary>
public class ShootController : GimmickBaseController {
	
	/// <summary>
	/// モデル
	/// </summary>
	private ShootModel shootModel;
	/// <summary>
	/// アニメーションプレイヤー
	/// </summary>
	private AnimationPlayer animationPlayer;
	/// <summary>
	/// 弾リスト
	/// </summary>
	private List<ShootBullet> bulletList;
	/// <summary>
	/// 次の弾を発射する準備ができているか
	/// </summary>
	private bool IsNextBulletReady;
	/// <summary>
	/// 時間
	/// </summary>
	private float time;

	private Dictionary<ShootBullet, GameObject> effectList;

	protected override void Awake()
	{
		base.Awake ();

		shootModel = gimmickModel as ShootModel;
		animationPlayer = base.gameObject.ReliableGetComponent<AnimationPlayer>();
		// 衝突アニメーションはなし
		collideAnimationID.Invalide();

		// Only bullets that are active at this point are found, since the no-argument call skips
		// inactive children; Start hides them afterwards.
		ShootBullet[] list = base.gameObject.GetComponentsInChildren<ShootBullet>();

		bulletList = new List<ShootBullet>( list );

		effectList = new Dictionary<ShootBullet, GameObject>();
	}
	
	protected override void Start()
	{
		base.Start ();

		foreach( ShootBullet bullet in bulletList ){
			bullet.gameObject.SetActive( false );

			if( gimmickModel.EffectPrefab != null ){
				GameObject effect = GameObject.Instantiate( gimmickModel.EffectPrefab ) as GameObject;
				effect.transform.parent = base.gameObject.transform;
				effect.SetActive( false );
				// Each bullet gets one effect, so effectList is either empty or has an entry for
				// every bullet, which BulletMove relies on when it indexes by bullet.
				effectList.Add( bullet, effect );
			}
		}
	}
	
	private void Update()
	{
		if( isPauseOn ){ return; }

		time += Time.deltaTime;

		foreach( ShootBullet bullet in bulletList ){
			if( bullet.gameObject.activeSelf ){
				continue;
			}

			if( bullet.DelayTime <= time ){
				IsNextBulletReady = true;
				StartCoroutine( BulletMove( bullet ) );
				// time counts from the previous launch, so a bullet with DelayTime 2 fires once 2
				// seconds have passed since the last one.
				time = 0;

				// リストの最後尾に追加する
				bulletList.Remove( bullet );
				bulletList.Add( bullet );

				// Changing the list invalidates the foreach enumerator, so the loop must stop
				// right after the reorder.
				break;
			}
		}
	}

	/// <summary>
	/// 弾を飛ばす
	/// </summary>
	/// <param name='bullet'>
	/// Bullet.
	/// </param>
	private IEnumerator BulletMove( ShootBullet bullet )
	{
		Vector3 pos = Vector3.zero;
		Vector3 base_pos = shootModel.ShootObject.transform.position;
		Vector3 vec = shootModel.ShootObject.transform.up;

		Transform bullet_transform = bullet.gameObject.transform;
		float time = 0;

		base_pos.z = 0;
		bullet_transform.localPosition = base_pos;

		vec.Normalize();
		vec.z = 0;

		bullet.gameObject.SetActive( true );

		// 移動量
		float y = bullet.Length * Mathf.Cos( 1 * Mathf.Deg2Rad * shootModel.ShootObject.transform.localRotation.eulerAngles.z ) ;
		float x = bullet.Length * Mathf.Sin( 1 * Mathf.Deg2Rad * shootModel.ShootObject.transform.localRotation.eulerAngles.z );

		while( time < bullet.Seconds ){
			// While paused this keeps yielding, so neither the bullet nor its timer advances.
			while( isPauseOn ){ yield return 0; }

			pos = base_pos;
			pos.x += Mathf.Lerp( 0, -x , time/bullet.Seconds );
			pos.y += Mathf.Lerp( 0, y  , time/bullet.Seconds );
			bullet_transform.localPosition = pos;

			time += Time.deltaTime;
			yield return 0;
		}

		// エフェクトを出す
		if( 0 < effectList.Count ){
			GameObject breakEffect = effectList[ bullet ];

			// 弾の座標にセットする
			Vector3 p = bullet_transform.position;
			p.z = 0;

			breakEffect.transform.position = p;
			breakEffect.SetActive( true );

			BreakEffectController effController = breakEffect.GetComponent<BreakEffectController>();
			if( effController != null ){
				effController.ReleaseEvent = ReleaseEffect;
			}
		}

		// 位置を戻し使用不可スタートにする
		bullet_transform.localPosition = base_pos;
		// Returning the bullet to its start and deactivating it lets Update pick it again.
		bullet.gameObject.SetActive( false );

	}

	private void ReleaseEffect( GameObject obj )
	{
		obj.SetActive( false );
	}

}
