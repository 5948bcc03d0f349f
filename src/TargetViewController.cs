/*
 * Lists the normal areas as cells, then swaps them for the pressed area's dungeons. A pressed
 * dungeon goes to the helper search sub view, and a chosen helper goes to the sortie sub view. A
 * sortie posts a dungeon data request and stores the run in the player model, a saved temporary
 * and the dungeon factory. It then checks the area's asset version, loads the layout and enemy
 * graphics, and changes to the game scene. The selected dungeon and helper, the temporary and
 * isLoading are shared across these steps, so a dungeon must be pressed before a helper is chosen
 * or a sortie is made.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ターゲット(クエスト)タブ. The home's dungeon button and the end of the result open it (tab 1).
/// It lists the normal areas, then the pressed area's dungeons; a dungeon goes on to the helper
/// search, the helper to the sortie screen, and the sortie fetches the dungeon data and the area's
/// assets and enters the game scene, as the title does when it resumes a dungeon.
/// </summary>
public class TargetViewController : UITabViewController
{
	//エリアのセルProfab
	[SerializeField] GameObject areaCellPrefab;
	//ダンジョンのセルProfab
	[SerializeField] GameObject dungeonCellPrefab;
	/// <summary>
	/// Both sub views are reached through their Instance; Awake takes their controllers and wires
	/// their callbacks to this tab.
	/// </summary>
	[SerializeField] UISubViewPrefab helperSearchSubView;
	[SerializeField] UISubViewPrefab sortieSubView;

	private DungeonHelperSearchController helperSearch;
	private SortieToDungeonViewController sortie;
	private List<GameObject> cells = new List<GameObject>();
	private DungeonModelMaster selectedDungeon;
	private FriendMaster selectedHelper;
	private GameTemporaryMaster temporary;
	/// <summary>
	/// Set from the sortie until a cancel, the failure dialog's button or the next Show; the sortie
	/// view reads it through the lambda set in Awake.
	/// </summary>
	private bool isLoading;

	protected override void Awake()
	{
		base.Awake();
		this.helperSearch = this.helperSearchSubView.Instance.GetComponent<DungeonHelperSearchController>();
		this.sortie = this.sortieSubView.Instance.GetComponent<SortieToDungeonViewController>();
		// Both sub views start hidden and appear only when SetRoot makes one of them the
		// navigation root.
		this.helperSearchSubView.Instance.SetActive(false);
		this.sortieSubView.Instance.SetActive(false);
		this.helperSearch.SetNavigationController(this.navigationController);
		this.sortie.SetNavigationController(this.navigationController);
		this.helperSearch.SelectHelperCallback = this.OnSelectHelper;
		this.sortie.OnSortieEvent = this.OnSortie;
		// The lambda reads the field on each call, so the sortie view always sees the current
		// value, not the value at Awake.
		this.sortie.IsLoading = () => this.isLoading;
	}

	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);
		// A new visit clears any loading flag left from before, so a sortie can be pressed again.
		this.isLoading = false;
		this.ClearCells();
		foreach (AreaModelMaster area in AbstractManager<PlayerManager>.GetInstance().GetAreas(eDungeonTypeMaster.Normal).Values)
		{
			// The names come out like "area3" for an area whose ID is 3.
			TargetCellController cell = this.AddCell(this.areaCellPrefab, "area" + area.ID).GetComponent<TargetCellController>();
			cell.SetArea(area);
			cell.OnPressedHandler = this.OnPressedArea;
		}
	}

	private GameObject AddCell(GameObject prefab, string name)
	{
		GameObject cell = Instantiate(prefab) as GameObject;
		cell.name = name;
		cell.AdoptedChild(this.gameObject);
		this.cells.Add(cell);
		return cell;
	}

	private void ClearCells()
	{
		foreach (GameObject cell in this.cells)
		{
			Destroy(cell);
		}
		// Destroy only marks the objects, so the list is emptied here to keep ClearCells from
		// destroying them a second time.
		this.cells.Clear();
	}

	private void OnPressedArea(UIScrollCellController cell)
	{
		AreaModelMaster area = (cell as TargetCellController).Area;
		this.ClearCells();
		foreach (DungeonModelMaster dungeon in AbstractManager<PlayerManager>.GetInstance().GetDungeons(eDungeonTypeMaster.Normal, area.ID))
		{
			// Each lambda gets its own copy, because compilers before C# 5 share one foreach
			// variable across loop passes, and every cell would then open the last dungeon.
			DungeonModelMaster target = dungeon;
			GameObject go = this.AddCell(this.dungeonCellPrefab, "dungeon" + dungeon.MasterID);
			go.GetComponentInChildren<tk2dTextMesh>().text = dungeon.Name;
			go.GetComponent<UIScrollCellController>().OnPressedHandler = c => this.OnPressedDungeon(target);
		}
	}

	private void OnPressedDungeon(DungeonModelMaster dungeon)
	{
		// OnSelectHelper, OnSortie and OnSuccessDungeonData all read this field.
		this.selectedDungeon = dungeon;
		this.ClearCells();
		this.helperSearch.SetDungeonData(dungeon);
		this.navigationController.SetRoot(this.helperSearch);
	}

	private void OnSelectHelper(FriendMaster helper)
	{
		this.selectedHelper = helper;
		// The dungeon's type and master ID come from the dungeon pressed earlier, and the UID
		// comes from the stored user data.
		this.sortie.SetDungeonData(this.selectedDungeon.DungeonType, this.selectedDungeon.MasterID, AbstractManager<PlayerManager>.GetInstance().UserData.UID);
		this.sortie.SetHelperData(helper);
		// The helper search has hidden itself before it calls back.
		this.navigationController.SetRoot(this.sortie);
	}

	/// <summary>
	/// ダンジョンデータを取得する. A retry repeats the whole request.
	/// </summary>
	private void OnSortie()
	{
		// A retry calls this method again, which builds a fresh post and client from the same
		// selected dungeon and helper.
		this.isLoading = true;
		PlayerModelMaster playerModel = AbstractManager<PlayerManager>.GetInstance().PlayerModel;
		GetDungeonDataPost post = new GetDungeonDataPost();
		post.SetGetDungeonType(this.selectedDungeon.DungeonType);
		post.SetDungeonId(this.selectedDungeon.MasterID);
		// The request carries the player's active team index.
		post.SetTeamId(playerModel.ActiveTeamIndex);
		post.SetHelperData(this.selectedHelper);
		ConnectionClient client = new ConnectionClient();
		client.OnSuccessEvent = this.OnSuccessDungeonData;
		client.OnRetryEvent = this.OnSortie;
		client.OnCancelEvent = () => this.isLoading = false;
		post.OnReceivedResponseEvent = client.OnReceivedPostResult;
		client.WWWPost(post, post);
	}

	private void OnSuccessDungeonData(WWWReceivedBaseModel received)
	{
		GetDungeonDataReceived dungeon = received as GetDungeonDataReceived;
		PlayerModelMaster playerModel = AbstractManager<PlayerManager>.GetInstance().PlayerModel;
		// The player model is saved with the new dungeon key and helper before the temporary is
		// written.
		playerModel.ServerTime = received.Header.servertime;
		playerModel.SelectedDungeonType = (int)this.selectedDungeon.DungeonType;
		playerModel.SelectedDungeonId = dungeon.DungeonID;
		playerModel.DungeonKey = dungeon.DungeonKey;
		playerModel.HelperMaster = this.selectedHelper;
		AbstractManager<PlayerManager>.GetInstance().Save();

		// The run is saved with its dungeon data, so the title can offer to resume it.
		this.temporary = new GameTemporaryMaster();
		// CheckAssetVersion and LoadAssetsTask later read the area ID and dungeon type back from
		// this temporary.
		this.temporary.SetMasterJson(this.selectedDungeon.AreaMastersID, dungeon.DungeonID, (int)this.selectedDungeon.DungeonType, received.MasterJson);
		this.temporary.Save();
		AbstractManager<TemporaryManager>.GetInstance().SetGameTemporary(this.temporary);
		// The factory keeps the received dungeon so LoadAssetsTask can pick it up after the asset
		// check.
		AbstractFactory<DungeonFactory>.GetInstance().ActiveDungeon = dungeon;
		this.CheckAssetVersion();
	}

	private void CheckAssetVersion()
	{
		ConnectionClient client = new ConnectionClient();
		client.DontCheckMasterVersion = true;
		client.OnRetryEvent = this.CheckAssetVersion;
		client.OnSuccessEvent = this.CheckAssetVersionSuccess;
		client.OnCancelEvent = () => this.isLoading = false;
		AreaAssetDownloadPost post = new AreaAssetDownloadPost();
		post.OnReceivedResponseEvent = client.OnReceivedPostResult;
		post.SetAreaId(this.temporary.AreaId);
		post.SetDungeonType(this.temporary.DungeonType);
		AssetVersionModel.AreaAssetModel model = AbstractManager<PlayerManager>.GetInstance().AssetVersion.GetAreaAssetVersion(this.temporary.AreaId, this.temporary.DungeonType);
		// With no local record for the area, the version sent is 0.
		post.SetVersion(model != null ? model.Version : 0);
		client.WWWPost(post, post);
	}

	private void CheckAssetVersionSuccess(WWWReceivedBaseModel received)
	{
		AreaAssetDownloadReceived download = received as AreaAssetDownloadReceived;
		string areaUrl = download.Url;
		int areaVersion = download.Version;
		// An empty URL means nothing new to download, so the stored URL and version are used. With
		// no stored record either, the reply's empty URL and version go to the load unchanged.
		if (string.IsNullOrEmpty(areaUrl))
		{
			AssetVersionModel.AreaAssetModel model = AbstractManager<PlayerManager>.GetInstance().AssetVersion.GetAreaAssetVersion(this.temporary.AreaId, this.temporary.DungeonType);
			if (model != null)
			{
				areaUrl = model.URL;
				areaVersion = model.Version;
			}
		}
		else
		{
			// A new URL and version are recorded and saved, so the next sortie into this area
			// sends that version.
			AbstractManager<PlayerManager>.GetInstance().AssetVersion.SetAreaAssetVersion(this.temporary.AreaId, this.temporary.DungeonType, areaVersion, areaUrl);
			AbstractManager<PlayerManager>.GetInstance().SaveAssetVersion();
		}
		StartCoroutine(this.LoadAssetsTask(areaUrl, areaVersion));
	}

	private IEnumerator LoadAssetsTask(string areaUrl, int areaVersion)
	{
		DungeonFactory factory = AbstractFactory<DungeonFactory>.GetInstance();
		// The dungeon is held in a local so it can be put back after the layout load.
		GetDungeonDataReceived dungeon = factory.ActiveDungeon;
		yield return StartCoroutine(factory.LoadAreaLayoutData(areaUrl, areaVersion, this.temporary.AreaId, (eDungeonTypeMaster)this.temporary.DungeonType));
		if (factory.IsLoadAreaLayoutSuccess)
		{
			// Loading the layout released the dungeon; it is set again before the enemies load.
			factory.ActiveDungeon = dungeon;
			yield return StartCoroutine(factory.LoadEnemyGraphicTask(dungeon));
			// ChangeScene collects the gift from the current scene controller before it loads the
			// game scene.
			AbstractManager<SceneManager>.GetInstance().ChangeScene(SceneManager.eSceneType.Game);
		}
		else
		{
			// On failure the tab stays on the sortie screen, and the dialog's button clears
			// isLoading so the sortie can be tried again.
			DialogBuilder builder = new DialogBuilder();
			builder.SetMessage(LocalizedTextManager.GetLocalizedText("AREA_ASSET_DOWNLOAD_FAILED"));
			builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), delegate() {
				this.isLoading = false;
			});
			AbstractManager<DialogManager>.GetInstance().ShowDialog(builder);
		}
	}
}
