/*
 * Drives several parts of the dungeon result screen: a bonus key effect, the dropped and scout
 * monster lists, the dungeon and area names, an exp counter, the first-clear reward sequence and
 * the helper friend request. Each view controller is first filled from the DungeonResultReceived
 * response or the PlayerManager singleton, and then shown. Show either starts a coroutine or
 * chains the Show calls of child views, and ShowFinish is called only when that sequence ends. Two
 * sequences nest child views: the drop view shows monster drops and then scout additions, and the
 * first-clear view shows the target frame and then the reward.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// リザルトボーナス演出のビューコントローラ.
/// </summary>
public class ResultBonusEffectViewController : UIViewController
{
	/// <summary>
	/// ボーナスギミック部分.
	/// </summary>
	private BonusKeyController bonusKeyController;

	/// <summary>
	/// ボーナスタイプが変化したか.
	/// </summary>
	private bool isChanged;

	/// <summary>
	/// 結果の文字.
	/// </summary>
	private int resultWord;

	/// <summary>
	/// ボーナスオーブの数が変化したか.
	/// </summary>
	private bool isAdded;

    /// <summary>
    /// 演出するか
    /// </summary>
    public bool IsShow
    {
        get
        {
            // True when the key type rose or bonus stones were added. Both flags are set in
            // Initialize, so before Initialize runs this reads false.
            return isChanged || isAdded;
        }
    }

	/// <summary>
	/// 過去と結果の情報を使って初期化する.
	/// </summary>
	public void Initialize(DungeonResultReceived _result)
	{
		// The comparisons below treat BonusKeyType and BonusStone on this model as the values the
		// effect starts from.
		PlayerModelMaster playerModel = AbstractManager<PlayerManager>.GetInstance().PlayerModel;

		// コントローラからでしかとれない
		bonusKeyController = AbstractManager<TitleManager>.GetInstance().MainTabController.BonusKey;
		// The key gimmick is reset to the current key type and the active stone count before the
		// result is applied, so its effect starts from these values.
		bonusKeyController.Reset(
			playerModel.BonusKeyType,
			AbstractManager<PlayerManager>.GetInstance().ActiveBonus.Stone );

		// シフト演算で使うのでビット演算でクランプする
		resultWord = Mathf.Clamp(_result.KeyType, 0, 3);

		// レスポンスで返ってきたボーナスタイプから演出必要か判別して、ローカルupdateは演出後にする
		isChanged = playerModel.BonusKeyType < resultWord;	

		// レスポンスで返ってくるのでこちらで+0にはしない
		isAdded = 0 < _result.AddKeyJewel && playerModel.BonusStone < 8;

		// ダンジョンのアレでチェストがなかったらボーナスが演出で使われないので、ここで足す
		AbstractManager<PlayerManager>.GetInstance().ActiveBonus.Stone += _result.AddKeyJewel;
		// ActiveBonus.Stone has just been raised by AddKeyJewel, and ApplyBonusMasters runs after
		// that addition. Example: if the stored type is 1 and KeyType is 5, the clamp gives 3, and
		// 1 < 3 sets isChanged. isAdded needs an AddKeyJewel above 0 and fewer than 8 stones held.
		AbstractManager<PlayerManager>.GetInstance().ApplyBonusMasters();
	}

	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);
		// ShowTask passes isChanged, resultWord, isAdded and the model's current BonusStone to the
		// key controller, and calls ShowFinish only after that coroutine ends. Initialize must run
		// first, or bonusKeyController is still null.
		StartCoroutine(ShowTask());
	}

	/// <summary>
	/// 通知演出
	/// </summary>
	/// <returns></returns>
	private IEnumerator ShowTask()
	{
		// ビューに任せる
		yield return StartCoroutine(bonusKeyController.Show(
			isChanged,
			resultWord,
			isAdded,
			AbstractManager<PlayerManager>.GetInstance().PlayerModel.BonusStone ));

		ShowFinish();
	}


	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide(finishedEvent, hashTag);
		// Hiding finishes at once, with no hide effect of its own.
		HideFinish();
	}
}

//------------------------------------------
// モンスタードロップ

public class ResultDropViewController : UIViewController
{
	/// <summary>
	/// Both child views get the same result in Initialize, and their Show calls are chained below.
	/// </summary>
	[SerializeField] MonsterDropViewController monsterDropView;
	[SerializeField] ExchangeAddedListViewController exchangeAddedListView;

    // ドロップリスト
    private DungeonResultReceived dungeonResultReceived;


	/// <summary>
	/// 報酬のビューを初期化する.
	/// </summary>
	/// <param name="dungeonResult"></param>
    public void Initialize(DungeonResultReceived dungeonResult)
	{
		// Kept so that Show and FinishedShowDropList can check which lists have entries.
		this.dungeonResultReceived = dungeonResult;
        monsterDropView.Initialize(dungeonResult);
		exchangeAddedListView.Initialize(dungeonResult);
    }


	/// <summary>
	/// Show
	/// </summary>
	/// <param name="finishedEvent"></param>
	public override void Show( FinishedShowDelegate finishedEvent, int hashTag = 0 )
	{
        base.Show(finishedEvent, hashTag);
        // The drop list is shown only when there is at least one dropped monster. Otherwise the
        // chain goes straight to the scout step, so a null or empty list adds no waiting.
        if (dungeonResultReceived.DropMonsterIDs != null && dungeonResultReceived.DropMonsterIDs.Count > 0)
        {
            monsterDropView.Show(FinishedShowDropList);
        }
        else
        {
            FinishedShowDropList();
        }
	}

	protected override void ShowUpdate(float deltaTime)
	{
	}

    // 入手したモンスターリストの演出が終わったら
    void FinishedShowDropList()
    {
		// The same check is made for scout monsters, and with none ShowFinish runs at once.
		// Example: 2 drops and 0 scouts shows the drop view, waits for its finish callback, then
		// ends.
		if (dungeonResultReceived.ScoutMonsterIDs != null && dungeonResultReceived.ScoutMonsterIDs.Count > 0) {
            exchangeAddedListView.Show(FinishedShowExchangeList);
        }
        else
        {
            FinishedShowExchangeList();
        }
    }
    // 交換追加リストも終わったら終了する
    void FinishedShowExchangeList()
    {
        ShowFinish();
    }



	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide(finishedEvent, hashTag);
	}

	protected override void HideUpdate(float deltaTime)
	{
		// Hiding ends as soon as HideUpdate runs.
		HideFinish();
	}
}


/// <summary>
/// リザルトダンジョン名表示View.
/// </summary>
public class ResultDungeonNameViewController : UIViewController
{
	/// <summary>
	/// エリアのテキスト.
	/// </summary>
	[SerializeField] tk2dTextMesh areaName;

	/// <summary>
	/// ダンジョンのテキスト.
	/// </summary>
	[SerializeField] tk2dTextMesh dungeonName;

	/// <summary>
	/// プレイヤーの情報とダンジョンの情報から必要なテキストを取得して初期化する.
	/// </summary>
	public void Initialize()
	{
		// どういう仕組みか一つ前を参照する
		var playerModel = AbstractManager<PlayerManager>.GetInstance().PlayerModel;
		// The dungeon is looked up from the player's selected type and id, and then its area from
		// the dungeon's AreaMastersID with the same type.
		var dungeonModel = AbstractManager<PlayerManager>.GetInstance().GetDungeon(
				(eDungeonTypeMaster)playerModel.SelectedDungeonType,
				playerModel.SelectedDungeonId );

        var areaModel = AbstractManager<PlayerManager>.GetInstance().GetArea(dungeonModel.AreaMastersID, (eDungeonTypeMaster)playerModel.SelectedDungeonType);

		// ローカライズはサーバーからもらったテキストを信用する
		areaName.text = areaModel.Name;
		// Both names come straight from the models, with no local text lookup.
		dungeonName.text = dungeonModel.Name;
	}

	/// <summary>
	/// Show 専用の処理.
	/// </summary>
	/// <param name="finishedEvent">終了イベント.</param>
	public override void Show( FinishedShowDelegate finishedEvent, int hashTag = 0 )
	{
		base.Show( finishedEvent, hashTag );
		
	}

	//! 表示中の処理.
	protected override void ShowUpdate( float deltaTime )
	{
	}

	/// <summary>
	/// Hide 専用の処理.
	/// </summary>
	/// <param name="finishedEvent">終了イベント.</param>
	public override void Hide( FinishedHideDelegate finishedEvent, int hashTag = 0 )
	{
		base.Hide( finishedEvent, hashTag );
	}

	//! 非表示中の処理.
	protected override void HideUpdate( float deltaTime )
	{
		// Hiding ends as soon as HideUpdate runs.
		HideFinish();
	}
}


/// <summary>
/// 経験値表示.
/// </summary>
public class ResultExpController : MonoBehaviour
{
	/// <summary>
	/// 経験値カウンタ.
	/// </summary>
	[SerializeField] DamageCounter expCounter;

	/// <summary>
	/// 経験値を設定する.
	/// </summary>
	/// <param name="from">From.</param>
	/// <param name="to">To.</param>
	public void SetExp( int from, int to )
	{
		// 数を数えるだけ
		expCounter.CounterStart( from, to );
	}
}

/// <summary>
/// 初狩竜ビューコントローラ
/// </summary>
public class ResultFirstClearViewController : UIViewController
{
	/// <summary>
	/// Both children are filled in Initialize and stay inactive until Show plays them in turn.
	/// </summary>
	[SerializeField] ResultTargetCrushingController targetCrushingController;
	[SerializeField] ResultRewardController rewardObjectController;

    public System.Action OnFinishedFirstClear;

	/// <summary>
	/// 初狩竜の初期化処理.
	/// </summary>
	public void Initialize(DungeonResultReceived received)
	{
		// DBのクリアしたダンジョンを参照する
		var playerModel = AbstractManager<PlayerManager>.GetInstance().PlayerModel;
		// Uses the same dungeon and area lookup as ResultDungeonNameViewController.
		var dungeonModel = AbstractManager<PlayerManager>.GetInstance().GetDungeon(
				(eDungeonTypeMaster)playerModel.SelectedDungeonType,
				playerModel.SelectedDungeonId );
		var areaModel = AbstractManager<PlayerManager>.GetInstance().GetArea( dungeonModel.AreaMastersID ,(eDungeonTypeMaster)playerModel.SelectedDungeonType);

		// 各アレ
        int jewel = received.PlayerHasStone - AbstractManager<PlayerManager>.GetInstance().PlayerModel.Jewel;
        // jewel is the gain: the response's PlayerHasStone minus the Jewel still held by the local
        // model, e.g. 130 - 100 = 30. This only holds while the local jewel count has not yet been
        // updated.
        targetCrushingController.Initialize(areaModel);
        rewardObjectController.Initialize(areaModel.ClearGold, jewel);
        
		// 非表示化しておく
		targetCrushingController.gameObject.SetActive(false);
		// Both children are deactivated so neither shows before its turn.
		rewardObjectController.gameObject.SetActive(false);
	}

	private void Update()
	{
	}

	/// <summary>
	/// Show
	/// </summary>
	/// <param name="finishedEvent"></param>
	public override void Show( FinishedShowDelegate finishedEvent, int hashTag = 0 )
	{
		// The order is target frame first, then ShowReward from the frame's finish callback, then
		// ShowFinish from the reward's callback.
		base.Show( finishedEvent, hashTag );

		// 枠が出現して報酬がくるっと出現する感じのやつ
		targetCrushingController.Show( ShowReward );
	}

	//! 報酬表示
	void ShowReward()
	{
		rewardObjectController.Show( ()=>
                                    {
                                        ShowFinish();
                                    } );
	}
	
	protected override void ShowUpdate(float deltaTime)
	{
	}


	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide(finishedEvent, hashTag);
		// Hiding finishes at once.
		HideFinish();
	}

	protected override void HideUpdate(float deltaTime)
	{
	}
}



/// <summary>
/// 友情ポイント報酬画面のコントローラークラス.
/// </summary>
public class ResultFriendRequestViewController : UIViewController
{	
	[SerializeField] UISubViewPrefab helperSubView;
	[SerializeField] tk2dTextMesh description;

	[SerializeField] GameObject friendRoot;
	[SerializeField] GameObject helperRoot;

	[SerializeField] tk2dButtonPhysics2D friendButton;
	[SerializeField] tk2dButtonPhysics2D helperRequestButton;
	[SerializeField] tk2dButtonPhysics2D helperCancelButton;

	/// <summary>
	/// Set only when SetHelperData gets a non-null helper. Otherwise helperUserId stays -1, and
	/// that is the id RequestFriend sends.
	/// </summary>
	private FriendMaster helperMaster;
	private int helperUserId = -1;

	/// <summary>
	/// 助けてくれたヘルパーのデータを設定する.
	/// </summary>
	/// <param name="helper">Helper.</param>
	public void SetHelperData(FriendMaster helper, int getPoint, int hasPoint)
	{

		// A null helper leaves the cell, the description and the button handlers unset.
		if (helper == null) {
			return;
		}

		// ヘルパーの情報の設定
		HelperCellController cell = helperSubView.Instance.GetComponent<HelperCellController>();
		// The helper cell inside the sub-view shows the helper's data.
		cell.SetHelperData(helper);
		helperMaster = helper;
		helperUserId = helperMaster.UserId;
		
		// 友情ポイント不要処理、あるなら設置
		if (getPoint == 0) {
			// With no points gained the description is blank. Otherwise the localized format gets
			// getPoint as {0} and hasPoint as {1}, e.g. 10 and 250.
			description.text = string.Empty;
		} else {
			description.text = string.Format(LocalizedTextManager.GetLocalizedText("RESULT_FRIEND_POINT"), getPoint , hasPoint);
		}

		// 種別で分岐する
		if (helper.FriendType == 2) {

			// friendの場合、friendボタンのみ表示
			friendRoot.gameObject.SetActive(true);
			helperRoot.gameObject.SetActive(false);
			// For FriendType 2 the single friend button ends the view. Any other type gets a
			// request button, which posts a friend request, and a cancel button, which ends the
			// view.
			friendButton.ButtonPressedEvent += ExitButton;

		} else {

			// helperの場合、申請かキャンセルを選べる
			friendRoot.gameObject.SetActive(false);
			helperRoot.gameObject.SetActive(true);
			helperRequestButton.ButtonPressedEvent += RequestButton;
			helperCancelButton.ButtonPressedEvent += ExitButton;
		}
	}

	/// <summary>
	/// 申請するぞボタンを押した処理.
	/// </summary>
	/// <param name="button">Button.</param>
	private void RequestButton(tk2dButtonPhysics2D button)
	{
		RequestFriend();
	}

	//! フレンド申請する
	private void RequestFriend()
	{
		// 通信して、終わったら終了する
		RequestFriendPost post = new RequestFriendPost();
		// Each call builds a new post and a new client. The retry handler calls RequestFriend
		// again, so a retry resends to the same target id.
		post.SetRequestTargetUserId(helperUserId);
		ConnectionClient client = new ConnectionClient();
		post.OnReceivedResponseEvent = client.OnReceivedPostResult;
		client.OnRetryEvent = RequestFriend;
		// Success and cancel both end the view through ExitButton.
		client.OnSuccessEvent = RequestSuccess;
		client.OnCancelEvent = RequestCancel;
		client.WWWPost(post, post, true, 1.0f);
	}

	void RequestSuccess(WWWReceivedBaseModel r)
	{
		RequestFriendReceived received = r as RequestFriendReceived;
		ExitButton(null);
	}

	void RequestCancel()
	{
		ExitButton(null);
	}

	/// <summary>
	/// 終了処理.
	/// </summary>
	/// <param name="button">Button.</param>
	void ExitButton(tk2dButtonPhysics2D button)
	{
		// The friend button, the cancel button, a successful request and a cancelled request all
		// end here with ShowFinish.
		ShowFinish();
	}


	/// <summary>
	/// Show
	/// </summary>
	/// <param name="finishedEvent"></param>
	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);
	}

	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide(finishedEvent, hashTag);
		// Hiding finishes at once.
		HideFinish();
	}
}
