/*
 * Hosts the home tab. Awake takes one controller from each sub-view prefab, wires the top view's
 * and the other menu's button callbacks to handlers that push the matching controller onto the
 * shared navigation controller, and gives that navigation controller to most sub-views. Show
 * either builds the stack from the top view through ShowTask or shows again whatever view is
 * already active, so coming back to the tab keeps the user's place. ShowTask waits for the
 * fade-out to end, then runs either the first-visit tutorial dialogs or the login bonus, and then
 * starts the title manager's task. Hide hides the active view first, and only then finishes and
 * deactivates this object.
 */
using UnityEngine;
using System;
using System.Collections;

public class HomeViewController : UITabViewController
{
	/// <summary>
	/// Each prefab field holds a sub-view whose Instance is read in Awake. The matching controller
	/// component must be on that instance, or the field set from it stays null.
	/// </summary>
	[SerializeField]
	private UISubViewPrefab topViewPrefab;
	[SerializeField]
	private UISubViewPrefab missionViewPrefab;
	[SerializeField]
	private UISubViewPrefab mailViewPrefab;
	[SerializeField]
	private UISubViewPrefab otherViewPrefab;
	[SerializeField]
	private UISubViewPrefab informationPrefab;
	[SerializeField]
	private UISubViewPrefab transferPrefab;
	[SerializeField]
	private UISubViewPrefab changeNamePrefab;
	[SerializeField]
	private UISubViewPrefab purchaseHistoryPrefab;
	[SerializeField]
	private UISubViewPrefab settingsPrefab;
	[SerializeField]
	private UISubViewPrefab presentCodePrefab;
	[SerializeField]
	private UISubViewPrefab collectionPrefab;
	[SerializeField]
	private UISubViewPrefab itemViewPrefab;
	
	/// <summary>
	/// Controllers are resolved once in Awake, and the same instance is pushed every time its view
	/// is opened.
	/// </summary>
	private HomeTopViewController homeTopViewController;
	private MissionViewController missionViewController;
	private MailViewController mailViewController;
	private OtherViewController otherViewController;
	private InformationViewController informationViewController;
	private TransferViewController transferViewController;
	private NameChangeViewController nameChangeViewController;
	private PurchaseHistoryViewController purchaseHistoryViewController;
	private SettingsViewController settingsViewController;
	private PresentCodeViewController presentCodeViewController;
	private CollectionViewController monsterCollectionViewController;
	private ItemViewController itemViewController;
	
	protected override void Awake()
	{
		base.Awake();
		this.homeTopViewController = this.topViewPrefab.Instance.GetComponent<HomeTopViewController>();
		this.missionViewController = this.missionViewPrefab.Instance.GetComponent<MissionViewController>();
		this.mailViewController = this.mailViewPrefab.Instance.GetComponent<MailViewController>();
		this.otherViewController = this.otherViewPrefab.Instance.GetComponent<OtherViewController>();
		this.informationViewController = this.informationPrefab.Instance.GetComponent<InformationViewController>();
		this.transferViewController = this.transferPrefab.Instance.GetComponent<TransferViewController>();
		this.nameChangeViewController = this.changeNamePrefab.Instance.GetComponent<NameChangeViewController>();
		this.purchaseHistoryViewController = this.purchaseHistoryPrefab.Instance.GetComponent<PurchaseHistoryViewController>();
		this.settingsViewController = this.settingsPrefab.Instance.GetComponent<SettingsViewController>();
		this.presentCodeViewController = this.presentCodePrefab.Instance.GetComponent<PresentCodeViewController>();
		this.monsterCollectionViewController = this.collectionPrefab.Instance.GetComponent<CollectionViewController>();
		this.itemViewController = this.itemViewPrefab.Instance.GetComponent<ItemViewController>();
		
		// The top view only raises events, and this class decides which controller to push. The
		// information event carries an int that is forwarded to the push.
		this.homeTopViewController.ToMissionViewEvent = new Action(this.OnPressedMissionView);
		this.homeTopViewController.ToMailViewEvent = new Action(this.OnPressedMailView);
		this.homeTopViewController.ToOtherViewEvent = new Action(this.OnPressedOtherView);
		this.homeTopViewController.ToInformationViewEvent = new Action<int>(this.OnPressedInfoView);
		this.homeTopViewController.ToItemViewEvent = new Action(this.OnPressedItemView);
		// Entries on the other menu push without the decide sound that the top view's handlers
		// play.
		this.otherViewController.OnPressedToTransfer = new Action(this.ShowTransferView);
		this.otherViewController.OnPressedToPurchaseHistory = new Action(this.ShowPurchaseHistoryView);
		this.otherViewController.OnPressedToChangeName = new Action(this.ShowChangeNameView);
		this.otherViewController.OnPressedToSettings = new Action(this.ShowSettingsView);
		this.otherViewController.OnPressedToPresent = new Action(this.ShowPresentCodeView);
		this.otherViewController.OnPressedToCollection = new Action(this.ShowMonsterCollection);
		// Sub-views that navigate by themselves get the shared navigation controller here. The
		// settings and collection controllers are not given it in this method.
		this.missionViewController.SetNavigationController(this.navigationController);
		this.mailViewController.SetNavigationController(this.navigationController);
		this.otherViewController.SetNavigationController(this.navigationController);
		this.transferViewController.SetNavigationController(this.navigationController);
		this.informationViewController.SetNavigationController(this.navigationController);
		this.nameChangeViewController.SetNavigationController(this.navigationController);
		this.purchaseHistoryViewController.SetNavigationController(this.navigationController);
		this.presentCodeViewController.SetNavigationController(this.navigationController);
		this.itemViewController.SetNavigationController(this.navigationController);
	}
	
	protected override void Start()
	{
		base.Start();
		this.homeTopViewController.SetHomeTabController(this.tabController);
	}
	
	/// <summary>
	/// Each top-view handler plays the decide sound and then pushes its controller with a hashTag
	/// of 0.
	/// </summary>
	private void OnPressedMissionView()
	{
		AbstractManager<SoundManager>.GetInstance().PlayDecide();
		this.navigationController.Push(this.missionViewController, null, 0);
	}
	
	private void OnPressedMailView()
	{
		AbstractManager<SoundManager>.GetInstance().PlayDecide();
		this.navigationController.Push(this.mailViewController, null, 0);
	}
	
	private void OnPressedOtherView()
	{
		AbstractManager<SoundManager>.GetInstance().PlayDecide();
		this.navigationController.Push(this.otherViewController, null, 0);
	}
	
	private void OnPressedItemView()
	{
		AbstractManager<SoundManager>.GetInstance().PlayDecide();
		this.navigationController.Push(this.itemViewController, null, 0);
	}
	
	/// <summary>
	/// jumpId is passed as the third argument of Push. InformationViewController.Show stores the
	/// hashTag it receives as the id of the notice to expand and scroll to.
	/// </summary>
	private void OnPressedInfoView(int jumpId)
	{
		AbstractManager<SoundManager>.GetInstance().PlayDecide();
		this.navigationController.Push(this.informationViewController, null, jumpId);
	}
	
	private void ShowTransferView()
	{
		this.navigationController.Push(this.transferViewController, null, 0);
	}
	
	private void ShowChangeNameView()
	{
		this.navigationController.Push(this.nameChangeViewController, null, 0);
	}
	
	private void ShowPresentCodeView()
	{
		this.navigationController.Push(this.presentCodeViewController, null, 0);
	}
	
	private void ShowSettingsView()
	{
		this.navigationController.Push(this.settingsViewController, null, 0);
	}
	
	/// <summary>
	/// This push passes 1, where the other pushes pass 0.
	/// </summary>
	private void ShowMonsterCollection()
	{
		this.navigationController.Push(this.monsterCollectionViewController, null, 1);
	}
	
	private void ShowPurchaseHistoryView()
	{
		this.navigationController.Push(this.purchaseHistoryViewController, null, 0);
	}
	
	/// <summary>
	/// base.Show runs first. The rest of the method decides whether the stack has to be built or
	/// only its top view shown again.
	/// </summary>
	public override void Show(UIViewController.FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);
		
		// An empty stack means no root has been set yet, so ShowTask sets it. Otherwise only the
		// current top of the stack is shown again, and it receives finishedEvent.
		if (this.navigationController.ActiveViewController == null) {
			StartCoroutine(this.ShowTask());
		} else {
			this.navigationController.ActiveViewController.Show(finishedEvent);
		}
	}
	
	/// <summary>
	/// Sets the top view as root, waits for the fade, then picks either the tutorial or the login
	/// bonus.
	/// </summary>
	private IEnumerator ShowTask()
	{
		this.navigationController.SetRoot(this.homeTopViewController, true);
		// Polls once per frame while the fade manager reports a fade-out, so no dialog opens until
		// the fade-out ends.
		while (AbstractManager<FadeManager>.GetInstance().IsFadeOut() == true) {
			yield return 0;
		}
		// The tutorial flag is set before any dialog opens, not when the player confirms one.
		if (AbstractManager<TutorialManager>.GetInstance().IsAchieve(TutorialManager.eTutorialFlag.FirstHome) == false) {
			AbstractManager<TutorialManager>.GetInstance().SetPlayedFlag(TutorialManager.eTutorialFlag.FirstHome);
			DialogBuilder builder = new DialogBuilder();
			builder.SetMessage(LocalizedTextManager.GetLocalizedText("TUTORIAL_FIRST_HOME_1"));
			// The second dialog is built only when the first is confirmed. Its OK button switches
			// the main tab to Creation.
			builder.SetPositiveButton("OK", delegate {
				DialogBuilder firstDialog = new DialogBuilder();
				firstDialog.SetMessage(LocalizedTextManager.GetLocalizedText("TUTORIAL_FIRST_HOME_2"));
				firstDialog.SetPositiveButton("OK", delegate {
					AbstractManager<TitleManager>.GetInstance().MainTabController.Select((int)eTitleMainTabID.Creation);
				});
				AbstractManager<DialogManager>.GetInstance().ShowDialog(firstDialog, true);
			});
			AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, true);
		} else {
			// A first visit skips the login bonus on this pass. Later visits take the bonus from
			// TemporaryManager and let the top view show it.
			LoginBonusModel bonus = AbstractManager<TemporaryManager>.GetInstance().GetLoginBonus();
			this.homeTopViewController.ShowLoginBonus(bonus);
		}
		// Runs on both branches, right after the dialogs are requested and not after they are
		// closed.
		AbstractManager<TitleManager>.GetInstance().GetTaskStart();
	}
	
	private void ShowAppendTutorial()
	{
	}
	
	/// <summary>
	/// Expects the navigation controller to have an active view.
	/// </summary>
	public override void Hide(UIViewController.FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide(finishedEvent, hashTag);
		// HideFinish and the deactivation wait for the active view's hide to complete, so this
		// object is not switched off while its child view is still hiding.
		this.navigationController.ActiveViewController.Hide(() => {
			this.HideFinish();
			this.gameObject.SetActive(false);
		});
	}
}
