using UnityEngine;
using System;


/// <summary>
/// UI scroll cell controller.
/// </summary>
public class UIScrollCellController : UIViewController
{
	/// <summary>
	/// セルのアニメーション. The value is the index of the state in the cell's AnimatorPlayer.TagNames.
	/// </summary>
	public enum CellAnimation
	{
		Start,
		End,
	}

	/// <summary>
	/// The on pressed handler.
	/// </summary>
	public Action<UIScrollCellController> OnPressedHandler;

	public Action<UIScrollCellController> OnLongPressedHandler;

	/// <summary>
	/// The on up handler.
	/// </summary>
	public Action<UIScrollCellController> OnUpHandler;

	/// <summary>
	/// The is scrolli touch enabled.
	/// </summary>
	public Func<bool> IsScrolliTouchEnabled;


	/// <summary>
	/// ボタンコンポーネント
	/// </summary>
	[SerializeField]
	protected tk2dButtonPhysics2D button;


	/// <summary>
	/// ロングプレスを有効
	/// </summary>
	[SerializeField]
	private bool useLongPressed;


	/// <summary>
	/// cellの取得要求のインデクスを設定する
	/// </summary>
	protected int listIndex;

	/// <summary>
	/// タグ用に持っておくインデックス
	/// </summary>
	protected int tagIndex;

	/// <summary>
	/// The size.
	/// </summary>
	[SerializeField]
	public Vector2 Size = new Vector2 ( 1, 1 );

	/// <summary>
	/// The position key.
	/// </summary>
	protected PositionAnimationKey positionKey;

	/// <summary>
	/// The this transform.
	/// </summary>
	protected Transform thisTransform;


	/// <summary>
	/// Gets the index.
	/// </summary>
	/// <value>The index.</value>
	public int Index
	{
		get{ return this.listIndex; }
	}
	
	/// <summary>
	/// Gets the index of the tag.
	/// </summary>
	/// <value>The index of the tag.</value>
	public int TagIndex
	{
		get{ return this.tagIndex; }
	}


	/// <summary>
	/// Gets the this transform.
	/// </summary>
	/// <value>The this transform.</value>
	public Transform ThisTransform
	{
		get 
		{
			if (this.thisTransform == null) 
			{
				this.thisTransform = this.gameObject.transform;
			}

			return this.thisTransform;
		}
	}


	/// <summary>
	/// Awake this instance.
	/// </summary>
	protected override void Awake ()
	{
		// Does not call base.Awake, so base-class initialization is skipped for cells.
		this.thisTransform = this.gameObject.transform;
		this.positionKey = this.GetComponent<PositionAnimationKey> ();
	}

	/// <summary>
	/// 起動
	/// </summary>
	protected override void Start ()
	{
		if (this.button == null)
		{
			// Resolved in Start, so a button assigned later in SetRenderCamera before Start may
			// still be null.
			this.button = this.gameObject.ReliableGetComponent<tk2dButtonPhysics2D>();
		}
		
		this.button.ButtonDownEvent += this.OnButtonPressed;
		this.button.ButtonUpEvent += this.OnButtonUp;
		
		if (this.useLongPressed)
		{
			// Subscribed only when the flag is set at Start; changing it afterward has no effect.
			this.button.ButtonLongPressedEvent += this.OnButtonLongPressed;
		}
	}

	
	/// <summary>
	/// インデクスを設定する
	/// </summary>
	/// <param name="index"></param>
	public void SetCellIndex( int index )
	{
		this.listIndex = index;
	}
	

	/// <summary>
	/// Sets the index of the tag.
	/// </summary>
	/// <param name="index">Index.</param>
	public void SetTagIndex( int index )
	{
		this.tagIndex = index;
	}


	/// <summary>
	/// Sets the render camera.
	/// </summary>
	/// <param name="camera">Camera.</param>
	public virtual void SetRenderCamera( Camera camera )
	{
		if( this.button != null )
		{
			this.button.viewCamera = camera;
		}
	}
	
	
	/// <summary>
	/// ボタン押下時の処理
	/// これを継承し、正しい実装をする事。
	/// </summary>
	/// <param name='button'>
	/// Button.
	/// </param>
	protected virtual void OnButtonPressed( tk2dButtonPhysics2D button )
	{
		if( this.OnPressedHandler != null )
		{
			this.OnPressedHandler( this );
		}
	}
	

	/// <summary>
	/// ボタン長押し時の処理
	/// </summary>
	/// <param name="button"></param>
	protected virtual void OnButtonLongPressed( tk2dButtonPhysics2D button )
	{
		if( this.OnLongPressedHandler != null )
		{
			this.OnLongPressedHandler(this);
		}
	}


	/// <summary>
	/// ボタン入力終了処理
	/// </summary>
	/// <param name="button"></param>
	protected virtual void OnButtonUp( tk2dButtonPhysics2D button )
	{
		if( this.OnUpHandler != null )
		{
			this.OnUpHandler( this );
		}
	}
	
	
	/// <summary>
	/// Show this instance.
	/// </summary>
	public virtual void Show()
	{
		this.gameObject.SetActive (true);

		if( this.positionKey != null )
		{
			// Parks the cell one screen width to the right as the animation start.
			this.positionKey.ResetPosition( (float)ApplicationManager.ScreenWidthPerMeter, 0f, 0f );
		}
	}
	

	/// <summary>
	/// UIViewController implements
	/// </summary>
    /// <param name="finishedEvent"></param>
    /// <param name="hashTag"></param>
    public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		// The callback and hashTag are ignored, so finishedEvent is never invoked for cells.
		this.Show ();
	}



	/// <summary>
	/// 表示の終了処理
	/// </summary>
	public virtual void Hide()
	{
	}


    /// <summary>
    /// 表示の終了処理
    /// </summary>
    /// <param name="finishedEvent"></param>
    /// <param name="hashTag"></param>
    public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		// finishedEvent is never called; a navigation Push or Pop waiting on it would not
		// continue.
		this.Hide ();
	}


	/// <summary>
	/// Ons the on.
	/// </summary>
	public virtual void On()
	{
	}


	/// <summary>
	/// Ons the off.
	/// </summary>
	public virtual void Off()
	{
	}


	/// <summary>
	/// スクロールの初期化関数
	/// </summary>
	public void ForceReset()
	{
		tk2dSpriteAndTextColor spriteColor = this.GetComponent<tk2dSpriteAndTextColor>();
		if (spriteColor != null)
        {
			spriteColor.SpriteColor = Color.white;
			spriteColor.TextColor = Color.white;
		}


		if (this.positionKey != null) 
		{
			this.positionKey.Off ();
		}
	}


	/// <summary>
	/// 画面外に移動
	/// </summary>
	public void OutOfView()
	{
		// Uses the field cached in Awake, not ThisTransform, so it must not be called before
		// Awake.
		this.thisTransform.SetX( (float)ApplicationManager.ScreenWidthPerMeter );

		if( this.positionKey != null )
		{
			this.positionKey.ResetPosition( (float)ApplicationManager.ScreenWidthPerMeter, 0f, 0f );
		}
	}
}
