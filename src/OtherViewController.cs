/*
 * Builds the "other" menu. Start adds a set of serialized cells, each tagged with an eCellTag
 * value, to the scroll view. Show schedules them, and ShowUpdate polls the CellScheduler until
 * they are revealed. CellPressedHandler routes each press by its tag. Some tags invoke public
 * Action callbacks set by the owner, some open external pages, and some show a confirmation dialog
 * before changing scene or starting the tutorial. Three cells appear only when ValidFuncManager
 * enables their feature; otherwise they are deactivated and left out of the list.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class OtherViewController : UIViewController
{
    /// <summary>
    /// Stored on each cell as an int by SetTagIndex and cast back in CellPressedHandler; the
    /// on-screen order comes from InitializeCells, not from this enum.
    /// </summary>
    enum eCellTag
    {
        ToBoot,
        Transfer,
        PurchaseHistory,
        ChangeName,
        Settings,
        Help,
        Contract,
        Support,
        Info,
        Present,
        Collection,
        EldaRix,
        Twitter,
        Youtube,
        Tutorial,
        AppStore,
        Review
    }

    [SerializeField]
    private UIScrollViewController scrollView;

    [SerializeField]
    private UIScrollCellController transferCell;

    [SerializeField]
    private UIScrollCellController contractCell;

    [SerializeField]
    private UIScrollCellController helpCell;

    [SerializeField]
    private UIScrollCellController supportCell;

    [SerializeField]
    private UIScrollCellController purchaseHistroyCell;

    [SerializeField]
    private UIScrollCellController changeNameCell;

    [SerializeField]
    private UIScrollCellController settingsCell;

    [SerializeField]
    private UIScrollCellController toBootCell;

    [SerializeField]
    private UIScrollCellController toInfoCell;

    [SerializeField]
    private UIScrollCellController presentCell;

    [SerializeField]
    private UIScrollCellController collectionCell;

    [SerializeField]
    private UIScrollCellController eldaRixCell;

    [SerializeField]
    private UIScrollCellController tutorialCell;

    [SerializeField]
    private UIScrollCellController appStoreCell;

    [SerializeField]
    private UIScrollCellController officialTwitterCell;

    [SerializeField]
    private UIScrollCellController officialYoutubeCell;

    [SerializeField]
    private UIScrollCellController reviewCell;

    /// <summary>
    /// Assigned by whoever owns this view; CellPressedHandler invokes them directly when their cell
    /// is pressed.
    /// </summary>
    public Action OnPressedToTransfer;
    public Action OnPressedToChangeName;
    public Action OnPressedToPurchaseHistory;
    public Action OnPressedToSettings;
    public Action OnPressedToPresent;
    public Action OnPressedToCollection;

    private CellScheduler scheduler;

    /// <summary>
    /// Cells in display order; filled once in InitializeCells and handed to the scheduler on every
    /// Show.
    /// </summary>
    private List<UIScrollCellController> normalCells;

    /// <summary>
    /// InitializeCells must run before the loop below and before any Show, because both read
    /// normalCells.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        this.InitializeCells();
        this.scheduler = this.gameObject.ReliableGetComponent<CellScheduler>();
        this.scrollView.OnUpCellHandler = CellPressedHandler;

        foreach (var cell in this.normalCells)
            this.scrollView.AddCell(cell);
    }

    /// <summary>
    /// The add order here is the on-screen order, and each cell gets its tag right after being
    /// added.
    /// </summary>
    private void InitializeCells()
    {
        this.normalCells = new List<UIScrollCellController>();
        this.normalCells.Add(toBootCell);
        toBootCell.SetTagIndex((int)OtherViewController.eCellTag.ToBoot);
        this.normalCells.Add(collectionCell);
        collectionCell.SetTagIndex((int)OtherViewController.eCellTag.Collection);
        this.normalCells.Add(toInfoCell);
        toInfoCell.SetTagIndex((int)OtherViewController.eCellTag.Info);
        this.normalCells.Add(officialTwitterCell);
        officialTwitterCell.SetTagIndex((int)OtherViewController.eCellTag.Twitter);
        this.normalCells.Add(officialYoutubeCell);
        officialYoutubeCell.SetTagIndex((int)OtherViewController.eCellTag.Youtube);
        this.normalCells.Add(eldaRixCell);
        eldaRixCell.SetTagIndex((int)OtherViewController.eCellTag.EldaRix);
        this.normalCells.Add(helpCell);
        helpCell.SetTagIndex((int)OtherViewController.eCellTag.Help);

        // Feature-gated cell: when the flag is off, the cell is deactivated and never tagged or
        // added, so it cannot be pressed. The review and present cells below work the same way.
        if (AbstractManager<ValidFuncManager>.GetInstance().AppBankStoreEnabled)
        {
            this.normalCells.Add(appStoreCell);
            appStoreCell.SetTagIndex((int)OtherViewController.eCellTag.AppStore);
        }
        else
            appStoreCell.gameObject.SetActive(false);

        if (AbstractManager<ValidFuncManager>.GetInstance().ReviewEnabled)
        {
            this.normalCells.Add(reviewCell);
            reviewCell.SetTagIndex((int)OtherViewController.eCellTag.Review);
        }
        else
            reviewCell.gameObject.SetActive(false);

        if (AbstractManager<ValidFuncManager>.GetInstance().SerialEnabled)
        {
            this.normalCells.Add(presentCell);
            presentCell.SetTagIndex((int)OtherViewController.eCellTag.Present);
        }
        else
            presentCell.gameObject.SetActive(false);

        this.normalCells.Add(settingsCell);
        settingsCell.SetTagIndex((int)OtherViewController.eCellTag.Settings);
        this.normalCells.Add(changeNameCell);
        changeNameCell.SetTagIndex((int)OtherViewController.eCellTag.ChangeName);
        this.normalCells.Add(transferCell);
        transferCell.SetTagIndex((int)OtherViewController.eCellTag.Transfer);
        this.normalCells.Add(supportCell);
        supportCell.SetTagIndex((int)OtherViewController.eCellTag.Support);
        this.normalCells.Add(contractCell);
        contractCell.SetTagIndex((int)OtherViewController.eCellTag.Contract);
        this.normalCells.Add(purchaseHistroyCell);
        purchaseHistroyCell.SetTagIndex((int)OtherViewController.eCellTag.PurchaseHistory);
        this.normalCells.Add(tutorialCell);
        tutorialCell.SetTagIndex((int)OtherViewController.eCellTag.Tutorial);
    }

    private void CellPressedHandler(UIScrollCellController cell)
    {
        // Cast back from the int set in InitializeCells; a tag without a case does nothing.
        var type = (OtherViewController.eCellTag)cell.TagIndex;

        switch (type)
        {
            case OtherViewController.eCellTag.Transfer:
                this.OnPressedToTransfer();
                break;

            case OtherViewController.eCellTag.Support:
                string str = string.Format("http://www.game.example/support/index.html?id={0}&name={1}", GameDefines.GetFakeId(AbstractManager<PlayerManager>.GetInstance().UserData.UID), UnityEngine.WWW.EscapeURL(AbstractManager<PlayerManager>.GetInstance().PlayerModel.Name));
                Application.OpenURL(str);
                break;

            case OtherViewController.eCellTag.Contract:
                Application.OpenURL("http://www.game.example/policy/index.html");
                break;

            case OtherViewController.eCellTag.Help:
                Application.OpenURL("http://www.game.example/help/index.html");
                break;

            case OtherViewController.eCellTag.Info:
                Application.OpenURL("http://www.game.example/");
                break;

            case OtherViewController.eCellTag.EldaRix:
                Application.OpenURL("http://portal.example/game/");
                break;

            // The two official-channel cells open fixed public pages; nothing from the player is
            // added.
            case OtherViewController.eCellTag.Twitter:
                Application.OpenURL("https://twitter.com/example_game_official");
                break;

            case OtherViewController.eCellTag.Youtube:
                Application.OpenURL("https://www.youtube.com/c/example_game_official");
                break;

            case OtherViewController.eCellTag.PurchaseHistory:
                this.OnPressedToPurchaseHistory();
                break;

            case OtherViewController.eCellTag.ChangeName:
                this.OnPressedToChangeName();
                break;

            case OtherViewController.eCellTag.Settings:
                this.OnPressedToSettings();
                break;

            case OtherViewController.eCellTag.Present:
                this.OnPressedToPresent();
                break;

            case OtherViewController.eCellTag.Review:
                // The jump-id callback passed in is empty, so only what Run does itself has an
                // effect here.
                UserReviewClient userReviewClient = new UserReviewClient(((int jumpId) => {}));
                userReviewClient.Run();
                break;

            case OtherViewController.eCellTag.ToBoot:
                // The scene changes only on the positive button; the negative button just closes
                // the dialog.
                DialogBuilder bootDialog = new DialogBuilder();
                bootDialog.SetTitle(LocalizedTextManager.GetLocalizedText("OTHER_TO_BOOT_PAGE"));
                bootDialog.SetMessage(LocalizedTextManager.GetLocalizedText("TO_BOOT_PAGE"));
                bootDialog.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), (System.Action) (() => AbstractManager<SceneManager>.GetInstance().ChangeScene(SceneManager.eSceneType.Boot)));
                bootDialog.SetNegativeButton(LocalizedTextManager.GetLocalizedText("NEGATIVE_TEXT"));
                AbstractManager<DialogManager>.GetInstance().ShowDialog(bootDialog);
            break;

            case OtherViewController.eCellTag.Collection:
                this.OnPressedToCollection();
            break;

            case OtherViewController.eCellTag.Tutorial:
                DialogBuilder tutorialDialog = new DialogBuilder();
                tutorialDialog.SetTitle(LocalizedTextManager.GetLocalizedText("OTHER_TO_TUTORIAL_PAGE"));
                tutorialDialog.SetMessage(LocalizedTextManager.GetLocalizedText("TO_TUTORIAL_PAGE"));
                // Same confirmation pattern as the boot cell; the tutorial starts only on the
                // positive button.
                tutorialDialog.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), (System.Action) (() => AbstractManager<TutorialManager>.GetInstance().ToGameTutorial()));
                tutorialDialog.SetNegativeButton(LocalizedTextManager.GetLocalizedText("NEGATIVE_TEXT"));
                AbstractManager<DialogManager>.GetInstance().ShowDialog(tutorialDialog);
            break;

            case OtherViewController.eCellTag.AppStore:
                    Application.OpenURL("http://store.example/article/game");
            break;
        }
    }


    /// <summary>
    /// Every Show reschedules all cells; ShowUpdate then polls until the reveal ends.
    /// </summary>
    public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
    {
        base.Show(finishedEvent, hashTag);
        this.scheduler.Scheduling(this.normalCells, 0);
    }

    protected override void ShowUpdate(float deltaTime)
    {
        // UpdateCells returns false while cells are still being scheduled; ShowFinish runs only on
        // the first frame it returns true.
        if (!this.scheduler.UpdateCells())
        {
            return;
        }
        this.ShowFinish();
    }

    public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
    {
        base.Hide(finishedEvent, hashTag);
        // Closes any web view opened through P31Wrapper when leaving the page, before HideFinish.
        P31Wrapper.CloseWebView();
        this.HideFinish();
    }
}
