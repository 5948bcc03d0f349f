/*
 * Turns the base scroll view into a paged view with a row of page icons, one per cell, and lights
 * the icon of the current page. UpdateCellCount keeps the icon count in step with the cells and
 * reuses pooled icons. OnReleaseMove and AutoScroll choose a new page index and start AdhesionTask
 * toward that page's position. UpdateArrow shows the edge arrows and raises OnChangePageEvent.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


/// <summary>
/// Ui page view controller.
/// </summary>
[RequireComponent( typeof(UIFlickController) )]
[ExecuteInEditMode]
public class UIPageViewController : UIScrollViewController 
{
	/// <summary>
	/// ページ数表示用のアイコンプレハブ
	/// </summary>
	[SerializeField]
	private GameObject pageIconPrefab;


	/// <summary>
	/// アイコン配置用の親オブジェクト
	/// </summary>
	[SerializeField]
	private GameObject pageIconParent;


	/// <summary>
	/// 左スプライト
	/// </summary>
	[SerializeField]
	private MeshRenderer leftSprite;


	/// <summary>
	/// 右スプライト
	/// </summary>
	[SerializeField]
	private MeshRenderer rightSprite;


	/// <summary>
	/// 表示中のページ数
	/// </summary>
	private int pageIndex;
	/// <summary>
	/// Gets the index of the page.
	/// </summary>
	/// <value>The index of the page.</value>
	public int PageIndex
	{
		get{ return this.pageIndex; }
	}


	/// <summary>
	/// ページが変更された時に呼び出される
	/// </summary>
	public Action OnChangePageEvent;


	/// <summary>
	/// The page changed acceleration.
	/// </summary>
	[SerializeField]
	private float pageChangedAcceleration = 50f;


	/// <summary>
	/// 読み込み中のページアイコンの配列
	/// </summary>
	private List<UIPageIconController> pageIconList = new List<UIPageIconController>();


	/// <summary>
	/// ゲーム終了まで破棄する事がなくなったページアイコンを収容する配列
	/// </summary>
	private List<UIPageIconController> pageIconTemporaries = new List<UIPageIconController>();


	/// <summary>
	/// 起動
	/// </summary>
	protected override void Awake()
	{
		this.pageIndex = 0;
		// Registers UpdateCellCount as the base class's cell-count callback before base.Awake
		// runs.
		this.OnUpdateCellCount = this.UpdateCellCount;

		// アイコンの親オブジェクトが空の場合は自身に設定
		if( this.pageIconParent == null )
		{
			this.pageIconParent = this.gameObject;
		}
		
		base.Awake ();
	}
	
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	protected override void Start()
	{
		base.Start ();
		// Runs after base.Start, so this zero replaces any rate the base class set on the flick
		// controller.
		this.flickController.AccelerrationRate = 0;
	}


	/// <summary>
	/// 現在のcellの数との整合性を取ってページアイコンの数を更新する
	/// </summary>
	private void UpdateCellCount()
	{
		// Each call adds or removes at most one icon. For example, with 5 icons and 3 cells, one
		// call leaves 4 icons.
		int cellCount = this.cellList.Count;
		// セルの数が少ない場合

		if( cellCount < this.pageIconList.Count )
		{
			// The last icon is hidden and moved to the pool instead of being destroyed.
			UIPageIconController iconController = this.pageIconList[ this.pageIconList.Count - 1 ];
			iconController.gameObject.SetActive( false );
			
			// アイコンのビューからの削除
			this.pageIconList.Remove( iconController );

			// アイコンを使いまわせるように
			this.pageIconTemporaries.Add( iconController );

			// 現在表示中のページビューより多いページを削除した場合に備えて、現在のページを最終ページ番号に補正
			if( cellCount <= this.pageIndex )
			{
				// This keeps the index pointing at an existing page. For example, if 3 cells
				// remain while page 4 is shown, the index becomes 2.
				this.pageIndex = cellCount - 1;
			}
		}

		// セルの数が多い場合
		else if( this.pageIconList.Count < cellCount )
		{
			GameObject iconObject;

			// アイコンが増えるのであれば、テンポラリ配列を探して、再利用で回す
			if( 0 < this.pageIconTemporaries.Count )
			{
				// The first pooled icon is taken and removed from the pool before it is
				// reattached.
				iconObject = this.pageIconTemporaries[0].gameObject;
				this.pageIconTemporaries.Remove( iconObject.GetComponent<UIPageIconController>() );
			}
			else
			{
				// 新規作成
				iconObject = UnityEngine.Object.Instantiate( this.pageIconPrefab ) as GameObject;
			}
			
			iconObject.gameObject.SetActive( true );
			UIPageIconController controller = iconObject.GetComponent<UIPageIconController>();
			iconObject.AdoptedChild( this.pageIconParent );
			iconObject.ChangeLayer( this.pageIconParent.layer );
			this.pageIconList.Add( controller );
		}
		
		this.pageIndex = Mathf.Clamp( pageIndex, 0, cellCount - 1 );
		this.ResetIconPositions();
	}


	/// <summary>
	/// Resets the icon positions.
	/// </summary>
	private void ResetIconPositions()
	{
		// アイコンの配置位置
		float startX = (this.cellList.Count - 1) / 2f  * -UIPageIconController.IconSize;;
		
		// startX centers the row on the parent. For example, with 3 cells and an icon size of 0.3,
		// the icons sit at -0.3, 0 and 0.3.
		for( int i = 0; i < this.pageIconList.Count; i++ )
		{
			this.pageIconList[ i ].gameObject.transform.localPosition = new Vector3( startX + i * UIPageIconController.IconSize, 0, 0 );
			
			// アクティブなアイコンのみ点灯
			if( i == this.pageIndex )
			{
				this.pageIconList[i].On();
			}
			else
			{
				this.pageIconList[i].Off();
			}
		}
	}


	/// <summary>
	/// Auto the scroll.
	/// </summary>
	/// <param name="scrollPageCount">Scroll page count.</param>
	public void AutoScroll( int scrollPageCount )
	{
		// Auto scrolling is skipped while the mouse button is held, so it does not fight a drag in
		// progress.
		if( Input.GetMouseButton( 0 ) || Input.GetMouseButtonDown( 0 ) )
		{
			return;
		}

		if( this.ScrollDirection == eScrollDirection.Vertical )
		{
			return;
		}

		int prevPageIndex = this.pageIndex;
		
		// For example, with 4 cells, page 2 and a step of 3, the index clamps to 3.
		this.pageIndex = Mathf.Clamp( scrollPageCount + this.pageIndex, 0, this.cellList.Count - 1 );

		Vector3 nextPosition = this.MoveObjectTransform.localPosition;
		// Pages lie along negative x, so page n sits at -n times the cell width.
		nextPosition.x = this.pageIndex * this.lastAddedCellSize.x * -1f;
		
		this.pageIconList[prevPageIndex].Off();
		this.pageIconList[pageIndex].On();
		
		// Stopping the running coroutines leaves only one AdhesionTask moving the content at a
		// time.
		this.StopAllCoroutines();
		this.StartCoroutine( this.AdhesionTask( this.MoveObjectTransform.localPosition, nextPosition ) );
	}


	/// <summary>
	/// Ons the release move.
	/// </summary>
	protected override void OnReleaseMove()
	{
		Vector3 localPosition = this.MoveObjectTransform.localPosition;

		if( this.ScrollDirection != eScrollDirection.Vertical )
		{
			// widthOnPage is negative because later pages lie along negative x.
			float widthOnPage = this.lastAddedCellSize.x * -1f;
			int prevPageIndex = this.pageIndex;

			// １ページ戻し
			if( 0 < this.pageIndex )
			{
				// A page change needs a drag past half a page. For example, with a width of 10 and
				// page 2, a scroll x above -15 goes back one page.
				float prevPageLevel = widthOnPage * prevPageIndex - widthOnPage * 0.5f;
				if( prevPageLevel < this.scrollPosition.x )
				{
					this.pageIndex--;
				}
			}
			
			// １ページめくり
			if( this.pageIndex < this.cellList.Count )
			{
				// With the same numbers, a scroll x below -25 advances one page. This check
				// compares against prevPageIndex, so both checks look at the page that was shown
				// before the release.
				float prevPageLevel = widthOnPage * prevPageIndex + widthOnPage * 0.5f;
				if( this.scrollPosition.x < prevPageLevel )
				{
					this.pageIndex++;
				}
			}
			
			// 加速度判断
			if( prevPageIndex == this.pageIndex )
			{
				// A fast flick still changes the page when the drag was too short. Leftward
				// movement has direction -1, so the negation makes a leftward flick positive and
				// advances the page once it exceeds pageChangedAcceleration.
				float acceleration = this.flickController.GetAccelerationAverage() * this.flickController.Direction * -1;
				if( this.pageChangedAcceleration < acceleration )
				{
					this.pageIndex++;
				}
				else if( acceleration < -this.pageChangedAcceleration )
				{
					this.pageIndex--;
				}
			}
			
			// 最大値判定
			this.pageIndex = Mathf.Clamp( this.pageIndex, 0, this.cellList.Count - 1 );


			// スクロールエリアをページ数から求めたポジションに補正
			localPosition.x = this.pageIndex * widthOnPage;
			
			// 矢印のカラーを状態に合わせて更新
			this.UpdateArrow();

			// 有効なページの色を更新
			if( prevPageIndex != this.pageIndex )
			{
				// ページめくりSE
				AbstractManager<SoundManager>.GetInstance().PlaySE( SoundManager.eSETable.SE1218 );

				// Only the two icons that changed are updated, not the whole row.
				this.pageIconList[prevPageIndex].Off();
				this.pageIconList[pageIndex].On();
			}
		}
		
		this.StopAllCoroutines();
		// The content moves from its current spot to the page position. In vertical mode that
		// target is the current position itself.
		this.StartCoroutine( this.AdhesionTask( this.MoveObjectTransform.localPosition, localPosition ) );
	}


	/// <summary>
	/// Updates the arrow.
	/// </summary>
	private void UpdateArrow()
	{
		// The arrows are optional. Without either one, OnChangePageEvent is not raised either.
		if( this.leftSprite == null || this.rightSprite == null )
		{
			return;
		}
		
		if( this.pageIndex == 0 )
		{
			// On the first page only the right arrow shows. A single page also lands here, because
			// index 0 matches first.
			this.leftSprite.enabled = false;
			this.rightSprite.enabled = true;
		}
		else if( this.pageIndex == this.cellList.Count - 1 )
		{
			this.leftSprite.enabled = true;
			this.rightSprite.enabled = false;
		}
		else
		{
			this.leftSprite.enabled = true;
			this.rightSprite.enabled = true;
		}

		// Within this class the page-change event is raised only here. It fires after every
		// horizontal release, even when the page did not change.
		if( this.OnChangePageEvent != null )
		{
			this.OnChangePageEvent();
		}
	}


	/// <summary>
	/// Resets the scroll position.
	/// </summary>
	/// <param name="index">Index.</param>
	public void ResetScrollPosition( int index )
	{
		// Jumps straight to the page with no AdhesionTask animation, setting both ScrollPosition
		// and the move transform.
		float widthOnPage = this.lastAddedCellSize.x * -1f;
		this.pageIndex = index;

		// All icons are turned off first, so exactly one stays lit whatever state they were in.
		for (int i = 0; i < this.pageIconList.Count; i++)
		{
			this.pageIconList [i].Off ();
		}

		this.pageIconList [ index ].On ();
		this.ScrollPosition = new Vector3 (index * widthOnPage, 0, 0);
		this.MoveObjectTransform.SetX (index * widthOnPage);

		this.UpdateArrow ();
	}


	/// <summary>
	/// Enables the active page only.
	/// </summary>
	public void EnableActivePageOnly()
	{
		for (int index = 0; index < this.cellList.Count; index++)
		{
			// Hides every cell except the current page.
			this.cellList [index].gameObject.SetActive (index == this.pageIndex);
		}
	}


	/// <summary>
	/// Enables all page.
	/// </summary>
	public void EnableAllPage()
	{
		foreach (var cell in this.cellList)
		{
			cell.gameObject.SetActive (true);
		}
	}
}
