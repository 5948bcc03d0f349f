using UnityEngine;

/// <summary>
/// UI scroll bar controller.
/// </summary>
[RequireComponent( typeof(UISlider) )]
public class UIScrollBarController : MonoBehaviour
{
	/// <summary>
	/// バーサイズの係数
	/// </summary>
	private const float BarSizeFactor = 0.19999999f;

	/// <summary>
	/// スクロールバーインスタンス
	/// </summary>
	[SerializeField]
	private GameObject barObject;

	/// <summary>
	/// フレームの背景スプライト
	/// </summary>
	[SerializeField]
	private tk2dSlicedSprite baseSprite;

	/// <summary>
	/// バー本体スプライト
	/// </summary>
	[SerializeField]
	private tk2dSlicedSprite innerSprite;

	/// <summary>
	/// 入力判定用のコライダー
	/// </summary>
	[SerializeField]
	private BoxCollider2D boxCollider;

	
	/// <summary>
	/// バー本体の初期座標
	/// </summary>
	private Vector3 startPosition;


	/// <summary>
	/// UI スライダー
	/// </summary>
	private UISlider slider;


	/// <summary>
	/// The base width.
	/// </summary>
	private float baseWidth;

	/// <summary>
	/// The base height.
	/// </summary>
	private float baseHeight;

	/// <summary>
	/// 縦方向のスクロールバーかどうか
	/// </summary>
	[SerializeField]
	private bool isVertical = true;





	#region property


	/// <summary>
	/// Bars the size.
	/// </summary>
	/// <value>The size of the bar.</value>
	private Vector2 BarSize
	{
		get{ return this.innerSprite.dimensions * ApplicationManager.InversePixelPerMeter; }
	}


	/// <summary>
	/// The bar transform.
	/// </summary>
	private Transform barTransform;
	/// <summary>
	/// Gets the bar transform.
	/// </summary>
	/// <value>Bar transform.</value>
	private Transform BarTransform
	{
		get
		{
			if (this.barTransform == null) 
			{
				this.barTransform = this.barObject.transform;
			}

			return this.barTransform;
		}
	}


	/// <summary>
	/// スライダーの更新時の通知を受け取るデリゲートを受け取る
	/// </summary>
	public UISlider.SliderChangedHandler OnSliderUpdate
	{
		set
		{
			if (this.slider == null)
			{
				this.slider = base.gameObject.GetComponent<UISlider> ();
			}

			this.slider.OnSliderEvent += value;
		}
	}
	#endregion



	/// <summary>
	/// 初回起動時のフェーズ
	/// </summary>
	private void Awake()
	{
		this.startPosition = this.barObject.transform.localPosition;
		this.slider = base.gameObject.GetComponent<UISlider> ();

		// バックサイズ
		this.baseWidth = this.baseSprite.dimensions.x;
		this.baseHeight = this.baseSprite.dimensions.y;
		

		Vector2 spriteSize = this.baseSprite.dimensions * ApplicationManager.InversePixelPerMeter;
		// The collider is twice as wide as the frame, making the hit area easier to touch.
		spriteSize.x *= 2;
		this.boxCollider.size = spriteSize;
		
		Vector2 center;
		center.x = this.boxCollider.size.x * 0.5f;
		center.y = this.boxCollider.size.y * -0.5f;
	}


	/// <summary>
	/// Sets the size.
	/// </summary>
	/// <param name="scrollAreaRect">Scroll area rect.</param>
	/// <param name="scrollSize">Scroll size.</param>
	public void SetSize( Rect scrollAreaRect, Vector2 scrollSize )
	{
		// Only the height ratio is used below, so the bar is resized vertically only.
		float wRatio = this.baseWidth / scrollSize.x;
		float hRatio = scrollSize.y / this.baseHeight;

		Vector2 setSize = this.innerSprite.dimensions;

		// Content no taller than the frame leaves the bar size unchanged.
		if( 1.0f <= hRatio )
		{
			// バー側を大きくする
			float barRatio = 1.0f / hRatio; 

			// Bar height scales with the visible fraction but never drops below 30 pixels; for
			// example, a 300 px frame with content three frames tall gives 100.
			setSize.y = Mathf.Max( this.baseHeight * barRatio, 30 );
			this.innerSprite.dimensions = setSize;
		}
	}


	/// <summary>
	/// Resets the position.
	/// </summary>
	public void ResetPosition()
	{
		this.BarTransform.localPosition = new Vector3( 0f, 0f, -0.1f );
	}


	/// <summary>
	/// Sets the position.
	/// </summary>
	/// <param name="normalizedBarPosition">Normalized bar position.</param>
	public void SetPosition( Rect scrollAreaRect, Vector3 normalizedBarPosition )
	{
		// Margin is the free travel in pixels; with no room left, the bar is not moved.
		float barMarginX = this.baseWidth - this.innerSprite.dimensions.x;
		float barMarginY = this.baseHeight - this.innerSprite.dimensions.y;

		// 縦方向のスクロールバー
		if( this.isVertical )
		{
			if( 0 < barMarginY )
			{
				normalizedBarPosition.y = Mathf.Clamp( normalizedBarPosition.y, 0.0f, 1.0f ) ; 
				// Moves down from startPosition: 0 is the top and 1 is the bottom of the travel.
				Vector3 position = this.startPosition - normalizedBarPosition * barMarginY * ApplicationManager.InversePixelPerMeter;
				// Fixed z keeps the bar in front of the frame.
				position.z = -0.1f;
				this.BarTransform.localPosition = position;
			}
		}
		else
		{
			if( 0 < barMarginX )
			{
				normalizedBarPosition.x = Mathf.Clamp( normalizedBarPosition.x, 0.0f, 1.0f ) ; 
				Vector3 position = this.startPosition - normalizedBarPosition * barMarginX * ApplicationManager.InversePixelPerMeter;
				position.z = -0.1f;
				this.BarTransform.localPosition = position;
			}
		}
	}


	/// <summary>
	/// Sets the bar enabled.
	/// </summary>
	/// <param name="enable">If set to <c>true</c> enable.</param>
	public void SetBarEnabled( bool enable )
	{
		this.innerSprite.renderer.enabled = enable;
		this.baseSprite.renderer.enabled = enable;
	}
}
