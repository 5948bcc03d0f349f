/*
 * Lays out cells in rows under a moved content object and scrolls that object along one axis from
 * flick input, momentum, a scroll bar or direct assignment. AddCell, Remove and
 * ResetAllCellPosition place each cell under a row parent that is created when first needed, then
 * call CheckScrollEnable and ResetScrollBar so that scrollEnabled and the bar follow the content
 * size. The flick, momentum, adhesion and bar handlers all write scrollPosition and then call
 * SetPosition, which clamps it, moves the content, updates the bar and hides rows far from view.
 * Cell callbacks pass through only while neither the flick controller nor a coroutine is
 * scrolling, and they look cells up by stored index, so indexes must match list positions.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// 一番簡易なスクロール。スクロールビュータイプにして、スクロールビューの中身のゲームオブジェクトをMovedObjectに指定するだけでOK
/// </summary>

[RequireComponent(typeof(UIFlickController))]
[ExecuteInEditMode]
public class UIScrollViewController : MonoBehaviour
{
	protected const int AccelarationSamplingCount = 5;	//加速サンプリング数
	/// <summary>
	/// Distance, in the same units as scrollPosition, that an unlocked list may be pulled past
	/// either end before SetPosition clamps it and reports an overshoot.
	/// </summary>
	protected const float Margin = 2.0f;	// 端を突いたときの余白
	#region プロパティ定義

	/// <summary>
	/// 動かすGameObject
	/// </summary>
	public GameObject MovedObject;
	/// <summary>
	/// スクロールビューカメラ
	/// </summary>
	public tk2dCamera ScrollViewCamera;
	/// <summary>
	/// 縦スクロールかどうか
	/// </summary>
	public eScrollDirection ScrollDirection;
	/// <summary>
	/// 一ブロックのセルの数
	/// </summary>
	[SerializeField]
	public int CellBlockCount = 1;
	/// <summary>
	/// 固定フラグ
	/// </summary>
	[SerializeField]
	public bool IsLock = false;
	/// <summary>
	/// 移動可能範囲の余白
	/// </summary>
	[SerializeField]
	protected Vector2 paddingSize = Vector2.zero;
	/// <summary>
	/// スクロールバー
	/// </summary>
	[SerializeField]
	public UIScrollBarController scrollBar;
	[SerializeField]
	protected bool isAdhesion = false;
	/// <summary>
	/// 1ページのセル数
	/// </summary>
	[SerializeField]
	private int pageCellCount = 9;
	/// <summary>
	/// 画面外のセルを描画しない
	/// </summary>
	[SerializeField]
	private bool hiddenEnabled = true;
	/// <summary>
	/// 強制的にupdate時deltatimeを更新する
	/// </summary>
	[SerializeField]
	private bool forceUpdate = false;
	/// <summary>
	/// スクロールするセルリスト
	/// </summary>
	protected List<UIScrollCellController> cellList = new List<UIScrollCellController>();
	protected Vector2 allCellsIncludingSize = Vector2.zero;
	#endregion

	#region Action/Delegate定義

	/// <summary>
	/// セル押下イベント
	/// </summary>
	[HideInInspector]
	public Action<UIScrollCellController> OnPressedCellHandler;
	/// <summary>
	/// セル長押下イベント
	/// </summary>
	[HideInInspector]
	public Action<UIScrollCellController> OnLongPressedCellHandler;
	/// <summary>
	/// セルリリース時
	/// </summary>
	[HideInInspector]
	public Action<UIScrollCellController> OnUpCellHandler;
	#endregion

	#region 変数定義

	/// <summary>
	/// Content offset in world units. For a vertical list, y rises from 0 toward GetViewHeight as
	/// the list scrolls; for a horizontal list, x falls from 0 toward -GetViewWidth. SetPosition
	/// copies it to the content transform.
	/// </summary>
	protected Vector3 scrollPosition;
	/// <summary>
	/// True only while the laid-out content is larger than the viewport, as recomputed by
	/// CheckScrollEnable. Flick and momentum input return early when it is false, and SetPosition
	/// then holds the content at zero.
	/// </summary>
	protected bool scrollEnabled;
	protected Vector3 movedPosition;
	protected UIFlickController flickController;
	protected BoxCollider2D boxCollider;
	/// <summary>
	/// Set by the momentum and adhesion coroutines for their whole run; together with the flick
	/// controller's IsMove, it blocks the cell press, long-press and release callbacks.
	/// </summary>
	protected bool isScrolling = false;
	protected Transform moveObjectTransform;
	protected Vector2 lastAddedCellSize;
	/// <summary>
	/// One parent GameObject per row, indexed by cellIndex / CellBlockCount. Rows are never removed
	/// here, so AddCell calls made after RemoveAll reuse them.
	/// </summary>
	private List<GameObject> columnParentList = new List<GameObject>();
	#endregion

	#region Action定義
	/// <summary>
	/// Invoked after AddCell, Remove and RemoveAll change the cell count.
	/// </summary>
	protected Action OnUpdateCellCount;
	#endregion
	#region プロパティ定義

	/// <summary>
	/// スクロール位置
	/// </summary>
	public Vector3 ScrollPosition
	{
		get
		{
			return this.scrollPosition;
		}
		set
		{
			this.scrollPosition = value;
			SetPosition();
		}
	}
	/// <summary>
	/// スクロールオブジェクトのトランスフォーム
	/// </summary>
	protected Transform MoveObjectTransform
	{
		get
		{
			// Cached on first use. MovedObject must already be set; Awake ensures this by creating
			// an empty object when none is assigned.
			if (moveObjectTransform == null)
			{
				this.moveObjectTransform = this.MovedObject.transform;
			}
			return this.moveObjectTransform;
		}
	}
	/// <summary>
	/// スクリーンサイズ
	/// </summary>
	protected Rect screenSize;
	/// <summary>
	/// デルタタイム
	/// </summary>
	protected float DeltaTime
	{
		get
		{
			// forceUpdate switches the clock of the momentum settle step and the adhesion tween
			// from Time.deltaTime to RealTimeManager.DeltaTime.
			if(forceUpdate) return RealTimeManager.DeltaTime;
			return Time.deltaTime;
		}
	}
	/// <summary>
	/// スクロール中かどうか
	/// </summary>
	public bool IsScrolling
	{
		get
		{
			return this.flickController.IsMove || isScrolling;
		}
	}
	/// <summary>
	/// 有効範囲のタッチ処理が有効か
	/// </summary>
	public bool ScrollTouchEnabled
	{
		get
		{
			// Each cell queries this live through the lambda set in AddCell.
			return (!IsScrolling && IsContainScrollArea());
		}
	}
	/// <summary>
	/// 位置補正時の時間
	/// </summary>
	public float AdhesionTime = 0.25f;
	#endregion
	#region 関数定義

	protected virtual void Awake()
	{
		this.scrollPosition = Vector3.zero;

		// screenSize below is built from this collider, so it must be fetched before the rect is
		// computed.
		this.boxCollider = this.gameObject.ReliableGetComponent<BoxCollider2D>();
		if (this.MovedObject == null)
		{
			this.MovedObject = new GameObject("MovedObject");
			this.MovedObject.transform.Reset();
		}

		// Viewport rect centred on the collider centre, with the collider size times 100 as its
		// width and height. CheckScrollEnable compares it with content sizes multiplied by
		// PixelPerMeter, and GetViewHeight and GetViewWidth convert it back with
		// InversePixelPerMeter.
		screenSize = new Rect(boxCollider.center.x - (boxCollider.size.x * 100 / 2.0f), boxCollider.center.y - (boxCollider.size.y * 100 / 2.0f), boxCollider.size.x * 100, boxCollider.size.y * 100);
	}

	protected virtual void Start()
	{
		this.flickController = this.gameObject.GetComponent<UIFlickController>();
		this.movedPosition = this.MoveObjectTransform.localPosition;
		//各イベントを設定する。
		this.flickController.AccelerrationRate = 0.5f;
		// On release, the flick power goes to Tween for momentum. Each drag frame goes to
		// OnFlickMove, and the end of a flick goes to the OnReleaseMove hook, which is empty here.
		this.flickController.OnReleaseEvent = this.Tween;
		this.flickController.OnFlickingEvent = this.OnFlickMove;
		this.flickController.OnFinishedFlicking = this.OnReleaseMove;

		if (this.scrollBar != null)
		{
			this.scrollBar.gameObject.SetActive(true);
			// Sizes the bar to the current content before the slider callback is attached.
			ResetScrollBar();
			this.scrollBar.OnSliderUpdate = this.ScrollBarMoved;
		}
	}

	private void OnDisable()
	{
		// The collider is switched off here and back on in OnEnable, so it follows the component's
		// enabled state.
		boxCollider.enabled = false;
	}

	private void OnEnable()
	{
		boxCollider.enabled = true;
	}

	private void OnDestroy()
	{
		// Drops the external cell handlers so that this component no longer references them after
		// destruction.
		OnPressedCellHandler = null;
		OnLongPressedCellHandler = null;
		OnUpCellHandler = null;
	}

	/// <summary>
	/// セルの個数を返却
	/// </summary>
	/// <returns></returns>
	public int GetCellCount()
	{
		if(cellList == null) return 0;
		return cellList.Count;
	}

	/// <summary>
	/// セルを追加する
	/// </summary>
	/// <param name="cell"></param>
	public void AddCell(UIScrollCellController cell)
	{
		// A CellBlockCount of zero or less would divide by zero below, so the cell is ignored.
		if(CellBlockCount <= 0) return;

		// Cell n goes to row n / CellBlockCount and column n % CellBlockCount; with 3 cells per
		// row, the fifth cell (n = 4) lands in row 1, column 1.
		var currentRow = cellList.Count / CellBlockCount;
		var currentColumn = cellList.Count % CellBlockCount;
		// Half the width of the other cells in a row, used to centre vertical grids on x = 0: with
		// 3 cells of width 2 per row, the columns sit at -2, 0 and 2.
		var cellPadding = cell.Size.x * (CellBlockCount - 1) * 0.5f; 
		var xPosition = GetRowWidth(cellList.Count);
		// The vertical offset is the summed height of the cells above in the same column, so cells
		// of different heights stack without gaps.
		var yPosition = GetColumnHeight(cellList.Count);
		Vector3 position;
		GameObject parent = null;
		if(ScrollDirection == eScrollDirection.Vertical)
		{
			// 一次行列のセルが中央に配置されており、追加セルが未設置位置なら半セル分を加算
			position = new Vector3(xPosition - cellPadding, -yPosition, 0f);
		}
		else
		{
			position = new Vector3(xPosition, -yPosition, 0f);
		}

		// A row parent is created the first time its row is reached and kept afterwards, so a row
		// emptied by RemoveAll is reused rather than created again.
		if(columnParentList.Count <= currentRow)
		{
			parent = new GameObject("row" + currentRow);
			parent.transform.parent = MoveObjectTransform;
			parent.transform.Reset();
			columnParentList.Add(parent);
		}
		parent = columnParentList[currentRow];

		cell.gameObject.transform.parent = parent.transform;
		cell.gameObject.transform.localPosition = position;
		// インデックスを設定して、格納。
		cell.SetCellIndex(cellList.Count);
		cellList.Add(cell);
		cell.OnPressedHandler = OnPressedCell;
		cell.OnLongPressedHandler = OnLongPressedCell;
		cell.OnUpHandler = OnUpCell;
		cell.IsScrolliTouchEnabled = () => { return ScrollTouchEnabled; };
		// The scroll state and bar are recomputed after every add, so a list starts scrolling as
		// soon as it overflows the viewport.
		CheckScrollEnable();
		ResetScrollBar();
		lastAddedCellSize = cell.Size;
		if (OnUpdateCellCount != null) OnUpdateCellCount();
	}

	/// <summary>
	/// セルをすべて削除
	/// </summary>
	public void RemoveAll()
	{
		// An empty list returns at once, so the resets and the count callback below run only when
		// cells existed.
		if(cellList.Count == 0) return;
		foreach(var cell in cellList)
		{
			// Cells are only deactivated, not destroyed, and they stay parented to their rows.
			cell.gameObject.SetActive(false);
		}
		cellList.Clear();

		// With the list empty, CheckScrollEnable leaves scrollEnabled false, so the SetPosition
		// call below puts the content at zero instead of clamping it.
		CheckScrollEnable();
		scrollPosition = Vector2.zero;
		MoveObjectTransform.localPosition = Vector3.zero;
		ResetScrollBar();
		SetPosition();
		foreach(var parent in columnParentList)
		{
			// Row parents turned off by SetPosition's culling are switched back on, because
			// culling does not run while scrolling is disabled.
			parent.SetActive(true);
		}
		if (OnUpdateCellCount != null) OnUpdateCellCount();
	}

	/// <summary>
	/// 削除したいセルを指定して、削除
	/// </summary>
	/// <param name="cell"></param>
	public void Remove(UIScrollCellController cell)
	{
		// Removing a cell that is not in the list leaves the list unchanged, but the remaining
		// cells are still laid out again and reindexed.
		cellList.Remove(cell);

		for (int i = 0; i < cellList.Count; i++)
		{
			// Cells are moved back under their row parent; vertical lists use the summed widths,
			// heights and centring of AddCell, horizontal lists a plain size grid.
			cellList[i].transform.parent = columnParentList[i / CellBlockCount].transform;
			cellList[i].transform.localPosition = Vector3.zero;
			var column = i / CellBlockCount;
			var row = i % CellBlockCount;
			var position = Vector2.zero;
			if(ScrollDirection == eScrollDirection.Vertical)
			{
				var cellPadding = cellList[i].Size.x * (CellBlockCount - 1) * 0.5f;
				position = new Vector2(GetRowWidth(i) - cellPadding, -GetColumnHeight(i));
			}
			else
			{
				position = new Vector2(column * cellList[i].Size.x, row * -cellList[i].Size.y);
			}
			cellList[i].transform.localPosition = position;
			// Reindexing keeps cell.Index equal to the list position after the removal shifted
			// later cells down.
			cellList[i].SetCellIndex(i);
		}

		CheckScrollEnable();
		ResetScrollBar();
		// When the shorter list no longer overflows, the offset is reset to zero; otherwise the
		// current offset is kept until the next SetPosition clamps it.
		if (!scrollEnabled)
		{
			scrollPosition = Vector2.zero;
			SetPosition();
		}
		// 外部のコールバック
		if (OnUpdateCellCount != null) OnUpdateCellCount();
	}

	/// <summary>
	/// Sums the heights of the earlier cells in cellIndex's column by stepping through the list by
	/// CellBlockCount: with 3 cells per row, index 7 adds cells 1 and 4. Every index below
	/// cellIndex must already be in the list; a cell in the first row gets 0.
	/// </summary>
	private float GetColumnHeight(int cellIndex)
	{
		float columnHeight = 0;
		var startColumn = (cellIndex % CellBlockCount);
		for (int i = startColumn;  i < cellIndex; i+=CellBlockCount)
		{
			columnHeight += cellList[i].Size.y;
		}
		return columnHeight;
	}

	private float GetRowWidth(int cellIndex)
	{
		float row = 0;
		var currentColumn = (cellIndex % CellBlockCount);

		var start = currentColumn * (cellIndex / CellBlockCount);
		for (int i = start; i < start + currentColumn; i++)
		{
			row += cellList[i].Size.x;
		}
		return row;
	}

	/// <summary>
	/// Returns the tallest column's summed cell height plus paddingSize.y, in world units, so an
	/// empty list gives just the padding. Example: 5 cells of height 1 at 2 per row make columns of
	/// 3 and 2, giving 3 plus the padding.
	/// </summary>
	private float GetMaxColumnHeight()
	{
		var InitactiveHeight = 0f;
		for (int rowIndex = 0; rowIndex < CellBlockCount; rowIndex++)
		{
			var currentColumnHeight = 0f;
			for (int index = rowIndex; index < cellList.Count; index += CellBlockCount)
			{
				if(cellList.Count <= index)
				{
					continue;
				}
				currentColumnHeight += cellList[index].Size.y;
			}
			if (InitactiveHeight <= currentColumnHeight) InitactiveHeight = currentColumnHeight;
		}
		return InitactiveHeight + paddingSize.y;
	}

	private float GetMaxRowWidth()
	{
		var InitactiveWidth = 0f;
		for (int columnIndex = 0; columnIndex < CellBlockCount; columnIndex++)
		{
			var currentRowWidth = 0f;
			for (int i = columnIndex * CellBlockCount; i < CellBlockCount; i++)
			{
				if(cellList.Count <= i)
				{
					continue;
				}
				currentRowWidth += cellList[i].Size.x;
			}
			if (InitactiveWidth <= currentRowWidth) InitactiveWidth = currentRowWidth;
		}
		return InitactiveWidth + paddingSize.x;
	}

	/// <summary>
	/// スクロールできる最大値の高さ
	/// </summary>
	/// <returns></returns>
	protected float GetViewHeight()
	{
		// The scrollable distance is the content height minus the viewport height converted to
		// world units; it is negative when the content is shorter than the viewport.
		var activeHeight = GetMaxColumnHeight();
		return (activeHeight - screenSize.height * ApplicationManager.InversePixelPerMeter);
	}

	/// <summary>
	/// スクロールできる最大値の横幅
	/// </summary>
	/// <returns></returns>
	protected float GetViewWidth()
	{
		// Same as GetViewHeight along x, using the widest row and the viewport width.
		var horizontalWidth = GetMaxRowWidth();
		return (horizontalWidth - screenSize.width * ApplicationManager.InversePixelPerMeter);
	}

	/// <summary>
	/// 現在のセルを並び替え。
	/// </summary>
	public void ResetAllCellPosition()
	{
		// Lays out every cell again from the current sizes, calls ForceReset on each, then
		// recomputes the scroll state and the bar; AdhesionTask calls this after it snaps.
		var position = new Vector2();
		for (int i = 0; i < cellList.Count; i++)
		{
			var column = i % CellBlockCount;
			var row = i / CellBlockCount;
			
			//　中央配置のためセルの数-列(2)分移動
			var cellPadding = cellList[i].Size.x * (CellBlockCount - 1) * 0.5f;


			if(ScrollDirection == eScrollDirection.Vertical)
			{
				position.x = GetRowWidth(i) - cellPadding;
				position.y = -GetColumnHeight(i);
			}
			else
			{
				position.x = column * cellList[i].Size.x;
				position.y = row * -cellList[i].Size.y;
			}

			cellList[i].transform.localPosition = position;
			cellList[i].ForceReset();
		}
		CheckScrollEnable();
		ResetScrollBar();
	}

	/// <summary>
	/// スクロールバーをリセットする
	/// </summary>
	public void ResetScrollBar()
	{
		// Sizes the bar from the viewport rect and the content extent in pixels, and shows or
		// hides it to match scrollEnabled, which is refreshed first.
		var rect = screenSize;
		if (this.scrollBar != null)
		{
			CheckScrollEnable();
			this.scrollBar.SetSize(rect, new Vector2(GetMaxRowWidth() * ApplicationManager.PixelPerMeter, GetMaxColumnHeight() * ApplicationManager.PixelPerMeter));
			this.scrollBar.SetBarEnabled(scrollEnabled);
		}
	}

	/// <summary>
	/// 現在のセルの個数から、スクロールの有無チェック
	/// </summary>
	private void CheckScrollEnable()
	{
		// Scrolling is enabled only when the content extent along the scroll axis, converted to
		// pixels with PixelPerMeter, is strictly larger than the viewport; content exactly as tall
		// as the view does not scroll.
		scrollEnabled = false;
		var column = cellList.Count / CellBlockCount;
		var currentRow = cellList.Count % CellBlockCount;
		column++; // +-0合わせるために

		var rect = screenSize;
		
		if (this.ScrollDirection == eScrollDirection.Vertical)
		{ 	// 縦に必要なセルの領域を取得
			var maxColumnHeight = GetMaxColumnHeight();
			var scrollObjectMax = maxColumnHeight * ApplicationManager.PixelPerMeter;
			if (rect.height < scrollObjectMax)
			{
				scrollEnabled = true;
			}
		}
		else
		{ // 横に必要なセルの領域を取得
			var maxRowWidth = GetMaxRowWidth();
			var scrollObjectMax = maxRowWidth * ApplicationManager.PixelPerMeter;
			if (rect.width < scrollObjectMax)
			{
				scrollEnabled = true;
			}
		}

	}
	
	/// <summary>
	/// 座標がスクロール可能な範囲かどうか
	/// </summary>
	/// <returns></returns>
	public bool IsContainScrollArea()
	{
		
		if (Physics2DHelper.IsContains(this.boxCollider, ScrollViewCamera.camera))
		{
			return true;
		}
		return false;
	}

	private void OnPressedCell(UIScrollCellController cell)
	{
		if(flickController == null) return;

		// A press is forwarded only when no flick is moving, no momentum or adhesion coroutine is
		// running, and Physics2DHelper.IsContainsTouch reports the touch inside this view's
		// collider.
		if(!flickController.IsMove && !isScrolling && Physics2DHelper.IsContainsTouch(this.boxCollider, ScrollViewCamera.camera))
		{
			if (this.OnPressedCellHandler != null)
			{
				// The handler receives the list entry at the cell's index, which is the same cell
				// only while indexes stay in sync.
				this.OnPressedCellHandler(cellList[cell.Index]);
			}
		}
	}

	private void OnLongPressedCell(UIScrollCellController cell)
	{
		if(!flickController.IsMove && !isScrolling && Physics2DHelper.IsContainsTouch(this.boxCollider, ScrollViewCamera.camera))
		{
			if (OnLongPressedCellHandler != null)
			{
				OnLongPressedCellHandler(cellList[cell.Index]);
			}
		}
	}

	private void OnUpCell(UIScrollCellController cell)
	{
		// A release uses the IsContains check rather than the touch variant used for presses. It
		// plays the decide sound only when a handler is set, just before calling that handler.
		if(!flickController.IsMove && !isScrolling && Physics2DHelper.IsContains(this.boxCollider, ScrollViewCamera.camera))
		{
			if (OnUpCellHandler != null)
			{
				// クリック
				AbstractManager<SoundManager>.GetInstance().PlayDecide();
				OnUpCellHandler(cellList[cell.Index]);
			}
		}
	}

	/// <summary>
	/// スクロールを減衰させる
	/// </summary>
	/// <param name="power"></param>
	protected virtual void Tween(float power)
	{
		// Momentum runs only for scrollable lists, and isScrolling stays true until SlowDownTask
		// ends.
		if(!scrollEnabled) return;
		this.isScrolling = true;
		this.StartCoroutine(this.SlowDownTask(power));
	}

	private IEnumerator SlowDownTask(float power)
	{
		// The release power is halved, then multiplied by 0.9 each frame before it is added. A
		// power of 2 therefore moves 0.9, then 0.81, then 0.729, and so on, until it is 0.01 or
		// less.
		power *= 0.5f;

		bool isOver = false;
		while (0.01f < Mathf.Abs(power))
		{
			// 再びタッチされたら減衰処理を止める
			if (UnityEngine.Input.GetMouseButtonDown(0))
			{
				break;
			}
			power *= 0.9f;
			if(ScrollDirection == eScrollDirection.Vertical)
			{
				this.scrollPosition.y += power;
			}
			else
			{
				this.scrollPosition.x += power;
			}

			// 0~=GetViewHeightの範囲にClampされている座標をもらう
			isOver = SetPosition();
			
			// An unlocked list that reaches the Margin limit stops coasting at once. A locked list
			// is clamped without reporting, so it coasts until the power fades.
			if(isOver)
			{
				break;
			}

			yield return 0;
		}

		// 調整フレーム
		isOver = false;
		// After coasting, a vertical offset left below 0 or above GetViewHeight, which only the
		// unlocked Margin allows, is eased back to the nearer end over 0.3 seconds.
		float target = 0;
		if(ScrollDirection == eScrollDirection.Vertical)
		{
			if(scrollPosition.y < 0)
			{
				target = 0.0f;
				isOver = true;
			}
			else if(GetViewHeight() < scrollPosition.y)
			{
				target = GetViewHeight();
				isOver = true;
			}
		}

		if(isOver)
		{
			float start = scrollPosition.y;
			float time = 0.3f;
			float elapsedTime = 0;
			while(elapsedTime < time)
			{
				elapsedTime += DeltaTime;

				if(ScrollDirection == eScrollDirection.Vertical)
				{
					float y = Mathf.Lerp(start, target, elapsedTime / time);
					scrollPosition.y = y;
				}
				
				SetPosition();
				yield return 0;
			}

			// The loop can stop just short of the target, so the final value is set exactly.
			scrollPosition.y = target;

			SetPosition();
		}

		this.isScrolling = false;
	}

	/// <summary>
	/// フリックして移動
	/// </summary>
	/// <param name="move"></param>
	protected virtual void OnFlickMove(Vector2 move)
	{
		// Each drag delta is added straight to the offset on the scroll axis only; SetPosition
		// then clamps it.
		if(!scrollEnabled)
		{
			return;
		}
		if(ScrollDirection == eScrollDirection.Vertical)
		{
			this.scrollPosition.y += move.y;
		}
		else
		{
			this.scrollPosition.x += move.x;
		}
		this.SetPosition();
	}
	
	/// <summary>
	/// フリックエンド
	/// </summary>
	protected virtual void OnReleaseMove()
	{
	}

	/// <summary>
	/// Eases scrollPosition between two points over AdhesionTime and stops early if a new flick
	/// starts. Either way, it then snaps to the target, lays out the cells again and applies the
	/// position.
	/// </summary>
	protected IEnumerator AdhesionTask(Vector3 from, Vector3 to)
	{
		this.isScrolling = true;
		var elapsedTime = 0.0f;
		while(elapsedTime < AdhesionTime)
		{
			// ユーザー入力が入った場合中断する
			if(flickController.IsMove)
			{
				break;
			}
			// rate runs from 0 toward 1 but never reaches 1 inside the loop, so the snap after the
			// loop completes the move; with an AdhesionTime of zero or less, the loop is skipped
			// entirely.
			var rate = elapsedTime / AdhesionTime;
			scrollPosition = Vector3.Lerp(from, to, rate);

			SetPosition();

			elapsedTime += DeltaTime;
			yield return 0;
		}
		yield return 0;
		this.isScrolling = false;
		scrollPosition = to;
		ResetAllCellPosition();
		SetPosition();
	}

	/// <summary>
	/// スクロールオブジェクトの座標設定
	/// </summary>
	protected bool SetPosition()
	{
		// Returns true only when an unlocked list was held at a Margin limit during this call; a
		// disabled list just resets the content to zero and returns false.
		bool isOver = false;
		if(scrollEnabled)
		{
			// A locked list is clamped hard to its range; an unlocked list may go Margin
			// past either end and reports true when it hits that limit.
			if (IsLock)
			{
				if (this.ScrollDirection == eScrollDirection.Vertical)
				{ // 0~GetViewHeigtで抑える
					// Example: with a GetViewHeight of 10, a locked offset of 12 becomes 10 and an
					// offset of -1 becomes 0.
					scrollPosition.y = Mathf.Clamp(scrollPosition.y, 0.0f, GetViewHeight());
				}
				else
				{ // -GetViewWidth~0で抑える
					scrollPosition.x = Mathf.Clamp(scrollPosition.x, -GetViewWidth(), 0.0f);
				}
			}
			else
			{
				if (this.ScrollDirection == eScrollDirection.Vertical)
				{
					if (scrollPosition.y < -Margin)
					{
						scrollPosition.y = -Margin;
						isOver = true;
					}
					else if (GetViewHeight() + Margin < scrollPosition.y)
					{
						// Example: with a GetViewHeight of 10 and a Margin of 2, an offset of 13
						// becomes 12 and the call returns true.
						scrollPosition.y =  GetViewHeight() + Margin ;
						isOver = true;
					}
				}
				else
				{
					if (Margin < scrollPosition.x)
					{
						scrollPosition.x = Margin;
						isOver = true;
					}
					else if (scrollPosition.x < -GetViewWidth() - Margin)
					{
						scrollPosition.x = -GetViewWidth() - Margin;
						isOver = true;
					}
				}
			}
			this.MoveObjectTransform.localPosition = this.scrollPosition;
			if (this.scrollBar != null)
			{
				var sliderRate = new Vector2();
				if (this.ScrollDirection == eScrollDirection.Vertical)
				{
					// The bar rate is the fraction of the scrollable distance covered, so an
					// offset of 5 out of 10 gives 0.5; an overshooting offset gives a rate outside
					// 0 to 1.
					sliderRate.y = scrollPosition.y / GetViewHeight();
				}
				else
				{
					sliderRate.x = scrollPosition.x / GetViewWidth();
				}
				this.scrollBar.SetPosition(this.screenSize, sliderRate);
			}

			// Row i is measured by its first cell's top offset. It stays active only while that
			// offset lies between the scroll offset minus 1.5 cell heights and the scroll offset
			// plus pageCellCount cell heights. Example: with an offset of 4, a height of 1 and a
			// pageCellCount of 9, rows whose tops lie between 2.5 and 13 are kept.
			if(hiddenEnabled)
			{
				for(int i = 0; i < columnParentList.Count; i++)
				{
					// Rows whose first cell index is past the end of the list are skipped and keep
					// their current active state.
					if(cellList.Count <= i * CellBlockCount)
					{
						continue;
					}
					var columnHeight = GetColumnHeight(i * CellBlockCount);
					var underPosition = scrollPosition.y - cellList[i*CellBlockCount].Size.y * 1.5f;
					var ceilPosition = scrollPosition.y + cellList[i*CellBlockCount].Size.y * pageCellCount;
					var isActive = true;
					if(columnHeight < underPosition || ceilPosition < columnHeight)
					{
						isActive = false;
					}

					// SetActive is called only when the state changes, so rows are not toggled on
					// every call.
					if(columnParentList[i].activeSelf != isActive)
					{
						columnParentList[i].SetActive(isActive);
					}
				}
			}
		}
		else
		{
			this.MoveObjectTransform.localPosition = Vector3.zero;
		}
		return isOver;
	}

	/// <summary>
	/// スクロールバーのイベントが発生
	/// </summary>
	/// <param name="moveRate"></param>
	protected void ScrollBarMoved(Vector2 moveRate)
	{
		// Bar input is ignored while a flick is moving, so dragging and the bar do not both write
		// the offset.
		if (flickController.IsMove)
		{
			return;
		}
		if (this.ScrollDirection == eScrollDirection.Vertical)
		{	// GetViewHeightにrateを掛けて移動
			// The vertical rate is inverted: a bar rate of 1 puts the list at offset 0, and a rate
			// of 0.25 gives 0.75 of GetViewHeight.
			moveRate.y = Mathf.Clamp(moveRate.y, 0f, 1f);
			moveRate.y = (1 - moveRate.y);
			this.scrollPosition.y = GetViewHeight() * moveRate.y;
		}
		else
		{	// GetViewWidthにrateを掛けて移動
			moveRate.x = Mathf.Clamp(moveRate.x, 0f, 1f);
			moveRate.x *= -1; // 左にスクロールするためにマイナス
			// A rate of 0.5 gives -0.5 times GetViewWidth, inside the -GetViewWidth to 0 range
			// that SetPosition uses.
			this.scrollPosition.x = GetViewWidth() * moveRate.x;
		}
		this.SetPosition();
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.blue;

		// Draws the content bounds as a rectangle that starts at the content object's position and
		// extends right by the widest row and down by the tallest column, paddings included.
		Vector2 origin = MovedObject.gameObject.transform.position;

		var left = 0f;
		var right = GetMaxRowWidth();
		var top = 0f;
		var under = -GetMaxColumnHeight();

		var lt = new Vector2(left, top) + origin;
		var rt = new Vector2(right, top) + origin;
		var lu = new Vector2(left, under) + origin;
		var ru = new Vector2(right, under) + origin;

		Gizmos.DrawLine(lt, rt);
		Gizmos.DrawLine(lt, lu);
		Gizmos.DrawLine(rt, ru);
		Gizmos.DrawLine(lu, ru);
	}
	#endregion
}
