/*
 * Shows a friend's guerrilla quests. When the view is shown, it keeps the events whose open window
 * contains the current game time and fills a fixed pool of target cells with their areas. Pressing
 * a cell loads that area's quests for the friend into the quest list, hides every other cell and
 * starts the chosen cell's simulation. The back button undoes that selection using the stored
 * activeCellCount and activeTargetCell, or steps back a tab when no quest list is up.
 * SetFriendMaster must come before any cell press, since the list needs the friend's user ID.
 */
using Eclair;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FriendDungeonViewController : UIViewController
{
	// ======================================== Define ====================================
	//フレンド情報の表示
	[SerializeField]
	private UISubViewPrefab friendCellSubView;
	//配信イベントの表示
	[SerializeField]
	private UISubViewPrefabList dungeonCellSubViewList;
	//配信クエストの表示
	[SerializeField]
	private UISubViewPrefab dungeonListSubView;
    //戻るボタン
    [SerializeField]
    private tk2dButtonPhysics2D backButton;

	//ターゲット先のセル用オブジェクト
	[SerializeField]
	private GameObject targetCellTarget;

	//フレンドのセルカスタムビュー
	private FriendCellController friendCellController;
	//GRクエストのセルカスタムビューリスト
	private List<TargetCellController> targetCellControllerList;
	//配信クエストのリストビューコントローラ
	private DungeonListController dungeonListController;
	//現在選択しているターゲットセル
	private TargetCellController activeTargetCell;
	//表示中のターゲットセル数
	private int activeCellCount;


	// ======================================== MonoBehaviour ====================================

	protected override void Awake()
	{
		//フレンド情報の取得
		friendCellController = friendCellSubView.Instance.GetComponent<FriendCellController>();
		//配信クエストのリスト生成
		targetCellControllerList = new List<TargetCellController>();
		// Cells keep the prefab list's order, and index i here is the slot that
		// SetGuerrillaDungeons and the back button both refer to.
		foreach(var o in dungeonCellSubViewList.InstanceList)
		{
			targetCellControllerList.Add(o.GetComponent<TargetCellController>());
		}
		//配信クエストのリスト生成
		dungeonListController = dungeonListSubView.Instance.GetComponent<DungeonListController>();
		//戻るボタン
		backButton.ButtonPressedEvent += OnPressedBackButton;

        base.Awake();

    }
	// ======================================== 他クラスから受け取る ====================================

	/// <summary>
	/// フレンド情報
	/// </summary>
	/// <param name="master"></param>
	public void SetFriendMaster(FriendMaster master)
	{
		friendCellController.SetFriendData(master);
	}



    // ======================================== Function ====================================

	/// <summary>
	/// グリラクエスト表示の設定（ターゲット構造）
	/// </summary>
    private void SetGuerrillaDungeons()
    {
		var playerManager = AbstractManager<PlayerManager>.GetInstance();
		var areaMasters = playerManager.GetAreas(eDungeonTypeMaster.Guerrilla);

		//現在の期間中のグリラクエストを抽出
		var nowTime = UnixTime.UnixTimeToDateTime(AbstractManager<PlayerManager>.GetInstance().PlayerModel.GameTimeFromUnixTime);
		// Both ends are inclusive, so an event closing exactly at the current game time is still
		// listed.
		var events = playerManager.OtherMasters.GuerrillaEventMasters.Values.Where(a => a.OpenDate <= nowTime && nowTime <= a.CloseDate).ToArray();
		//EventIDからAreaIDに変換
		var areaIds = new List<int>();
		foreach(var e in events)
		{
			areaIds.Add((int)e.AreaID);
		}
		//表示設定
		activeCellCount = Math.Min(areaIds.Count, targetCellControllerList.Count);
		// Only the first activeCellCount slots stay active: with 5 events and 3 cells all three
		// show, while with 2 events and 3 cells the third cell is turned off.
		for(int i = 0; i < targetCellControllerList.Count; i++)
		{
			targetCellControllerList[i].gameObject.SetActive(i < activeCellCount);
		}
		for(int i = 0; i < areaIds.Count; i++)
		{
			if(targetCellControllerList.Count <= i)
			{
				//表示用オブジェクトが足りてない
				break;
			}
			// Events fill cells from the end of the array backwards: with 5 events and 3 cells,
			// cell 0 gets event 4, cell 1 event 3 and cell 2 event 2, so events 0 and 1 are not
			// shown.
			var areaIndex = areaIds.Count - i - 1;
			// areaMasters is looked up by the event's area ID, not by position.
			targetCellControllerList[i].SetArea(areaMasters[areaIds[areaIndex]]);
			targetCellControllerList[i].OnPressedHandler = OnPressedTargetCellEvnet;
		}
    }

	/// <summary>
	/// ターゲットセル表示切り替え処理
	/// </summary>
	/// <param name="cell"></param>
	private void OnPressedTargetCellEvnet(UIScrollCellController cell)
	{
		// Stored so the back button can send this same cell back and knows which selection to
		// undo.
		activeTargetCell = cell as TargetCellController;

		//クエスト一覧に選択した配信クエストの情報をセット
		dungeonListController.SetDungeonData(activeTargetCell.Area, friendCellController.Friend.UserId);

        foreach (var target in targetCellControllerList)
        {
            // Comparison is by reference, so only the pressed cell stays visible; slots that were
            // already off are simply set off again.
            if (target == activeTargetCell)
            {
                //選択したセルのみの切り替え
                activeTargetCell.SetTrailedTargetObject(targetCellTarget);
                activeTargetCell.StartSimulate();
            }
            else
            {
                target.gameObject.SetActive(false);
            }
        }

        //クエスト一覧を出す
        dungeonListController.Show(null);
	}

    /// <summary>
    /// 戻るボタンを押したときの動作
    /// </summary>
    private void OnPressedBackButton(tk2dButtonPhysics2D button)
    {
		// The quest list being active is what marks a selected state; Show deactivates it, so a
		// freshly shown view takes the tab-back branch.
		if(dungeonListController.gameObject.activeInHierarchy)
		{
			// クエスト一覧が表示状態（クエストを選択した）
			foreach(var target in targetCellControllerList)
			{
                //表示されていないセルがあれば再表示する
                if( !target.gameObject.activeInHierarchy && targetCellControllerList.IndexOf(target) < activeCellCount )
                {
				    target.gameObject.SetActive(true);
                }
			}
			activeTargetCell.InverseTarget();
			activeTargetCell.StartSimulate();
			//クエスト一覧を消す
            dungeonListController.Hide(null);
        }
        else
		{
            //１つ前のタブに戻る
            AbstractManager<TitleManager>.GetInstance().MainTabController.OnTabBack(0);
        }
    }



    // ======================================== Override Function ====================================

    public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
    {
		// Cells are refreshed first so the activeSelf check below reflects this showing's events.
		SetGuerrillaDungeons();
		//セル表示アニメーション
		foreach (var target in targetCellControllerList)
		{
			if(!target.gameObject.activeSelf)
			{
				continue;
			}
			//表示アニメーション
			target.Show(null);
		}
        ShowFinish();
        base.Show(finishedEvent, hashTag);
		//クエスト一覧を消す
		if(dungeonListController.gameObject.activeSelf)
		{
			dungeonListController.gameObject.SetActive(false);
		}
    }


    public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
    {
        base.Hide(finishedEvent, hashTag);
		HideFinish();
	}
}
