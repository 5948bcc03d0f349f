using UnityEngine;
using System;


/// <summary>
/// Input controller.
/// </summary>
public class UIFlickController : MonoBehaviour
{
	/// <summary>
	/// スクロールの状態
	/// </summary>
	private enum eScrollState
	{
		None = 0,		// 何もしていない
		FirstDown,		// タッチ開始
		Move,			// スクロール状態
		Shutdown,		// フリック開始
	};


	/// <summary>
	/// フリックの完了を判定する最小加速度
	/// </summary>
	private const float FlickFinishedMinAccelerration = 0.2f;

	/// <summary>
	/// 入力移動量を補正するための閾値
	/// </summary>
	private const float MoveThreshold = 0.1f;

	/// <summary>
	/// フリック加速を許す距離の閾値（※計算量軽減の意味もあり２乗で判定）
	/// </summary>
	private const float FlickSqrtMinThreshold = 0.25f;

	/// <summary>
	/// 最大加速度
	/// </summary>
	private const float MaxAcceleration = 20000f;

	/// <summary>
	/// The maximum past acceleration count.
	/// </summary>
	private const int HoldAccelerrationCount = 7;


	#region public variables

	/// <summary>
	/// 縦方向の操作かどうか
	/// 【true if this instance vertical.】
	/// </summary>
	public bool IsVertical;


	/// <summary>
	/// The camera.
	/// </summary>
	public Camera RenderCamera;


	/// <summary>
	/// Updateで即時に処理を行うかどうか
	/// </summary>
	[SerializeField]
	private bool forceUpdate = false;


	/// <summary>
	/// フリックによる移動量が更新された時のコールバック
	/// Flicking event.
	/// </summary>
	public Action<Vector2> OnFlickingEvent;


	/// <summary>
	/// The on update flicking event.
	/// </summary>
	public Action<float> OnUpdateFlickingEvent;


	/// <summary>
	/// フリック終了時に呼び出されるコールバック
	/// </summary>
	public Action OnFinishedFlicking;


	/// <summary>
	/// The on release event.
	/// </summary>
	public Action<float> OnReleaseEvent;


	/// <summary>
	/// The attribute applies to the field below; the factor must stay below 1 to be a decay.
	/// </summary>
	[Range( 0, 0.999f )]
	/// <summary>
	/// 減速定数（移動量の現象具合）
	/// </summary>
	private float AttenuationFactor = 0.95f;


	/// <summary>
	/// インスペクタには表示しない
	/// </summary>
	[HideInInspector]
	public float AccelerrationRate = 0.5f;

	#endregion	// public variables ====



	#region private variables

	private bool isDown = false;

	/// <summary>
	/// 指が置かれているポジション（ワールド座標系）
	/// </summary>
	private Vector2 downPosition;

	/// <summary>
	/// 現在の最初の入力のスクリーン座標
	/// </summary>
	private Vector2 firstDownPosition;

	/// <summary>
	/// 1フレーム前の位置ベクトル
	/// </summary>
	private Vector2 prevDownPosition;

	/// <summary>
	/// 過去N時点の加速度計算用の配列のイテレータ
	/// </summary>
	private int pastAccelerationIndex = 0;

	/// <summary>
	/// 過去の移動ベクトル計算用配列のイテレータ
	/// </summary>
	private int pastMoveLengthIndex = 0;

	/// <summary>
	/// The state of the scroll.
	/// </summary>
	private eScrollState scrollState = eScrollState.None;

	/// <summary>
	/// 移動中かどうか
	/// </summary>
	private bool isScrolling;

	/// <summary>
	/// 移動方向
	/// </summary>
	private float direction;


	/// <summary>
	/// 過去の加速度を記録しておく配列
	/// </summary>
	private float[] pastAcceleration = new float[HoldAccelerrationCount];

	/// <summary>
	/// 過去の移動量を記録しておく配列
	/// </summary>
	private Vector2[] pastMoveLengthes = new Vector2[HoldAccelerrationCount];

	/// <summary>
	/// The box collider.
	/// </summary>
	private BoxCollider2D boxCollider;


	#endregion	// private variables ====




	#region property

	/// <summary>
	/// Gets the direction.
	/// </summary>
	/// <value>The direction.</value>
	public float Direction
	{
		get{ return this.direction; }
	}


	/// <summary>
	/// Gets a value indicating whether this instance is move.
	/// </summary>
	/// <value><c>true</c> if this instance is move; otherwise, <c>false</c>.</value>
	public bool IsMove
	{
		// Shutdown also counts as moving, so for one frame after release IsMove still returns
		// true.
		get{ return this.scrollState == eScrollState.Move || this.scrollState == eScrollState.Shutdown; }
	}


	/// <summary>
	/// Deltas the time.
	/// </summary>
	/// <value>The delta time.</value>
	private float DeltaTime
	{
		get
		{
			// With forceUpdate the flick runs in Update on RealTimeManager time; otherwise it runs
			// in FixedUpdate on Time.deltaTime.
			if (forceUpdate)
			{
				return RealTimeManager.DeltaTime;
			}
			else
			{
				return Time.deltaTime;
			}
		}
	}
	#endregion


	/// <summary>
	/// Raises the enable event.
	/// </summary>
	private void OnEnable()
	{
		this.isDown = false;
	}


	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		this.boxCollider = this.gameObject.ReliableGetComponent<BoxCollider2D> ();

		if( this.RenderCamera == null )
		{
			this.RenderCamera = this.gameObject.GetComponentInParent<Camera> ();
		}
	}


	/// <summary>
	/// ２次元平面上の矩形の内部に指定点が存在するかどうか
	/// （レンダリングカメラに描画されているオブジェかどうかによって描画されていない場合は無条件にfalse)
	/// </summary>
	/// <returns><c>true</c>, if in screen was ised, <c>false</c> otherwise.</returns>
	/// <param name="point">Point.</param>
	private bool IsContain( Vector2 point )
	{
		// The point argument is ignored; containment is decided by the collider and the camera
		// alone.
		return this.boxCollider.IsContains( this.RenderCamera, false );
	}


	/// <summary>
	/// 更新
	/// </summary>
	private void Update()
	{
		// The state machine advances at most one state per frame; release sets Shutdown, which is
		// handled on the next Update.
		bool isValidTouch = this.IsContain( Input.mousePosition );

		switch( this.scrollState )
		{
			case eScrollState.None:

				// ボタン押下
				if( isValidTouch && Input.GetMouseButtonDown( 0 ) )
				{
					this.scrollState = eScrollState.FirstDown;
					this.downPosition = this.RenderCamera.ScreenToWorldPoint( Input.mousePosition );
				}

				break;
			case eScrollState.FirstDown:

				// 押しっぱなし
				if( isValidTouch && Input.GetMouseButton( 0 ) )
				{
					// A drag shorter than MoveThreshold on the active axis stays in FirstDown, so
					// taps never start a flick.
					Vector2 distance = this.downPosition - (Vector2)this.RenderCamera.ScreenToWorldPoint( Input.mousePosition );

					// 移動開始
					if( this.IsVertical && MoveThreshold < Mathf.Abs( distance.y ) )
					{
						this.InitializeFlick();
					}
					else if( !this.IsVertical && MoveThreshold < Mathf.Abs( distance.x ) )
					{
						this.InitializeFlick();
					}
				}
				else
				{
					// まだ、実体のスクロールは開始していないので終了処理なし。状態を元に戻すだけ
					this.scrollState = eScrollState.None;
				}
				break;

			case eScrollState.Move:

				if( isValidTouch && Input.GetMouseButton( 0 ) )
				{
					// フリックの更新を即時に行う場合
					if( this.forceUpdate )
					{
						this.FlickUpdate();
					}
				}
				else
				{
					// Leaving the collider counts as a release, just like lifting the finger.
					this.scrollState = eScrollState.Shutdown;
				}
				break;


			case eScrollState.Shutdown:

				// OnReleaseEvent is raised before Shutdown clears the history, so it still sees
				// the recorded movement.
				if( this.OnReleaseEvent != null )
				{
					this.OnReleaseEvent( this.GetMoveLengthAverage() );
				}

				this.scrollState = eScrollState.None;
				this.Shutdown ();
				break;
		}
	}


	/// <summary>
	/// 物理演算
	/// </summary>
	private void FixedUpdate()
	{
		switch( this.scrollState )
		{
			case eScrollState.Move:

				// フリックの更新を後で行う
				if( !this.forceUpdate )
				{
					this.FlickUpdate();
				}
				break;
		}
	}


	/// <summary>
	/// 初回フリック処理
	/// </summary>
	private void InitializeFlick()
	{
		this.scrollState = eScrollState.Move;


		// 慣性計算対象外の軸を固定値に加工
		if( this.IsVertical )
		{
			// The inactive axis is zeroed so later distances measure movement along a single axis
			// only.
			this.downPosition.x = 0;
		}
		else
		{
			this.downPosition.y = 0;
		}


		this.firstDownPosition = this.downPosition;
		this.prevDownPosition = this.downPosition;

		// 慣性計算用データのクリア
		this.ClearHoldsAccelerations();
	}


	/// <summary>
	/// 入力済状態での入力を処理するための更新処理
	/// </summary>
	private void FlickUpdate()
	{
		// 入力されたスクリーン座標をワールド座標に変換
		Vector2 worldPos = this.RenderCamera.ScreenToWorldPoint( Input.mousePosition );

		if( this.IsVertical )
		{
			worldPos.x = 0f;
		}
		else
		{
			worldPos.y = 0f;
		}

		Vector2 distance = this.downPosition - worldPos;

		// 加速度計算
		float acceleration = distance.magnitude;
		// Stays 0 when deltaTime is 0, such as during a pause, so there is no division by zero.
		float time01 = 0;

		float deltaTime = this.DeltaTime;
		if( 0f < deltaTime )
		{
			// 加速度 = 変位 / (時間 * 時間)
			time01 = ( acceleration / ( deltaTime * deltaTime ) );
		}

		this.pastAcceleration[this.pastAccelerationIndex] = time01;
		// Ring buffer of HoldAccelerrationCount entries; once full, the oldest sample is
		// overwritten.
		this.pastAccelerationIndex = ( this.pastAccelerationIndex += 1 ) % HoldAccelerrationCount;

		// Positive means the pointer moved toward +x or +y in world space since the previous
		// sample.
		Vector2 moveLength = worldPos - this.downPosition;
		this.CalcAccelerationDirection( moveLength );


		// 過去の移動量を記録
		this.pastMoveLengthes [ this.pastMoveLengthIndex ] = moveLength;

		// 記録位置を進める
		this.pastMoveLengthIndex = ( this.pastMoveLengthIndex += 1 ) % HoldAccelerrationCount;

		if (this.OnFlickingEvent != null)
		{
			this.OnFlickingEvent (moveLength);
		}

		this.prevDownPosition = this.downPosition;
		this.downPosition = worldPos;
	}


	/// <summary>
	/// 保持している加速度と移動量のクリア
	/// </summary>
	private void ClearHoldsAccelerations()
	{
		for (int i = 0; i < HoldAccelerrationCount; i++)
		{
			this.pastAcceleration [i] = 0;
			this.pastMoveLengthes [i].x = 0;
			this.pastMoveLengthes [i].y = 0;
		}

		this.pastMoveLengthIndex = 0;
		this.pastAccelerationIndex = 0;
	}


	/// <summary>
	/// 加速度計算（平均）
	/// </summary>
	/// <returns>The accelaration average.</returns>
	public float GetAccelerationAverage()
	{
		float result = 0;

		foreach (float acceleration in this.pastAcceleration)
		{
			result += acceleration;
		}

		// Always divides by the full buffer size, so after only 3 of 7 samples the average is
		// about 3/7 of the true mean.
		return result / HoldAccelerrationCount;
	}


	/// <summary>
	/// 移動量の平均を算出
	/// </summary>
	/// <returns>The move length average.</returns>
	private float GetMoveLengthAverage()
	{
		float result = 0;

		foreach (Vector2 moveLength in this.pastMoveLengthes)
		{
			if( this.IsVertical )
			{
				result += moveLength.y;
			}
			else
			{
				result += moveLength.x;
			}
		}

		// A sum rather than a mean: seven samples of 0.1 give 0.7.
		return result;
	}


	/// <summary>
	/// 移動ベクトルから、加速度の方向を計算
	/// </summary>
	/// <param name="distance">Distance.</param>
	public void CalcAccelerationDirection( Vector2 distance )
	{
		if( this.IsVertical )
		{
			// Zero movement leaves the previous direction unchanged.
			if( distance.y < 0 )
			{
				direction = -1f;
			}
			else if( 0 < distance.y )
			{
				direction = 1f;
			}
		}

		else
		{
			if( distance.x < 0 )
			{
				direction = -1f;
			}
			else if( 0 < distance.x )
			{
				direction = 1f;
			}
		}
	}


	/// <summary>
	/// 終了処理
	/// </summary>
	private void Shutdown()
	{
		if (this.OnFinishedFlicking != null)
		{
			this.OnFinishedFlicking ();
		}

		// 慣性計算用データのクリア
		this.ClearHoldsAccelerations ();

		this.scrollState = eScrollState.None;
	}

}
