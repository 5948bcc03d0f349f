/*
 * Runs the title screen, which turns a tap into login and then into the next scene. A validity
 * check starts in Start, and its result is cached for the tap handler. A tap shows first-play,
 * replays an unfinished purchase, or logs in. After login the master data downloads; a saved
 * dungeon run may then be resumed through area asset download and a Game scene change, or
 * OnFinishedLogin runs. The isLoading, isLogin and downloader fields block new taps while any of
 * these steps is in flight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class TitleController : UIConnectionViewController {

	#region Field
	[SerializeField]
	tk2dButtonPhysics2D button;
	[SerializeField]
	tk2dButtonPhysics2D transferButton;
	[SerializeField]
	UISubViewPrefab emitPrefab;

	[SerializeField]
	tk2dBaseSprite bgSprite;
	[SerializeField]
	tk2dTextMesh userId;
	[SerializeField]
	tk2dSprite logoSprite;

	[SerializeField]
	GameObject debugParent;
	#endregion
	#region Delegate
	public Action OnFinishedLogin;
	public Action ShowFirstPlayView;
	#endregion
	#region ISceneGift
	ISceneGift receivedGift;
	#endregion
	EmitViewController emitViewController;
	/// <summary>
	/// Set while a resumed dungeon's assets are loading; cleared by LoadCancel or by the
	/// download-failed dialog.
	/// </summary>
	bool isLoading = false;

	/// <summary>
	/// Saved dungeon run loaded by CheckIsRecoveryGame and loaded again on resume; its AreaId,
	/// DungeonType and MasterJson drive the asset requests.
	/// </summary>
	GameTemporaryMaster temporary = null;

	/// <summary>
	/// Set when the player declines to resend a pending purchase, so later taps skip CheckPurchase
	/// and go straight to login.
	/// </summary>
	bool isDontCheckPurchase = false;

	/// <summary>
	/// Set when a login request is sent; only Cancel clears it, and while it is set, taps are
	/// ignored.
	/// </summary>
	bool isLogin = false;
	/// <summary>
	/// Gift exposed through SendGift; set only when the saved run was already cleared.
	/// </summary>
	ISceneGift sendGift;
	/// <summary>
	/// Cached result of the validity check, so a tap can log in without checking again.
	/// </summary>
	bool isValidCheck = false;
	#region Monobehaviour

	/// <summary>
	/// Non-null while master data downloads, which also blocks taps; Success destroys and nulls it.
	/// </summary>
	MasterDownloader downloader;

	protected override void Awake() {

		emitViewController = emitPrefab.Instance.GetComponent<EmitViewController> ();

		// The debug controls start hidden.
		debugParent.SetActive (false);
		base.Awake ();
	}

	protected override void Start() {
		base.Start ();

		AbstractManager<ValidFuncManager>.GetInstance().CheckValid(OnFinishedCheckValid, false);
	}

	void OnEnable() {
		// Paired with the removals in OnDisable, so each enable cycle subscribes the handlers
		// exactly once.
		button.ButtonPressedEvent += OnTouchedButton;
		transferButton.ButtonPressedEvent += OnPressedEmitButton;
	}
	protected override void OnDisable() {
		button.ButtonPressedEvent -= OnTouchedButton;
		transferButton.ButtonPressedEvent -= OnPressedEmitButton;
		base.OnDisable ();
	}

	void OnDestroy() {
		// Drops the callers' handlers so the destroyed controller no longer references them.
		OnFinishedLogin = null;
		ShowFirstPlayView = null;
	}
	#endregion
	#region Interface

	/// <summary>
	/// Receives the startup validity check. On a first launch with invites enabled, for a player
	/// not yet invited, it also opens the invite page in the system browser.
	/// </summary>
	void OnFinishedCheckValid(bool check) {
		isValidCheck = check;

		if (IsFirstLaungh() && AbstractManager<ValidFuncManager>.GetInstance().InviteEnabled && !AbstractManager<PlayerManager>.GetInstance().PlayerModel.IsInvited) {
			string url = string.Format("{0}/?redirect=1", "http://friend-invite.example/invite.php");
			Application.OpenURL(url);
		}
	}

	/// <summary>
	/// Decides first launch from local files and the stored UID, where -1 means no account. If
	/// there is no player model file, it is not a first launch only when ud.bin exists and the UID
	/// is set. If the model file exists, a UID of -1 still counts as first launch. For example, no
	/// model file, ud.bin present and UID 42 gives false.
	/// </summary>
	bool IsFirstLaungh() {
		if (! FileManager.Exists (PlayerModelMaster.FileName())) {
			if (FileManager.Exists ("ud.bin") && AbstractManager<PlayerManager>.GetInstance().UserData.UID != -1) {
				return false;
			}
			return true;
		} 			if (AbstractManager<PlayerManager>.GetInstance().UserData.UID == -1) {
				return true;
			}
		return false;
	}

	void OnTouchedButton(tk2dButtonPhysics2D button) {

		// Ignores taps while loading, logging in or downloading masters, or before PlayerManager
		// has initialized, so no request is sent twice.
		if (isLoading || isLogin || downloader != null ||
			!AbstractManager<PlayerManager>.GetInstance().IsInitialize) {
			return;
		}

		// Priority order: the first-play view, then a leftover purchase receipt, then login.
		if (IsFirstLaungh ()) {
				ShowFirstPlayView ();

		} else if (FileManager.Exists ("purchased.xml") && !isDontCheckPurchase) {

			CheckPurchase ();
		} else {
			// Reuses the cached validity result. Otherwise it checks again and logs in only if the
			// new result is valid.
			if(isValidCheck) {
					Retry ();
			} else {
				AbstractManager<ValidFuncManager>.GetInstance().CheckValid(
					delegate(bool valid){
						isValidCheck = valid;
						if(valid) {
							Retry ();
						}
					}, true);
			}
		}
	}

	/// <summary>
	/// Runs after masters download and decides whether a saved dungeon run needs the player's
	/// attention. It returns true when a dialog was shown: either for a cleared run or for a live
	/// run whose data has a dungeon key. Otherwise it deletes the saved run and returns false, so
	/// the caller goes on to OnFinishedLogin.
	/// </summary>
	bool CheckIsRecoveryGame() {

		bool isRecovery = false;

		var playerManager = AbstractManager<PlayerManager>.GetInstance();


		if(playerManager.PlayerModel.IsPlayedDungeon()) {

			temporary = GameTemporaryMaster.Load();

			if(temporary != null) {

				if(temporary.IsGameClear) {
					// A cleared run is handed on as a DungeonClear gift through SendGift.
					GameGift gift = new GameGift();
					gift.EscapeReason = GameGift.eEscapeReason.DungeonClear;
					sendGift = gift;
					CheckClearRetry ();
					return true;
				} else if(! temporary.IsGameOver) {

					// A run that is neither cleared nor over is registered with TemporaryManager,
					// and its stored JSON is parsed to restore the dungeon id and key.
					AbstractManager<TemporaryManager>.GetInstance().SetGameTemporary(temporary);

					GetDungeonDataReceived dungeon = new GetDungeonDataReceived();
					dungeon.ConvertToModel(temporary.MasterJson, false);

					if(!string.IsNullOrEmpty(dungeon.DungeonKey) ) {
						playerManager.PlayerModel.SelectedDungeonId = dungeon.DungeonID;
						playerManager.PlayerModel.DungeonKey = dungeon.DungeonKey;

						CheckGameRetry ();

						return true;
					}
				}
			}
			// Reached when the saved run is missing, is over, or has no dungeon key; the stale
			// data is deleted.
			GameTemporaryMaster.Delete();
		}

		return isRecovery;
	}

	/// <summary>
	/// Asks about a cleared run. Yes refreshes the monster icons and reloads the Title scene. No
	/// asks for confirmation, and declining that confirmation shows this dialog again, so the
	/// player has to pick one path.
	/// </summary>
	void CheckClearRetry() {
		DialogBuilder builder = new DialogBuilder();
		builder.SetMessage(LocalizedTextManager.GetLocalizedText("DUNGEON_RETRY"));
		builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), delegate(){
			StartCoroutine(LoadIconTask());
		});

		builder.SetNegativeButton(LocalizedTextManager.GetLocalizedText("NEGATIVE_TEXT"), delegate(){
			DialogBuilder dialogBuilder = new DialogBuilder();
			dialogBuilder.SetMessage(LocalizedTextManager.GetLocalizedText("DUNGEON_RETRY_DELETE_CHECK"));
			dialogBuilder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), delegate(){
				// Confirmed discard: the saved run is deleted and login runs again.
				GameTemporaryMaster.Delete();
				Retry ();
			});

			dialogBuilder.SetNegativeButton(LocalizedTextManager.GetLocalizedText("NEGATIVE_TEXT"), delegate(){
				CheckClearRetry();
			});

			AbstractManager<DialogManager>.GetInstance().ShowDialog(dialogBuilder);
		});

		
		AbstractManager<DialogManager>.GetInstance().ShowDialog(builder);
	}

	IEnumerator LoadIconTask() {

		yield return StartCoroutine(AbstractFactory<MonsterIconFactory>.GetInstance().UpdateMonsterIcon());

		AbstractManager<SceneManager>.GetInstance().ChangeScene(SceneManager.eSceneType.Title);
	}



	/// <summary>
	/// Asks about an unfinished run. Yes locks the screen, reloads the saved run, rebuilds the
	/// player model and starts the area asset check. A confirmed No deletes the run, clears
	/// TemporaryManager and the player's dungeon data, saves, and logs in again.
	/// </summary>
	void CheckGameRetry() {
		DialogBuilder builder = new DialogBuilder();
		builder.SetMessage(LocalizedTextManager.GetLocalizedText("DUNGEON_RETRY"));
		builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), delegate(){

			isLoading = true;

			temporary = GameTemporaryMaster.Load();

			AbstractManager<PlayerManager>.GetInstance().PlayerModel.Rebuild();

			CheckAssetVersionCheck();

		});

		builder.SetNegativeButton(LocalizedTextManager.GetLocalizedText("NEGATIVE_TEXT"), delegate(){
			DialogBuilder dialogBuilder = new DialogBuilder();
			dialogBuilder.SetMessage(LocalizedTextManager.GetLocalizedText("DUNGEON_RETRY_DELETE_CHECK"));
			dialogBuilder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), delegate(){
				GameTemporaryMaster.Delete();
				AbstractManager<TemporaryManager>.GetInstance().SetGameTemporary(null);
				AbstractManager<PlayerManager>.GetInstance().PlayerModel.ResetDungeonData();

				AbstractManager<PlayerManager>.GetInstance().Save();

				Retry ();
			});
			
			dialogBuilder.SetNegativeButton(LocalizedTextManager.GetLocalizedText("NEGATIVE_TEXT"), delegate(){
				CheckGameRetry();
			});
			
			AbstractManager<DialogManager>.GetInstance().ShowDialog(dialogBuilder);
		});

		
		AbstractManager<DialogManager>.GetInstance().ShowDialog(builder);

	}


	/// <summary>
	/// Asks the server about the saved run's area assets, sending the locally known version. The
	/// version is 0 when none is stored. A retry repeats the whole request, and a cancel unlocks
	/// taps.
	/// </summary>
	void CheckAssetVersionCheck() {

		ConnectionClient client = new ConnectionClient();
		client.DontCheckMasterVersion = true;
		client.OnRetryEvent = delegate() {
			CheckAssetVersionCheck();
		};

		AreaAssetDownloadPost post = new AreaAssetDownloadPost();
		client.OnSuccessEvent = CheckAssetVersionCheckSuccess;
		client.OnCancelEvent = LoadCancel;

		post.OnReceivedResponseEvent = client.OnReceivedPostResult;

		post.SetAreaId(temporary.AreaId);
		post.SetDungeonType(temporary.DungeonType);

		int areaVersion = 0;

		AssetVersionModel.AreaAssetModel areaAssetModel = AbstractManager<PlayerManager>.GetInstance().AssetVersion.GetAreaAssetVersion(temporary.AreaId, temporary.DungeonType);
		if(areaAssetModel != null) {
			areaVersion = areaAssetModel.Version;
		}
		post.SetVersion(areaVersion);

		client.WWWPost(post, post);
	}

	void CheckAssetVersionCheckSuccess(WWWReceivedBaseModel received) {

		AreaAssetDownloadReceived areaAssetdonwloadreceived = received as AreaAssetDownloadReceived;

		AbstractManager<PlayerManager>.GetInstance().PlayerModel.ServerTime = received.Header.servertime;

		string areaUrl = areaAssetdonwloadreceived.Url;
		int areaVersion = areaAssetdonwloadreceived.Version;
		
		// An empty URL from the server falls back to the stored URL and version, so the local
		// assets are reused without downloading.
		if(string.IsNullOrEmpty(areaUrl)) {
			AssetVersionModel.AreaAssetModel model =  AbstractManager<PlayerManager>.GetInstance().AssetVersion.GetAreaAssetVersion(temporary.AreaId, temporary.DungeonType);
			if(model != null) {
				areaUrl = model.URL;
				areaVersion = model.Version;
			}
			// リソースを使ってダウンロードをスルー
		} else {
			// A new URL and version are stored and saved before loading, so the next resume can
			// reuse them.
			AbstractManager<PlayerManager>.GetInstance().AssetVersion.SetAreaAssetVersion(temporary.AreaId, temporary.DungeonType, areaVersion, areaUrl);
			AbstractManager<PlayerManager>.GetInstance().SaveAssetVersion();
			// ダウンロード
		}

		StartCoroutine(LoadAssetsTask(areaUrl, areaVersion));
	}

	/// <summary>
	/// Loads everything needed to resume the run, in order: monster icons, then the area layout.
	/// Only if the layout loaded does it parse the saved dungeon, set it as the active dungeon,
	/// load enemy graphics and switch to the Game scene. On failure a dialog is shown, and its OK
	/// unlocks taps.
	/// </summary>
	IEnumerator LoadAssetsTask(string areaUrl, int areaVersion) {

		yield return StartCoroutine(AbstractFactory<MonsterIconFactory>.GetInstance().UpdateMonsterIcon());

		yield return StartCoroutine(AbstractFactory<DungeonFactory>.GetInstance().LoadAreaLayoutData(areaUrl, areaVersion, temporary.AreaId, (eDungeonTypeMaster)temporary.DungeonType));

		if(AbstractFactory<DungeonFactory>.GetInstance().IsLoadAreaLayoutSuccess) {

			DialogBuilder builder = new DialogBuilder();

			GetDungeonDataReceived dungeon = new GetDungeonDataReceived();
			dungeon.ConvertToModel(temporary.MasterJson, true);

			AbstractFactory<DungeonFactory>.GetInstance().ActiveDungeon = dungeon;
			
			yield return StartCoroutine(AbstractFactory<DungeonFactory>.GetInstance().LoadEnemyGraphicTask(dungeon));
			
			AbstractManager<SceneManager>.GetInstance().ChangeScene(SceneManager.eSceneType.Game);

		} else {
			DialogBuilder builder = new DialogBuilder();
			builder.SetMessage(LocalizedTextManager.GetLocalizedText("AREA_ASSET_DOWNLOAD_FAILED"));
			builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), delegate() {
				isLoading = false;
			});
			
			AbstractManager<DialogManager>.GetInstance().ShowDialog(builder);
		}
	}

	/// <summary>
	/// Offers to resend a stored purchase receipt to the server. An unreadable receipt is deleted
	/// without asking. A retry runs this method again from the file.
	/// </summary>
	void CheckPurchase() {
		
		PurchaseInfo info;
		SerializeHelper.Load<PurchaseInfo>(out info, "purchased.xml");

		if (info == null) {
			FileManager.Delete("purchased.xml");
			return;
		}

		DialogBuilder builder = new DialogBuilder();

		builder.SetMessage(LocalizedTextManager.GetLocalizedText("PURCHASE_FILE_EXISTS"));
		builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), delegate() {
			AddStonePost post = new AddStonePost();
			ConnectionClient connection = new ConnectionClient();
			post.SetPurchaseInfo(info);
			post.OnReceivedResponseEvent = connection.OnReceivedPostResult;
			connection.OnRetryEvent = CheckPurchase;
			connection.OnCancelEvent = OnCancelAddStone;
			connection.OnSuccessEvent = OnSuccessAddStone;
			connection.DontCheckMasterVersion = true;
			connection.WWWPost(post, post);
		});

		AbstractManager<DialogManager>.GetInstance().ShowDialog(builder);
	}

	/// <summary>
	/// The server confirmed the purchase. The receipt file is removed, and the player's jewel count
	/// is replaced with the returned stone count.
	/// </summary>
	void OnSuccessAddStone(WWWReceivedBaseModel received) {

		AddStoneReceived result = received as AddStoneReceived;
		
		DialogBuilder builder = new DialogBuilder();
		builder.SetPositiveButton(AbstractManager<LocalizedTextManager>.GetInstance().GetText("OK_TEXT"), null);
		builder.SetMessage(AbstractManager<LocalizedTextManager>.GetInstance().GetText("ADD_STONE_SUCCESS"));

		FileManager.Delete("purchased.xml");

		AbstractManager<PlayerManager>.GetInstance().PlayerModel.Jewel = result.StoneNum;
		AbstractManager<PurchaseManager>.GetInstance().OnFinishedPurchaseEvent = null;
		AbstractManager<AdManager>.GetInstance().Ltv(3);
		AbstractManager<DialogManager>.GetInstance().ShowDialog(builder);
	}

	/// <summary>
	/// A cancelled resend asks again. The positive button stops purchase checks for later taps, and
	/// the negative button resends.
	/// </summary>
	void OnCancelAddStone() {
		DialogBuilder builder = new DialogBuilder();
		builder.SetMessage(AbstractManager<LocalizedTextManager>.GetInstance().GetText("ADD_STONE_CANCEL"));
		builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), delegate() {
			isDontCheckPurchase = true;
		});
		
		builder.SetNegativeButton(LocalizedTextManager.GetLocalizedText("NEGATIVE_TEXT"), delegate() {
			CheckPurchase();
		});
		
		AbstractManager<DialogManager>.GetInstance().ShowDialog(builder);
	}

	void LoadCancel() {
		isLoading = false;
	}

	void OnPressedEmitButton(tk2dButtonPhysics2D button) {

		emitViewController.Show(null, 0);
	}

	#region Lock
	/// <summary>
	/// While the account is locked, login is refused and ShowIsLockAnnounce is shown instead.
	/// </summary>
	bool IsLock() {
		return AbstractManager<PlayerManager>.GetInstance().PlayerModel.IsLock;
	}

	void ShowIsLockAnnounce() {
		DialogBuilder builder = new DialogBuilder();
		// The lock message is filled with GetFakeId of the UID and the player's transfer code.
		builder.SetMessage(string.Format(LocalizedTextManager.GetLocalizedText("TRANSFER_LOCK_MSG"), GameDefines.GetFakeId(AbstractManager<PlayerManager>.GetInstance().UserData.UID), AbstractManager<PlayerManager>.GetInstance().PlayerModel.TransferCode));
		builder.SetPositiveButton(AbstractManager<LocalizedTextManager>.GetInstance().GetText("OK_TEXT"), null);
		AbstractManager<DialogManager>.GetInstance().ShowDialog(builder);
	}
	#endregion

	/// <summary>
	/// Sends the login request with the push token; the reply goes to Success, or Cancel clears
	/// isLogin.
	/// </summary>
	protected override void Retry () {
		if (IsLock()) {
			ShowIsLockAnnounce();
			return;
		}

		isLogin = true;
		LoginPost post = new LoginPost();
		post.SetPushToken(AbstractManager<PlayerManager>.GetInstance().PlayerModel.PushToken);
        post.OnReceivedResponseEvent = OnReceivedPostResult;
		WWWPost(post, post);
	}

	protected override void Cancel () {
		isLogin = false;
	}

	/// <summary>
	/// Initializes the player from the login reply and keeps any login bonus for the home screen.
	/// It then downloads masters. When the download finishes, the downloader is destroyed and
	/// nulled, which unblocks taps, and OnFinishedLogin runs unless a saved run took over.
	/// </summary>
	protected override void Success (WWWReceivedBaseModel received) {
		LoginReceived loginReceived = received as LoginReceived;

		AbstractManager<PlayerManager>.GetInstance().PlayerModel.Initialize(loginReceived);
		// Kept for the home, which shows the calendar once it opens (HomeViewController.ShowTask).
		if (loginReceived.LoginBonus.IsBonus) AbstractManager<TemporaryManager>.GetInstance().SetLoginBonus(loginReceived.LoginBonus);
		downloader = MasterDownloader.Factory();
		downloader.DownloadMasters(delegate(bool result) {
			GameObject.Destroy(downloader.gameObject);
			downloader = null;
			if (! CheckIsRecoveryGame()) {
				OnFinishedLogin();
			}
		});
	}
	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0) {

		// With no account (UID -1), the ID label stays empty.
		if(AbstractManager<PlayerManager>.GetInstance().UserData.UID == -1) {
			userId.text = string.Empty;
		} else {
			userId.text = "ID:" + GameDefines.GetFakeId(AbstractManager<PlayerManager>.GetInstance().UserData.UID) + "\n" ;
			userId.text += "Version:" + WWWPostBaseModel.GetVersionString();

			if (Debug.isDebugBuild) {
				userId.text += "\nBinVersion:" + AbstractManager<PlayerManager>.GetInstance().PlayerModel.MasterUpdateVersion;
			}
		}
		
		// The background and logo appear only once the Epilogue tutorial flag is achieved.
		bool isEpiroguePlay = AbstractManager<TutorialManager>.GetInstance().IsAchieve(TutorialManager.eTutorialFlag.Epilogue);
		bgSprite.gameObject.SetActive(isEpiroguePlay);
		logoSprite.gameObject.SetActive(isEpiroguePlay);

		if(isEpiroguePlay ) {
			// Reports checkpoint 1 only once. Setting bit 1 (1u << 1 = 2) in CheckPointsFlags and
			// saving right away keeps later Shows from reporting it again.
			if(! AbstractManager<PlayerManager>.GetInstance().PlayerModel.IsCheckedPoint(1)) {
				AbstractManager<AdManager>.GetInstance().CPA(1);
				AbstractManager<PlayerManager>.GetInstance().PlayerModel.CheckPointsFlags |= 1u << 1;
				AbstractManager<PlayerManager>.GetInstance().Save();
				AbstractManager<AdManager>.GetInstance().Ltv(1);
			}
		}

		// ShowFinish and HideFinish follow the base calls directly; this view plays no transition
		// of its own.
		base.Show(finishedEvent, hashTag);
		ShowFinish();
	}

	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0) {
		base.Hide(finishedEvent, hashTag);
		HideFinish();
	}

	public ISceneGift SendGift() {
		return sendGift;
	}

	private void ToDevPublic (int tag) {
	}
	private void ToBisync (int tag) {
	}
	private void ToStaging (int tag) {
	}
	private void ToStaging2 (int tag) {
	}
	private void ToStaging3 (int tag) {
	}
	private void ToProduct (int tag) {
		AbstractManager<WWWManager>.GetInstance().Host = WWWManager.eHost.Product;
	}
	private void TutorialCut(int tag) {
	}

	private void Delete(int tag) {
	}

	/// <summary>
	/// After the player confirms, it clears Unity's asset cache and the listed cached .bin files,
	/// then shows a completion dialog.
	/// </summary>
	void CleanCache(int tag) {
		DialogBuilder builder = new DialogBuilder();
		builder.SetMessage("保存しているデータを削除して<br>ダウンロードし直しますか？<br>^4※ユーザーデータは消えません^0<br><br>ターゲットに出撃できない<br>モンスターが読み込めない<br>場合に限り行うようにして下さい");
		builder.SetPositiveButton("はい", delegate(){
			Caching.CleanCache();

			FileManager.DeleteCache("om.bin");
			FileManager.DeleteCache("dm.bin");
			FileManager.DeleteCache("mm.bin");
			FileManager.DeleteCache("sm.bin");
			FileManager.DeleteCache("tm.bin");
			FileManager.DeleteCache("m1.bin");
			FileManager.DeleteCache("m2.bin");

			DialogBuilder builder2 = new DialogBuilder();
			builder2.SetMessage("データを修復しました");
			builder2.SetPositiveButton("OK", null);

			AbstractManager<DialogManager>.GetInstance().ShowDialog(builder2);
		});
		builder.SetNegativeButton("いいえ", null);

		AbstractManager<DialogManager>.GetInstance().ShowDialog(builder);
	}

	#endregion
}
