/*
 * Home screen that routes its buttons either to fixed indices on the root tab controller or to
 * Action events set by its owner. It keeps the mail, mission and guerrilla badges in step with
 * playing-info and friend-list updates pushed by TitleManager, and it runs the login-bonus
 * sequence. ShowLoginBonus records the login count and opens the calendar. When the calendar
 * finishes, HideLoginBonusDialog chains a streak dialog, an optional friend-point dialog, and then
 * either the review prompt or the information view. Each Show asks TitleManager to push fresh
 * data.
 */
using UnityEngine;

public class HomeTopViewController : UIViewController {

	private const int BannerWidth = 600;
	private const int BannerHeight = 96;

	[SerializeField]
	private tk2dButtonPhysics2D dungeonButton;

	[SerializeField]
	private tk2dButtonPhysics2D gachaButton;

	[SerializeField]
	private tk2dButtonPhysics2D friendButton;

	[SerializeField]
	private tk2dButtonPhysics2D scoutButton;

	[SerializeField]
	private tk2dButtonPhysics2D missionButton;

	[SerializeField]
	private tk2dButtonPhysics2D mailButton;

	[SerializeField]
	private tk2dButtonPhysics2D infoButton;

	[SerializeField]
	private tk2dButtonPhysics2D otherButton;
	
	[SerializeField]
	private tk2dButtonPhysics2D itemButton;

	[SerializeField]
	private UISubViewPrefab missionBadgePrefab;

	[SerializeField]
	private UISubViewPrefab mailBadgePrefab;

	[SerializeField]
	private UISubViewPrefab guerrillaBadgePrefab;

	[SerializeField]
	private UISubViewPrefab loginBonusSubView;

	[SerializeField]
	private HomeBannerController homeBannerController;

	/// <summary>
	/// These are invoked without null checks, so the owner must assign them before the matching
	/// buttons or the login-bonus flow can fire.
	/// </summary>
	public System.Action ToMissionViewEvent;
	public System.Action ToMailViewEvent;
	public System.Action<int> ToInformationViewEvent;
	public System.Action ToOtherViewEvent;
	public System.Action ToItemViewEvent;

	private UITabController tabController;
	private BadgeController missionBadgeController;
	private BadgeController mailBadgeController;
	private BadgeController guerrillaBadgeController;
	private LoginBonusCalendarController loginBonusCalendar;
	/// <summary>
	/// Holds the bonus being shown, for use by the dialog callbacks in HideLoginBonusDialog.
	/// </summary>
	private LoginBonusModel currentLoginBonus;

	protected override void Awake() {
		dungeonButton.ButtonPressedEvent += OnPressedTarget;
		gachaButton.ButtonPressedEvent += OnPressedGacha;
		friendButton.ButtonPressedEvent += OnPressedFriend;
		scoutButton.ButtonPressedEvent += OnPressedScout;
		missionButton.ButtonPressedEvent += OnPressedMission;
		mailButton.ButtonPressedEvent += OnPressedMail;
		infoButton.ButtonPressedEvent += OnPressedInfo;
		otherButton.ButtonPressedEvent += OnPressedOther;
		itemButton.ButtonPressedEvent += OnPressedItem;

		base.Awake();

		// Badges start hidden and are turned on only by the playing-info and friend-list handlers.
		missionBadgeController = missionBadgePrefab.Instance.GetComponent<BadgeController>();
		mailBadgeController = mailBadgePrefab.Instance.GetComponent<BadgeController>();
		guerrillaBadgeController = guerrillaBadgePrefab.Instance.GetComponent<BadgeController>();
		loginBonusCalendar = loginBonusSubView.Instance.GetComponent<LoginBonusCalendarController>();
		missionBadgeController.Disable();
		mailBadgeController.Disable();
		guerrillaBadgeController.Disable();

		this.homeBannerController.JumpFromBannerHandler = this.OnClickedBannerListener;
	}

	protected override void Start() {
		// Subscribes first, then asks TitleManager to push the current playing info so the handler
		// receives it.
		AbstractManager<TitleManager>.GetInstance().OnUpdatePlayingInfoEvents += GetPlayingInfo;
		AbstractManager<TitleManager>.GetInstance().OnUpdateFriendListEvenets += GetFriendList;
		AbstractManager<TitleManager>.GetInstance().RePushPlayingInfo();
		base.Start();
	}

	public void SetHomeTabController(UITabController rootTab) {
		this.tabController = rootTab;
	}
	
	private void OnPressedMission(tk2dButtonPhysics2D button) {
		// 表示したら消してよい
		missionBadgeController.Disable();
		ToMissionViewEvent();
	}
	
	private void OnPressedMail(tk2dButtonPhysics2D button) {
		// 表示したら消してよい
		mailBadgeController.Disable();
		ToMailViewEvent();
	}

	private void OnPressedInfo(tk2dButtonPhysics2D button) {
		// The button passes -1, whereas a banner tap passes that banner's JumpId.
		ToInformationViewEvent(-1);
	}

	private void OnPressedOther(tk2dButtonPhysics2D button) {
		ToOtherViewEvent();
	}
	
	private void OnPressedItem(tk2dButtonPhysics2D button) {
		ToItemViewEvent();
	}

	private void OnPressedTarget(tk2dButtonPhysics2D button) {
		// Tab buttons do nothing until SetHomeTabController has supplied the root tab.
		if(this.tabController == null) {
			return;
		}
		this.tabController.Select(1);
	}

	private void OnPressedFriend(tk2dButtonPhysics2D button) {
		if(this.tabController == null) {
			return;
		}
		// Opening this tab hides the guerrilla badge that GetFriendList turns on.
		guerrillaBadgeController.Disable();
		this.tabController.Select(5);
	}
	
	private void OnPressedGacha(tk2dButtonPhysics2D button) {
		if(this.tabController == null) {
			return;
		}
		this.tabController.Select(4);
	}
	
	private void OnPressedScout(tk2dButtonPhysics2D button) {
		if(this.tabController == null) {
			return;
		}
		this.tabController.Select(9);
	}

	private void OnClickedBannerListener(int jumpIndex) {
		ToInformationViewEvent(jumpIndex);
	}

	public override void Show(UIViewController.FinishedShowDelegate finishedEvent, int hashTag = 0) {
		base.Show (finishedEvent, hashTag);

		// ホームに戻ってきたら毎回取得
		AbstractManager<TitleManager>.GetInstance().RePushPlayingInfo();
		AbstractManager<TitleManager>.GetInstance().RePushFriendList();
	}

	/// <summary>
	/// ログインボーナスの表示
	/// </summary>
	/// <param name="loginBonus">Login bonus.</param>
	public void ShowLoginBonus(LoginBonusModel loginBonus) {
		// Reset first so that a skipped call leaves no earlier bonus for the dialog callbacks.
		currentLoginBonus = null;
		// 同バージョン中に同じログインカウントの通信がおきた場合は、表示をスキップする
		if(loginBonus == null || AbstractManager<PlayerManager>.GetInstance().PlayerModel.LatestLoginCount == loginBonus.LoginCount) {
			return;
		}
		currentLoginBonus = loginBonus;
		// The count is stored before showing, so a later call with the same LoginCount is skipped
		// by the check above.
		AbstractManager<PlayerManager>.GetInstance().PlayerModel.LatestLoginCount = loginBonus.LoginCount;
		loginBonusCalendar.OnFinishedShowEvent = this.HideLoginBonusDialog;
		loginBonusCalendar.Show(null);
		loginBonusCalendar.ExecShowTask(loginBonus);
		// A count above 1 sends the Login tracking point and exactly 1 sends FirstLogin. DAU is
		// sent for any bonus that gets this far, including a count of 0, which sends nothing else.
		if (1 < loginBonus.LoginCount) {
			// アップデートイベント
			AbstractManager<AdManager>.GetInstance().Ltv((int)AdManager.eTrackingPoint.Login);
		}
		// 初回ログイン時のみ
		if (loginBonus.LoginCount == 1) {
			// イニシャライズイベント
			AbstractManager<AdManager>.GetInstance().Ltv((int)AdManager.eTrackingPoint.FirstLogin);
		}

		AbstractManager<AdManager>.GetInstance().DAU();
	}

	/// <summary>
	/// ログインボーナスの終了処理を実行
	/// </summary>
	private void HideLoginBonusDialog() {
		// Every dialog is built inside the calendar's hide callback, so dialogs appear only after
		// the calendar has hidden.
		loginBonusCalendar.Hide(() => {
			var showDialog = new DialogBuilder();
			// max is the second format argument: 3, or 7 once ContinuityLoginCount reaches 3. A
			// streak of 2 formats as (2, 3) and a streak of 5 as (5, 7).
			int max = 3;
			if(3 <= currentLoginBonus.ContinuityLoginCount) {
				max = 7;
			}

			AbstractManager<PlayerManager>.GetInstance().PlayerModel.GuerrillaOpenDungeonIDs.Clear();
			AbstractManager<PlayerManager>.GetInstance().Save();

			var message = string.Format(LocalizedTextManager.GetLocalizedText("LOGIN_CONTINU_BONUS"), currentLoginBonus.ContinuityLoginCount, max);
			showDialog.SetMessage(message);
			showDialog.SetPositiveButton("OK", () => {
				// When friend points were added, the review or information step moves behind a
				// second dialog showing the helper count, the points added and the current total.
				// Without points, that step follows the first OK directly.
				if(0 < currentLoginBonus.AddFriendPoint) {
					// フレンドポイント
					var friendPointDialog = new DialogBuilder();
					friendPointDialog.SetMessage(string.Format(LocalizedTextManager.GetLocalizedText("LOGIN_HELPER_BONUS"), 
						currentLoginBonus.HelperCount,
						currentLoginBonus.AddFriendPoint,
						AbstractManager<PlayerManager>.GetInstance().PlayerModel.FriendPoint));
					friendPointDialog.SetPositiveButton("OK", () => {
						if(ReviewEnabled(currentLoginBonus.LoginCount)) {
							var userReview = new UserReviewClient(ToInformationViewEvent);
							userReview.Run();
							return;
						}
						ToInformationViewEvent(-1);
					});
					AbstractManager<DialogManager>.GetInstance().ShowDialog(friendPointDialog);
					return;
				}

				// On the seventh login with reviews enabled, the review client runs with
				// ToInformationViewEvent as its callback; otherwise the information view opens
				// with -1.
				if(ReviewEnabled(currentLoginBonus.LoginCount)) {
					var userReview = new UserReviewClient(ToInformationViewEvent);
					userReview.Run();
					return;
				}
				ToInformationViewEvent(-1);
				return;
			});
			AbstractManager<DialogManager>.GetInstance().ShowDialog(showDialog);
		});
	}

	private bool ReviewEnabled(int loginCount) {
		// Only a login count of exactly 7 qualifies, so counts 6 and 8 return false.
		int openLoginCount = 7;
		if (AbstractManager<ValidFuncManager>.GetInstance().ReviewEnabled && loginCount == openLoginCount) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// 自身の状態を取得したイベントのハンドラ
	/// </summary>
	/// <param name="received">Received.</param>
	private void GetPlayingInfo(GetPlayingInfoReceived received) {
		// A null result leaves the badges as they are.
		if(received == null) {
			return;
		}

		// Three unread mails enable the badge with 3; zero hides it.
		if(0 < received.MailUnReadCount) {
			mailBadgeController.Enable(received.MailUnReadCount);
		}
		else {
			mailBadgeController.Disable();
		}

		// ローカルミッションと更新途中ミッションを更新日時で比較する
		if(AbstractManager<PlayerManager>.GetInstance().PlayerModel.latestUpdateMissionDate < received.MissionModified) {
			missionBadgeController.Enable();
		} else {
			missionBadgeController.Disable();
		}
	}

	/// <summary>
	/// フレンド一覧取得完了
	/// </summary>
	private void GetFriendList() {
		// 手持ちにゲリラダンジョン対象のフレンドグループがいたら通知する
		for(var i = 0; i < AbstractManager<PlayerManager>.GetInstance().PlayerModel.FriendGroupIds.Count; i++) {
			var groupId = AbstractManager<PlayerManager>.GetInstance().PlayerModel.FriendGroupIds[i];
			var exists = AbstractManager<PlayerManager>.GetInstance().OtherMasters.IsInvokeGuerrillaDungeon(groupId);
			if(exists) {
				// Stops at the first group that can trigger a guerrilla dungeon. This method only
				// turns the badge on; it is hidden when the friend tab is opened.
				guerrillaBadgeController.Enable();
				break;
			}
		}
	}

	/// <summary>
	/// ホームではすぐに表示にする
	/// </summary>
	/// <param name="deltaTime">Delta time.</param>
	protected override void ShowUpdate(float deltaTime) {
		ShowFinish();
		base.ShowUpdate(deltaTime);
	}

	public override void Hide(UIViewController.FinishedHideDelegate finishedEvent, int hashTag = 0) {
		base.Hide(finishedEvent, hashTag);
	}

	/// <summary>
	/// ホームでは徐々に実行しない
	/// </summary>
	/// <param name="deltaTime">Delta time.</param>
	protected override void HideUpdate(float deltaTime) {
		base.HideUpdate(deltaTime);
		HideFinish();
	}
}
