/*
 * Shows the helper list before a quest. Show starts a request, and on success the scroll view is
 * filled with pooled helper cells plus one fixed no-helper cell, with helpers whose leader monster
 * is limited in the current area switched Off. Pressing a helper opens the confirmation view;
 * confirming there, or pressing the no-helper cell, hides this view and reports the helper (null
 * for none) through SelectHelperCallback. ShowUpdate and HideUpdate wait on the cell scheduler.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// クエスト出発前のヘルパー選択画面.
/// </summary>
public class DungeonHelperSearchController : UIViewController
{
	private const int HelperAndFriendCount = 25;

	[SerializeField] GameObject helperCellPrefab = null;
	[SerializeField] GameObject noHelperCellPrefab = null;
	[SerializeField] UIScrollViewController scrollView = null;
	[SerializeField] Camera renderCamera = null;
	[SerializeField] UISubViewPrefab helperCheckSubView = null;

	public delegate void OnSelectHelperEvent(FriendMaster friend);
	public OnSelectHelperEvent SelectHelperCallback;

	private List<UIScrollCellController> cellList = new List<UIScrollCellController>();
	private CellScheduler scheduler;
	/// <summary>
	/// True while the helper list request is in flight; ShowUpdate does nothing until the success
	/// or cancel handler clears it.
	/// </summary>
	private bool isConnection;

	private AreaLimitChecker limitChecker;

	private DungeonHelperCheckViewController helperCheckView;
	private UIScrollCellController noHelperCell;

	protected override void Awake()
	{
		base.Awake();
		this.scheduler = this.gameObject.ReliableGetComponent<CellScheduler>();
		this.helperCheckView = this.helperCheckSubView.Instance.GetComponent<DungeonHelperCheckViewController>();
		this.helperCheckSubView.Instance.SetActive(false);
		AbstractManager<PoolManager>.GetInstance().AddPool(128, this.helperCellPrefab, HelperAndFriendCount);
		this.helperCheckView.SetCamera(this.renderCamera);
		// The no-helper cell is created once and parented here rather than pooled, so HideUpdate
		// drops it from cellList before returning cells to the pool.
		var instance = Instantiate(this.noHelperCellPrefab) as GameObject;
		this.noHelperCell = instance.GetComponent<UIScrollCellController>();
		instance.SetActive(false);
		instance.AdoptedChild(this.gameObject);
	}

	public override void SetNavigationController(UINavigationController navi)
	{
		base.SetNavigationController(navi);
		this.helperCheckView.SetNavigationController(navi);
	}

	public void SetDungeonData(DungeonModelMaster dungeon)
	{
		AreaModelMaster area = AbstractManager<PlayerManager>.GetInstance().GetArea(dungeon.AreaMastersID, dungeon.DungeonType);
		var limitList = AbstractManager<PlayerManager>.GetInstance().GetDungeonLimitMaster(dungeon.DungeonType);

		if(limitList != null)
		{
			var limitArea = limitList.Where(a => a.AreaMastersId == area.ID).ToList();
			this.limitChecker = new AreaLimitChecker(limitArea);
		}
		else
		{
			this.limitChecker = null;
		}
	}

	private void OnPressedCell(UIScrollCellController cell)
	{
		if(cell is HelperCellController){
			this.helperCheckView.SelectedHandler = OnFinishedCheckEvent;
			HelperCellController helperCell = cell as HelperCellController;
			this.helperCheckView.SetHelperData(helperCell.Helper);
			this.helperCheckView.Show(null);
		}
		else
		{
			// Any other cell is the no-helper cell, which skips confirmation and selects with a
			// null helper.
			this.OnFinishedCheckEvent(true, null);
		}
	}

	private void OnFinishedCheckEvent(bool result, FriendMaster helper)
	{
		// On false the check view has already hidden itself, so the list stays open for another
		// choice.
		if(result){
			this.Hide(
				() => this.SelectHelperCallback(helper)
			);
		}
	}

	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);
		this.GetHelperListRetry();
	}

	protected override void ShowUpdate(float deltaTime)
	{
		if(this.isConnection) return;

		if(this.scheduler.UpdateCells(true)){
			this.ShowFinish();
		}
	}

	private void GetHelperListSuccess(WWWReceivedBaseModel r)
	{
		var argument = r as GetHelperListReceived;

		foreach(var helper in argument.Helpers)
		{
			var helperCell = AbstractManager<PoolManager>.GetInstance().GetPoolingObject(PoolManager.ePoolTags.HelperCell);
			var control = helperCell.GetComponent<HelperCellController>();
			control.SetHelperData(helper);
			this.cellList.Add(control);
			this.scrollView.AddCell(control);
			control.SetRenderCamera(this.renderCamera);

			// If the area limit covers the helper's leader monster ID the cell is switched Off;
			// otherwise, or with no checker, it is On.
			if(this.limitChecker != null && this.limitChecker.IsLimit(helper.Leader.MonsterID))
			{
				control.Off();
			}
			else
			{
				control.On();
			}
		}

		// Appended after every helper, so the no-helper cell is the last entry.
		this.cellList.Add(this.noHelperCell);
		this.scrollView.AddCell(this.noHelperCell);
		this.scrollView.OnUpCellHandler = this.OnPressedCell;
		this.scheduler.Scheduling(this.cellList, 0);
		this.isConnection = false;
	}

	private void GetHelperListCancel()
	{
		this.isConnection = false;
		this.navigationController.Pop();
	}

	private void GetHelperListRetry()
	{
		this.isConnection = true;

		GetHelperListPost post = new GetHelperListPost();
		ConnectionClient client = new ConnectionClient();

		post.OnReceivedResponseHandler = client.OnReceivedPostResult;
		// Each retry builds a fresh post and client and re-registers this method, so a retry
		// repeats the whole request.
		client.OnRetryEvent = this.GetHelperListRetry;
		client.OnSuccessEvent = this.GetHelperListSuccess;
		client.OnCancelEvent = this.GetHelperListCancel;

		client.WWWPost(post, post, true, 1f);
	}

	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		// With the confirmation view open, it hides first and this view's hide starts only in its
		// finished event, so the two play one after another.
		if(this.helperCheckView.gameObject.activeInHierarchy)
		{
			this.helperCheckView.Hide(() => base.Hide(finishedEvent, hashTag));
		}
		else
		{
			base.Hide(finishedEvent, hashTag);
		}
	}

	protected override void HideUpdate(float deltaTime)
	{
		if(this.scheduler.UpdateCells(true))
		{
			this.scrollView.RemoveAll();
			// This cell did not come from the pool, so it is removed before the rest go back under
			// key 128.
			this.cellList.Remove(this.noHelperCell);

			foreach(var cell in this.cellList)
			{
				var instance = AbstractManager<PoolManager>.GetInstance();
				instance.ReturnPoolingObject(128, cell.gameObject);
			}

			this.cellList.Clear();

			this.HideFinish();
		}

		base.HideUpdate(deltaTime);
	}
}
