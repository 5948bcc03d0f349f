/*
 * Lists players suggested from the player's rank and sends a friend request when one is tapped.
 * Showing the view starts the search, and while it is in flight isConnecting holds ShowUpdate
 * back. On success, pooled FriendCell objects are filled, added to both the scroll view and
 * friendList, and handed to the cell scheduler, whose completion ends the show. Tapping a cell
 * stores it in requestFriend and posts the request; on success that cell leaves both collections
 * and returns to the pool before a dialog confirms it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// フレンド紹介画面のビューコントローラ
/// </summary>
public class FriendIntroduceViewController : UIViewController
{

    // ======================================== Define ====================================


    /// <summary>
    /// フレンド紹介画面表示オブジェクトのプレハブ
    /// </summary>
	[SerializeField]
	private GameObject cellPrefab;
    /// <summary>
    /// 紹介情報を表示するスクロールビュー
    /// </summary>
    [SerializeField]
    private UIScrollViewController scrollView;
	/// <summary>
	/// フレンド情報を表示するカメラ
	/// </summary>
	[SerializeField]
	private Camera renderCamera;

    /// <summary>
    /// フレンド紹介画面表示用のセルスケジューラ
    /// </summary>
	private CellScheduler scheduler;
    /// <summary>
    /// 送信中フラグ
    /// </summary>
    bool isConnecting;

    /// <summary>
    /// フレンド紹介リクエスト送信先のフレンドデータ（暫定）
    /// </summary>
	FriendCellController requestFriend;
	/// <summary>
	/// フレンド紹介情報一覧を表示するセルビューリスト（暫定）
	/// </summary>
	List<UIScrollCellController> friendList = new List<UIScrollCellController>();


    // ======================================== MonoBehaviour ====================================


    // 初期化
	protected override void Awake()
	{
        //スケジューラーを取得
        scheduler = GameObjectExtension.ReliableGetComponent<CellScheduler>(gameObject);
        
		//プールの初期化
        AbstractManager<PoolManager>.GetInstance().AddPool(PoolManager.ePoolTags.FriendCell, cellPrefab, 10);

        //親クラスの処理を実行
        base.Awake();
	}


    /// <summary>
    /// 画面表示開始処理
    /// </summary>
    /// <param name="finishedEvent"></param>
    public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);

        //フレンド情報を取得
        RetryIntroduce();
	}


    /// <summary>
    /// 表示毎フレーム処理
    /// </summary>
    /// <param name="deltaTime"></param>
    protected override void ShowUpdate(float deltaTime)
    {
        // RetryIntroduce sets isConnecting, so nothing below runs until SuccessIntroduce or
        // CancelIntroduce clears it.
        if (isConnecting)
        {
            //通信が終わってから
            return;
        }
        // The show is finished only once UpdateCells reports true.
        if (scheduler.UpdateCells(true))
        {
            ShowFinish();
        }
        base.ShowUpdate(deltaTime);
    }

    public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
    {
        //リストの表示Obj破棄
        scrollView.RemoveAll();
		// friendList holds the same controllers that were added to the scroll view, so every cell
		// from the last search goes back to the FriendCell pool here.
		foreach (var obj in friendList)
		{
			AbstractManager<PoolManager>.GetInstance().ReturnPoolingObject(PoolManager.ePoolTags.FriendCell, obj.gameObject);

		}
		friendList.Clear();
        //親クラスの処理を実行
        base.Hide(finishedEvent, hashTag);
        HideFinish();
	}




    // ======================================== Function ====================================

    /// <summary>
    /// フレンド紹介を申請する
    /// </summary>
	private void RetryIntroduce()
	{
        //フレンド紹介のコネクション生成
        var request = new ConnectionClient();
        // A retry runs this method again, building a fresh connection and post rather than reusing
        // these.
        request.OnRetryEvent = RetryIntroduce;
        request.OnCancelEvent = CancelIntroduce;
        request.OnSuccessEvent = SuccessIntroduce;

        //フレンド紹介のポストパラメータ生成
        FindFriendFromExpPost w_post = new FindFriendFromExpPost();
        // The search is keyed on the player's rank, passed through SetPlayerExp.
        w_post.SetPlayerExp( AbstractManager<PlayerManager>.GetInstance().PlayerModel.Rank );
        //コネクションクラスにコールバックイベントの受け取りを登録する
        w_post.OnReceivedResponseEvent = request.OnReceivedPostResult;

        //通信開始
        request.WWWPost(w_post, w_post, true);

        //送信中フラグ
        isConnecting = true;
    }


    /// <summary>
    /// フレンド紹介リクエスト成功
    /// </summary>
    /// <param name="r"></param>
	private void SuccessIntroduce(WWWReceivedBaseModel r)
    {
        //フレンド情報を縦にならべる処理を登録
        scrollView.OnUpCellHandler = OnUpFriendCell;

        //モデルデータにキャストする
        FindFriendFromExpReceived fFF = r as FindFriendFromExpReceived;
        // An empty result leaves any cells from an earlier search in place and only clears
        // isConnecting.
        if( fFF.FriendList.Count == 0 )
        {
            //フレンド検索結果がない場合
        }
        else
        {
            //既に生成されている場合、削除
            foreach (var item in friendList)
            {
                // Cells from a previous search are returned to the pool and removed from the
                // scroll view before the new list is built, so no cell is listed twice.
                AbstractManager<PoolManager>.GetInstance().ReturnPoolingObject(PoolManager.ePoolTags.FriendCell, item.gameObject);
            }
            scrollView.RemoveAll();

            //フレンド情報一覧初期化
            friendList.Clear();

            int tagIndex = 0;

            //フレンドリストを取得
            foreach (FriendMaster fm in fFF.FriendList)
            {
                GameObject obj = AbstractManager<PoolManager>.GetInstance().GetPoolingObject(PoolManager.ePoolTags.FriendCell);
                FriendCellController fcc = obj.GetComponent<FriendCellController>();
                // Each received entry has FriendType set to 4 before the cell reads it.
                fm.FriendType = 4;
                // Tag indexes follow the order of the returned list, so three results get 0, 1 and
                // 2.
                fcc.SetTagIndex(tagIndex);
                fcc.SetFriendData(fm);
                fcc.SetRenderCamera(renderCamera);
                friendList.Add(fcc);
                scrollView.AddCell(fcc);
                tagIndex++;
            }

            scheduler.Scheduling( friendList, 0 );
        }

        //送信終了
        isConnecting = false;
	}
    /// <summary>
    /// フレンド紹介リクエストキャンセルの場合
    /// </summary>
	private void CancelIntroduce()
    {
        //送信終了
        isConnecting = false;
    }
    /// <summary>
    /// フレンドセルが選択された場合
    /// </summary>
    /// <param name="cell"></param>
    private void OnUpFriendCell(UIScrollCellController cell)
    {
        // A cell that is not a FriendCellController casts to null and is ignored.
        requestFriend = cell as FriendCellController;
        if (requestFriend != null)
        {
            //フレンド申請を実行する
            RetryRequestFriend();
        }
    }
    /// <summary>
    /// フレンド申請を実行する
    /// </summary>
    private void RetryRequestFriend()
    {
        //フレンド申請のコネクション生成
        var request = new ConnectionClient();
        // requestFriend is a field, so a retry posts for the same user that was chosen at tap
        // time.
        request.OnRetryEvent = RetryRequestFriend;
        request.OnSuccessEvent = SuccessRequestFriend;
        request.OnCancelEvent = FailedRequestFriend;

        //フレンド申請のポストパラメータ生成
        RequestFriendPost w_post = new RequestFriendPost();
        //対象の選択情報を返す
        w_post.SetRequestTargetUserId( requestFriend.Friend.UserId );
        //コネクションクラスにコールバックイベントの受け取りを登録する
        w_post.OnReceivedResponseEvent = request.OnReceivedPostResult;

        //通信開始
        request.WWWPost(w_post, w_post, true);
    }
    /// <summary>
    /// フレンド申請が成功した場合
    /// </summary>
    /// <param name="r"></param>
    private void SuccessRequestFriend(WWWReceivedBaseModel r)
    {
        //ここでリストの対象のものを削除する
        scrollView.Remove(requestFriend);
        // The cell leaves the scroll view, friendList and then goes to the pool, so Hide will not
        // return it a second time.
        friendList.Remove(requestFriend);
		AbstractManager<PoolManager>.GetInstance().ReturnPoolingObject(PoolManager.ePoolTags.FriendCell, requestFriend.gameObject);

        requestFriend = null;
        //フレンド申請完了メッセージ
		LocalizedTextManager l = AbstractManager<LocalizedTextManager>.GetInstance();

		var builder = new DialogBuilder();
		builder.SetMessage(l.GetText("FRIEND_REQUEST_SUCCESS"));
		// After a successful request, isConnecting is cleared only when the player presses OK on
		// the confirmation.
		builder.SetPositiveButton(l.GetText("OK_TEXT"), delegate ()
		{
			//送信終了
			isConnecting = false;
		});
		AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
	}
    /// <summary>
    /// フレンド申請が失敗した場合
    /// </summary>
    private void FailedRequestFriend()
    {
        //送信終了
        isConnecting = false;
    }
}
