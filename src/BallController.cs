/*
 * Per-ball behaviour for balls pooled by BallFactory. OnEnable restarts the lifetime and makes the
 * body dynamic. FixedUpdate shuts the ball down once it has been enabled for more than 10 seconds,
 * and it also applies teleport requests queued by Move. Shutdown spawns a break effect at the ball
 * and runs the OnReleaseBall and OnRemoveActiveList callbacks. It then hands the object back to
 * the factory pool under its ballType index.
 */
using UnityEngine;
using System;

public class BallController : MonoBehaviour {


	#region 定数
	public const string Tag = "Ball";
	[SerializeField]
	protected BallFactory.eBallTag ballType = BallFactory.eBallTag.Normal;
	public BallFactory.eBallTag BallType
	{
		get { return ballType; }
	}
	#endregion

	#region プロパティ
    public tk2dSprite ballSprite;
	private float elapsedTime = 0;

	private Rigidbody2D body2D;

    private int power = 1;
	public int Power{
		get { return power; }
	}
	/// <summary>
	/// Receives the ball's cached instance id on Shutdown.
	/// </summary>
	public System.Action<int> OnReleaseBall;	//ボールレリース時に呼ばれるデリゲートを渡す
	public System.Action<BallController> OnRemoveActiveList;

	private int instaceId;
	public int InstanceId {
		get { return instaceId;}
	}
	#endregion

	#region フィールド
	/// <summary>
	/// 衝突イベント
	/// </summary>
	public System.Action<Ability.eExecTiming> OnCollideEvent;

	//移動リクエスト情報
	private MoveRequest moveRequest;
	private struct MoveRequest
	{
		public bool IsRequest;
		public Vector2 Target;
		public Vector2 Velocity;
	}
	#endregion
	// Use this for initialization
    void Awake () {
		body2D = this.rigidbody2D;
		moveRequest.IsRequest = false;
		// The id is cached once here and passed to OnReleaseBall as the key for this ball.
		instaceId = this.gameObject.GetInstanceID();
        power = 1;
	}

    public void SetBallPower(int power)
    {
        this.power = power;
    }

	void OnEnable () {
		elapsedTime = 0;
		this.rigidbody2D.isKinematic = false;
	}

	//ボールを指定した座標まで移動させる
	//移動速度はそのまま
	public void Move(Vector2 pos){
		moveRequest.IsRequest = true;
		moveRequest.Target = pos;
		// The velocity at request time is stored. FixedUpdate applies it after the teleport, so
		// Move takes effect on the next physics step rather than at once.
		moveRequest.Velocity = body2D.velocity;
	}

	void FixedUpdate(){
		elapsedTime += Time.deltaTime;
		// The timer counts only while the component is enabled. OnEnable resets it, so each time a
		// ball is reused from the pool it gets a fresh 10 seconds.
		if( 10 < elapsedTime){
			if( !body2D.isKinematic ){
				Shutdown();
			}
		}

		if( moveRequest.IsRequest ){
			// The body is kinematic while the transform is set directly, then made dynamic again
			// before the force is applied.
			body2D.isKinematic = true;
			float z = this.gameObject.transform.position.z;
			this.gameObject.transform.position = moveRequest.Target;
			this.gameObject.transform.SetZ(0);
			body2D.isKinematic = false;
			body2D.AddForce(moveRequest.Velocity);

			moveRequest.IsRequest= false;
		}
	}

	/// <summary>
	/// シャットダウン
	/// </summary>
	public void Shutdown(){
		GameObject obj = BallFactory.GetInstance().GetBreakedEffect();
		obj.transform.position = this.gameObject.transform.position;	//エフェクトをボールの座標に移動
		obj.SetActive(true);
		var ball = obj.GetComponent<BreakEffectController>();
		ball.ReleaseEvent = BallFactory.GetInstance().ReleaseBreakedEffect;		//リリースされる際に呼ばれるイベントを設定

		if(OnReleaseBall != null){
			OnReleaseBall(this.instaceId);
		}
		// Cleared after the call so the release callback runs at most once per subscription.
		// OnRemoveActiveList is kept.
		OnReleaseBall = null;

		if( OnRemoveActiveList != null )
		{
			OnRemoveActiveList(this);
		}

		//オブジェクトを非アクティブにしてプールに戻す
		BallFactory.GetInstance().ReleaseObject((int)ballType,this.gameObject);
	}
}
