/*
 * Shows one notice in a scroll cell whose text area can be collapsed to the summary or expanded to
 * the full description, with attached images laid over the text. SetNotice fills the title, date
 * and type sprites, then ResetDescription picks summary or description text plus its attachments,
 * sizes the cell from the number of "<br>" tags and queues the attachments for LoadBannerAndImages
 * to load one by one. Toggle clears the loaded images and starts an animation that resizes the
 * cell between the two heights, asking the scroll view to relayout each frame, then calls
 * ResetDescription again for the new state. Clear is the shared teardown and stops all coroutines,
 * so it also halts a running animation. SetScrollView must have been called before Toggle, because
 * both animations call the stored scroll view every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InformationCellController : UIScrollCellController
{
	[SerializeField] private tk2dTextMesh titleText;                    // タイトルのテキスト
	[SerializeField] private tk2dTextMesh msgText;                      // 本文のテキスト
	[SerializeField] private tk2dTextMesh dateText;                     // 発行日時のテキスト
	[SerializeField] private tk2dSlicedSprite sprite;                   // 背景のスプライト
	[SerializeField] private tk2dBaseSprite categorySprite;             // カテゴリー用のスプライト
	[SerializeField] private tk2dBaseSprite footerSprite;               // フッター用のスプライト
	[SerializeField] private tk2dBaseSprite iconSprite;                 // アイコンのスプライト
	[SerializeField] private GameObject linkButton;                     // リンクボタンの表示切替用のゲームオブジェクト
	[SerializeField] private tk2dButtonPhysics2D toggleButton;          // 開くボタン
	[SerializeField] private tk2dTextMesh toggleText;                   // 開くボタンのテキスト
	[SerializeField] private float animationTime = 0.5f;                // アニメーション時間

	public Action<InformationCellController> OnPressedOpenButton;	
	public Action<int> OnPressedBannerButton;

	/// <summary>
	/// OneLineHgightFromScreen is OneLineHeight times 0.01, the same factor SetCellSize uses to
	/// turn sprite dimensions into world size, so image offsets line up with text lines.
	/// </summary>
	private const float OneLineHeight = 33f;                            // 1行ごとの高さ
	private const float OneLineHgightFromScreen = 0.33f;                // 画面に対する1行ごとの高さ
	private const float DefaultHeight = 100f;                           // テキストエリア・開く・閉じるボタン部分の高さ
	private const float TextOffset = -0.7f;                             // テキストオフセット座標
	private const int ImageHeight = 11;                                 // 画像の高さ(11行)
	private const float ImageScale = 1f;                                // 画像に掛かる拡大率
	private AnimatorPlayer animatorPlayer;                              // アニメーター
	private bool isOpen;                                                // 展開表示中であるか
	private bool isAnimation;                                           // アニメーション中であるか
	/// <summary>
	/// ResetDescription fills this queue, LoadBannerAndImages drains it and Clear empties it.
	/// </summary>
	private Queue<NoticeMaster.AttachedFile> imageQueue = new Queue<NoticeMaster.AttachedFile> ();	// 画像・バナーを生成する時のキュー
	private NoticeMaster currentNotice;                                 // 現在描画しているお知らせ
	private UIScrollViewController controlScrollView;                   // コントロールしているスクロールビュー
	private List<BannerLoader> loadedBanners = new List<BannerLoader> ();	// ロード済みのバナー
	private List<tk2dSprite> loadedSprites = new List<tk2dSprite> ();	// ロード済みのスプライト
	/// <summary>
	/// All three arrays are indexed by notice.Type - 1 in SetNotice, so a type must be 1 to 5;
	/// types 3 and 5 get the same board and footer entries.
	/// </summary>
	private static string[] boardNames = {                              // カテゴリー表示用の文字列リスト
		"h_monster_board_name_emerald",
		"h_monster_board_name_yellow",
		"h_monster_board_name_red",
		"h_monster_board_name_blue",
		"h_monster_board_name_red",
	};
	private static string[] footerNames = {                             // フッター背景用の文字列リスト
		"h_dialog_emerald",
		"h_dialog_yellow",
		"h_dialog_red",
		"h_dialog_blue",
		"h_dialog_red",
	};
	private static string[] iconNames = {                               // アイコン表示用の文字列リスト
		"news_01",
		"news_02",
		"news_03",
		"news_04",
		"news_05",
	};


	// URLのLinkボタンで開くURL
	public string Url
	{
		get
		{
			// Returns an empty string until SetNotice has stored a notice.
			if (currentNotice == null)
			{
				return string.Empty;
			}
			return currentNotice.OuterLinkURL;
		}
	}


	// 開いたかどうか
	public bool IsOpen
	{
		get
		{
			return isOpen;
		}
	}

	// 初期化
	protected override void Awake()
	{
		animatorPlayer = gameObject.GetComponent<AnimatorPlayer> ();
		toggleButton.ButtonUpEvent += OnPressedToggleButton;
		base.Awake ();
	}

	// 無効になったら解放
	protected override void OnDisable()
	{
		base.OnDisable ();
		// Clear stops coroutines, so a half-finished open or close animation would leave
		// isAnimation true and Toggle would ignore every later press. The block below settles the
		// cell in its current isOpen state instead.
		Clear ();
		if (isAnimation)
		{
			// The object is already inactive here, so UpdateBannerAndImages starts nothing and the
			// queued images are loaded on the next Show.
			ResetDescription ();
			msgText.color = Color.white;
			toggleText.text = LocalizedTextManager.GetLocalizedText (isOpen ? "INFORMATION_CLOSE" : "INFORMATION_OPEN");
			isAnimation = false;
		}
	}

	// 破棄時にスクロールビューの参照を外す
	private void OnDestroy()
	{
		controlScrollView = null;
	}

	/// <summary>
	/// コントロールしているスクロールビューのセット
	/// </summary>
	public void SetScrollView(UIScrollViewController view)
	{
		controlScrollView = view;
	}

	/// <summary>
	/// お知らせのセット
	/// </summary>
	/// <param name="notice">お知らせデータ</param>
	/// <param name="defaultStateOpen">展開表示かどうか</param>
	public void SetNotice(NoticeMaster notice, bool defaultStateOpen)
	{
		currentNotice = notice;
		var description = notice.Description;

		// Linkボタンの表示切替
		linkButton.SetActive(!string.IsNullOrEmpty(notice.OuterLinkURL));

		// 表示するデータのセット
		titleText.text = notice.Title;
		dateText.text = notice.Published.ToString ("yyyy/MM/dd HH:mm");

		// カテゴリー表示スプライトのセット
		categorySprite.spriteId = categorySprite.GetSpriteIdByName (boardNames [notice.Type - 1]);
		footerSprite.spriteId = footerSprite.GetSpriteIdByName (footerNames[notice.Type - 1]);
		iconSprite.spriteId = iconSprite.GetSpriteIdByName (iconNames[notice.Type - 1]);

		// テキストエリア部分の表示状態をセット
		isOpen = defaultStateOpen;

		// 次に押したら開く or 閉じるでテキストを切り替える
		if (isOpen)
		{
			// The label names what the next press will do, so an open cell shows the close text.
			toggleText.text = LocalizedTextManager.GetLocalizedText ("INFORMATION_CLOSE");
		}
		else
		{
			toggleText.text = LocalizedTextManager.GetLocalizedText ("INFORMATION_OPEN");
		}
		ResetDescription ();
	}

	// 本文・バナー・画像をリセットする
	private void ResetDescription()
	{
		// 画像・バナーを生成して配置するのでそれをクリアしておく
		Clear ();

		// 表示切替の状態に応じて表示すテキスト・文字位置をセットする
		var description = isOpen ? currentNotice.Description : currentNotice.Summary;

		// バナー・画像をセットしておく
		var imageData = isOpen ? currentNotice.DescriptionAttachedFiles : currentNotice.SummaryAttachedFiles;
		foreach (var data in imageData)
		{
			imageQueue.Enqueue(data);
		}

		msgText.text = description;

		// テキストに合わせて背景などの描画サイズ調整
		var cellHeight = CalcTextAreaHeight (description, isOpen, true);
		SetCellSize (cellHeight);

		// バナー・画像を必要に応じてロードして配置する
		UpdateBannerAndImages ();
	}

	// セルのサイズをセット
	private void SetCellSize(float cellHeight)
	{
		var d = sprite.dimensions;
		d.y = cellHeight;
		sprite.dimensions = d;
		// Width is fixed; for a height of 199 the size is 1.99 + 0.8 = 2.79.
		Size = new Vector2 (6.1f, cellHeight * 0.01f + 0.8f);	// 0.8はフッター部分の高さサイズ
	}

	// テキストがどこまであるか高さを計算する
	private float CalcTextAreaHeight(string description, bool isDescription, bool isReplaced)
	{
		// Removing every "<br>" shortens the string by 4 per tag, so the division counts tags and
		// the + 1 counts the last line.
		var length = (description.Length - description.Replace ("<br>", string.Empty).Length) / 4 + 1;
		return DefaultHeight + OneLineHeight * length;
	}

	// バナーと画像をロードして設置する
	private void UpdateBannerAndImages()
	{
		// A coroutine cannot start on an inactive object; the queue is kept and Show calls this
		// again after activating.
		if (gameObject.activeInHierarchy)
		{
			StartCoroutine (LoadBannerAndImages ());
		}
	}

	// 画像のロード・表示を行う
	private IEnumerator LoadBannerAndImages()
	{
		NoticeMaster.AttachedFile imageInfo;
		// Attachments load one at a time in queue order; each waits for its loader coroutine to
		// finish before the next starts.
		while (0 < imageQueue.Count)
		{
			imageInfo = imageQueue.Dequeue ();

			// 各アタッチファイルから画像を順にロードして配置していく
			var bannerLoader = gameObject.AddComponent<BannerLoader> ();
			loadedBanners.Add (bannerLoader);
			yield return StartCoroutine (bannerLoader.Load (imageInfo.URL, imageInfo.Width, imageInfo.Height, 
				delegate(tk2dSprite sprite)
				{
					if (sprite != null)
					{
						sprite.gameObject.ChangeLayer(gameObject.layer);
						sprite.transform.parent = ThisTransform;
						sprite.transform.Reset ();
						// Example: StartLine 3 gives y = -0.7 - 3 * 0.33 = -1.69, the top of the
						// fourth text line; z of -0.1 places the image in front of the cell.
						sprite.transform.localPosition = new Vector3 (0, TextOffset + -imageInfo.StartLine * OneLineHgightFromScreen, -0.1f);
						loadedSprites.Add (sprite);
						// An image becomes a button only when the notice has a positive inner link
						// index, and pressing it reports that index.
						if (0 < currentNotice.InnerLinkIndex)
						{
							var button = sprite.gameObject.AddComponent<tk2dButtonPhysics2D> ();
							button.ButtonPressedEvent += OnPressedBanner;
						}
					}
				}, 0.5f, 0f));
			yield return 0;
		}
	}

	// バナーボタンを押した
	private void OnPressedBanner(tk2dButtonPhysics2D button)
	{
		if (OnPressedBannerButton != null)
		{
			OnPressedBannerButton (currentNotice.InnerLinkIndex);
		}
	}

	// 展開・閉じるボタンを押した
	private void OnPressedToggleButton(tk2dButtonPhysics2D button)
	{
		if (OnPressedOpenButton != null)
		{
			OnPressedOpenButton (this);
		}
	}

	// クリアする
	private void Clear()
	{
		foreach (var banner in loadedBanners)
		{
			banner.ClearLoadData();
			Destroy (banner);
		}
		loadedBanners.Clear ();

		foreach (var sprite in loadedSprites)
		{
			Destroy (sprite.gameObject);
		}
		loadedSprites.Clear ();
		imageQueue.Clear ();
		StopAllCoroutines ();
	}

	/// <summary>
	/// トグルボタン（開く・閉じる）を押した
	/// </summary>
	public void Toggle()
	{
		// Presses during an animation are ignored until it finishes.
		if (isAnimation)
		{
			return;
		}
		// Clearing first removes images placed for the old layout and stops any loader still
		// running.
		Clear ();
		AbstractManager<SoundManager>.GetInstance ().PlayDecide ();
		if (!isOpen)
		{
			Open ();
		}
		else
		{
			Close ();
		}
		UpdateBannerAndImages ();
	}

	/// <summary>
	/// テキストが展開して表示
	/// </summary>
	private void Open()
	{
		// isOpen flips before the animation, so if the cell is disabled midway OnDisable settles
		// it in the new state.
		isOpen = true;
		isAnimation = true;
		StartCoroutine (OpenAnimation ());
	}

	// テキスト展開時のアニメーション
	private IEnumerator OpenAnimation()
	{
		var fromY = CalcTextAreaHeight (currentNotice.Summary, false, false);
		var toY = CalcTextAreaHeight (currentNotice.Description, true, false);
		var elapsedTime = 0f;

		// 開くのと同時にテキストを非表示にしておく
		msgText.color = Color.clear;

		while (elapsedTime <= animationTime)
		{
			// Squaring r eases the motion in; example from 166 to 298 at half time gives 166 + 132
			// * 0.25 = 199.
			var r = elapsedTime / animationTime;
			var y = Mathf.Lerp (fromY, toY, r * r);
			elapsedTime += Time.deltaTime;
			SetCellSize (y);
			// Every frame the other cells are repositioned to follow this cell's changing height.
			controlScrollView.ResetAllCellPosition ();
			yield return 0;
		}

		yield return 0;
		// The loop can stop short of r = 1, so ResetDescription sets the exact final height; it
		// also swaps the text and reloads images for the new state.
		ResetDescription ();
		msgText.color = Color.white;
		controlScrollView.ResetAllCellPosition ();
		toggleText.text = LocalizedTextManager.GetLocalizedText ("INFORMATION_CLOSE");
		isAnimation = false;
	}

	/// <summary>
	/// テキストを閉じて表示
	/// </summary>
	private void Close()
	{
		isOpen = false;
		isAnimation = true;
		StartCoroutine (CloseAnimation ());
	}

	// テキスト閉じる時のアニメーション
	private IEnumerator CloseAnimation()
	{
		// Mirrors OpenAnimation with the heights swapped, ending in the summary state with the
		// open label.
		var from = CalcTextAreaHeight (currentNotice.Description, true, false);
		var to = CalcTextAreaHeight (currentNotice.Summary, false, false);
		var elapsedTime = 0f;

		// 閉じるのと同時にテキストを非表示にしておく
		msgText.color = Color.clear;

		while (elapsedTime <= animationTime)
		{
			var r = elapsedTime / animationTime;
			var y = Mathf.Lerp(from, to, r * r);
			elapsedTime += Time.deltaTime;
			SetCellSize (y);
			controlScrollView.ResetAllCellPosition ();
			yield return 0;
		}

		yield return 0;
		ResetDescription ();
		msgText.color = Color.white;
		controlScrollView.ResetAllCellPosition ();
		toggleText.text = LocalizedTextManager.GetLocalizedText ("INFORMATION_OPEN");
		isAnimation = false;
	}

	/// <summary>
	/// 画面外に出してからインアニメーションを再生
	/// </summary>
	public override void Show ()
	{
		// Activating first lets UpdateBannerAndImages start its coroutine.
		gameObject.SetActive (true);
		base.Show ();
		positionKey.UseX = true;
		// The cell starts off the right edge of the screen so the in animation, state 0, brings it
		// into view.
		gameObject.transform.SetX(ApplicationManager.ScreenWidthPerMeter);
		UpdateBannerAndImages ();
		animatorPlayer.Play (0);
	}

	/// <summary>
	/// アウトアニメーションを再生
	/// </summary>
	public override void Hide ()
	{
		base.Hide ();
		// State 1 is the out animation.
		animatorPlayer.Play (1);
	}
}
