/*
 * Runs the screen where a partner is picked for coupling two monsters. A first monster is fixed in
 * the left or right slot, and the monster box shades each cell by whether its monster can pair
 * with it. Pressing a cell fills the other slot and opens a check dialog showing the price and
 * success chance. Confirming checks gold, tickets and the child monster, then posts the coupling.
 * On success the player data is updated and saved, the child's asset is loaded and the direction
 * view is pushed. SetCouplingFirstSelectMonster must run before any box callback, and
 * isShowingCheckView ties the dialog callbacks to Hide, which waits for it to clear.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class MonsterCouplingPartnerSelectViewController : UIConnectionViewController {

    /// <summary>
    /// Monster ID whose inventory items act as the ticket; every ticket lookup (owned count, usable
    /// list, favorite count) passes this ID to PlayerManager.
    /// </summary>
    const int COUPLING_TICKET_ID = 900000;

    [SerializeField]
    UISubViewPrefab monsterBoxMiniView;
    [SerializeField]
    UISubViewPrefab leftMonsterIconPrefab;
    [SerializeField]
    UISubViewPrefab rightMonsterIconPrefab;
    [SerializeField]
    GameObject leftMonsterEmptyIcon;
    [SerializeField]
    GameObject rightMonsterEmptyIcon;
    [SerializeField]
    UISubViewPrefab couplingCheckView;

    /// <summary>
    /// Turned on when a coupling is confirmed, and off again on each error path, on Cancel and on
    /// Show.
    /// </summary>
    [SerializeField]
    GameObject colliderCover;

    MonsterBoxViewController monsterBoxMiniViewController;
    MonsterIconAndTribeController leftMonsterIconAndTribe;
    MonsterIconAndTribeController rightMonsterIconAndTribe;

    /// <summary>
    /// Count also serves as the 'nothing chosen yet' value that firstMonsterSelectType starts with.
    /// </summary>
    enum eMonsterCouplingSelectType {
        //set table - index order
        Left,
        Right,

        Count,
    }
    /// <summary>
    /// Slot of the monster fixed by SetCouplingFirstSelectMonster; the pressed partner always goes
    /// into the other slot.
    /// </summary>
    eMonsterCouplingSelectType firstMonsterSelectType = eMonsterCouplingSelectType.Count;
    MonsterCouplingCheckViewController couplingCheckViewController;
    MonsterCouplingDirectionViewController couplingDirectionViewController;
    InventoryModel leftMonster;
    InventoryModel rightMonster;
    /// <summary>
    /// True from when the check view is shown until its Hide callback runs OnFinishedHideCheckView;
    /// HideTask polls it.
    /// </summary>
    bool isShowingCheckView;


    //set from check view
    CoupleMaster coupleMaster;
    /// <summary>
    /// Percentage shown in the check view and passed to the direction view; never below 1 once
    /// computed.
    /// </summary>
    int successProbability;
    // for post processing
    int favoriteTicketMonsterCount;
    /// <summary>
    /// Primary ID of the ticket sent with the post, taken from the first usable ticket when the
    /// dialog is confirmed.
    /// </summary>
    int couplingTickerPrimaryId;

    /// <summary>
    /// Wires the box callbacks and caches the slot icons and the check view before base.Awake runs.
    /// </summary>
    protected override void Awake ()
    {
        monsterBoxMiniViewController = monsterBoxMiniView.Instance.GetComponent<MonsterBoxViewController>();
        monsterBoxMiniViewController.ButtonUpEvent = OnPressedMonster;
        monsterBoxMiniViewController.SortFinishedEvent = OnFinishedSortMonsterBox;

        leftMonsterIconAndTribe = leftMonsterIconPrefab.Instance.GetComponent<MonsterIconAndTribeController>();
        rightMonsterIconAndTribe = rightMonsterIconPrefab.Instance.GetComponent<MonsterIconAndTribeController>();

        couplingCheckViewController = couplingCheckView.Instance.GetComponent<MonsterCouplingCheckViewController>();

        base.Awake ();
    }

    public void SetMonsterCouplingDirectionViewController(MonsterCouplingDirectionViewController view) {
        couplingDirectionViewController = view;
    }

    /// <summary>
    /// Clears both slots, then asks PlayerManager whether this monster may take the left slot; if
    /// not, it goes right.
    /// </summary>
    public void SetCouplingFirstSelectMonster(InventoryModel monster) {
        ResetAllMonsterIcon();
        if( AbstractManager<PlayerManager>.GetInstance().CanSelectCouplingLeftMonster(monster.PrimaryID) )
        {
            firstMonsterSelectType = eMonsterCouplingSelectType.Left;
        } else
        {
            firstMonsterSelectType = eMonsterCouplingSelectType.Right;
        }
        SetMonster(monster, firstMonsterSelectType);
    }

    /// <summary>
    /// Stores the monster in the chosen slot and swaps that slot's empty placeholder for the filled
    /// icon; any other value, such as Count, changes nothing.
    /// </summary>
    void SetMonster(InventoryModel monster, eMonsterCouplingSelectType selectType) {
        switch( selectType ) {
        case eMonsterCouplingSelectType.Left:
            leftMonster = monster;
            leftMonsterIconAndTribe.SetMonster(monster.Instance);
            leftMonsterEmptyIcon.SetActive(false);
            leftMonsterIconAndTribe.gameObject.SetActive( true );
            break;
        case eMonsterCouplingSelectType.Right:
            rightMonster = monster;
            rightMonsterIconAndTribe.SetMonster(monster.Instance);
            rightMonsterEmptyIcon.SetActive(false);
            rightMonsterIconAndTribe.gameObject.SetActive( true );
            break;
        default:
            break;
        }
    }

    void ResetAllMonsterIcon() {
        ResetLeftMonsterIcon();
        ResetRightMonsterIcon();
    }


    void ResetLeftMonsterIcon() {
        leftMonsterEmptyIcon.SetActive(true);
        leftMonsterIconAndTribe.gameObject.SetActive(false);
        leftMonster = null;
    }

    void ResetRightMonsterIcon() {
        rightMonsterEmptyIcon.SetActive(true);
        rightMonsterIconAndTribe.gameObject.SetActive(false);
        rightMonster = null;
    }

    /// <summary>
    /// Clears only the slot opposite the first selection, so the fixed monster stays in place.
    /// </summary>
    void ResetSecondSelectMonsterIcon(eMonsterCouplingSelectType firstSelectType) {
        if( firstSelectType == eMonsterCouplingSelectType.Left) {
            ResetRightMonsterIcon();
        }
        else {
            ResetLeftMonsterIcon();
        }
    }

    /// <summary>
    /// Dereferences the first monster, so SetCouplingFirstSelectMonster must have run; if that
    /// monster is still owned, the box is shaded again for it.
    /// </summary>
    void OnFinishedSortMonsterBox() {
        // Back from the coupling's result, the first monster is gone: the first select shows again.
        InventoryModel first = firstMonsterSelectType == eMonsterCouplingSelectType.Left ? leftMonster : rightMonster;
        if( AbstractManager<PlayerManager>.GetInstance().GetInventoryMonster(first.PrimaryID) == null ) {
            navigationController.Pop();
            return;
        }
        UnfocusMonsterIcon();
    }

    void UnfocusMonsterIcon() {
        foreach( MonsterCellController cell in monsterBoxMiniViewController.CellDictByInventoryIDs.Values) {
            // Builds the pair in left, right order: the fixed monster keeps its slot and the
            // cell's monster fills the other. For example, a first monster on Right with ID 7 and
            // a cell with ID 3 give (3, 7).
            int leftId = firstMonsterSelectType == eMonsterCouplingSelectType.Left ? leftMonster.PrimaryID : cell.CellMonster.PrimaryID;
            int rigthId = firstMonsterSelectType == eMonsterCouplingSelectType.Right ? rightMonster.PrimaryID : cell.CellMonster.PrimaryID;

            if( AbstractManager<PlayerManager>.GetInstance().CanSelectCouplingPartner(leftId, rigthId) ) {
                cell.UnfocusedDisabled();
            }
            else {
                cell.UnfocusedEnabled();
            }
        }
    }

    void OnPressedMonster(int tagID, MonsterCellController monster) {
        if( firstMonsterSelectType == eMonsterCouplingSelectType.Left )
        {
            // Monster IDs are looked up in left, right order. A null result means the pair has no
            // coupling, so the press is ignored with no sound and no slot change.
            coupleMaster = AbstractManager<PlayerManager>.GetInstance().GetCoupleMaster(leftMonster.MonsterID, monster.CellMonster.MonsterID);
        } else
        {
            coupleMaster = AbstractManager<PlayerManager>.GetInstance().GetCoupleMaster(monster.CellMonster.MonsterID, rightMonster.MonsterID);
        }
        if( coupleMaster == null ) {
            return;
        }

        eMonsterCouplingSelectType selectType = eMonsterCouplingSelectType.Right;
        if( firstMonsterSelectType == eMonsterCouplingSelectType.Right )
        {
            selectType = eMonsterCouplingSelectType.Left;
        }
        SetMonster(monster.CellMonster, selectType);

        AbstractManager<SoundManager>.GetInstance().PlayDecide();


        // Experience caps come from the masters named by the couple entry, while current
        // experience comes from the slot monsters.
        MonsterModelMaster left = PlayerManager.GetMonsterMaster(coupleMaster.LeftMonsterID);
        MonsterModelMaster right = PlayerManager.GetMonsterMaster(coupleMaster.RightMonsterID);

        // Each parent's experience is capped at its max, so the ratio cannot exceed 1 when the
        // maxima are positive. Example: left max 100 with 150 exp counts as 100, and right max 200
        // with 50 exp counts as 50, so 150 / 300 gives 0.5.
        int leftExp = left.PlayeredModel.MaxExp < leftMonster.Exp ? left.PlayeredModel.MaxExp : leftMonster.Exp;
        int rightExp = right.PlayeredModel.MaxExp < rightMonster.Exp ? right.PlayeredModel.MaxExp : rightMonster.Exp;
        int totalNow = leftExp + rightExp;
        int totalMax = left.PlayeredModel.MaxExp + right.PlayeredModel.MaxExp;
        float ratio = Mathf.Min( (Utility.RoundUp( (float)totalNow/ (float)totalMax, 3) ) , 1000 );

        // The ratio is scaled by the master's correction value and cast to int: 0.5 with a
        // correction of 80 gives 40. Results below 1 are raised to 1.
        successProbability = (int)Utility.RoundUp(ratio * coupleMaster.CorrectionValue, 3);

        if ( successProbability < 1) {
            successProbability = 1;
        }

        // Both handlers are set again on every press, before the view is shown.
        couplingCheckViewController.SetPositiveButtonHandler(OnPressedCheckDialogPositiveButton);
        couplingCheckViewController.SetNegativeButtonHandler(OnPressedCheckDialogNegativeButton);

        couplingCheckViewController.SetCouplingData(
            leftMonster.Instance,
            rightMonster.Instance,
            coupleMaster.Price,
            successProbability
            );

        couplingCheckViewController.Show(null);

        isShowingCheckView = true;
    }

    /// <summary>
    /// Continues into the post only after the dialog has finished hiding; the cover stays on until
    /// an error, Cancel or Show turns it off.
    /// </summary>
    void OnPressedCheckDialogPositiveButton() {
        couplingCheckViewController.Hide(PushCouplingDirectionView);
        colliderCover.SetActive(true);
    }

    /// <summary>
    /// Declining clears the partner slot so another cell can be pressed.
    /// </summary>
    void OnPressedCheckDialogNegativeButton() {
        couplingCheckViewController.Hide(OnFinishedHideCheckView);
        ResetSecondSelectMonsterIcon(firstMonsterSelectType);
    }

    /// <summary>
    /// Clears the dialog flag itself, since this method is the Hide callback. With no usable ticket
    /// the ID keeps its previous value, but GetCouplingErrorType then returns an error before any
    /// post.
    /// </summary>
    void PushCouplingDirectionView() {
        OnFinishedHideCheckView();

        List<InventoryModel> tickets = AbstractManager<PlayerManager>.GetInstance().GetUsableMaterialMonsterList(COUPLING_TICKET_ID);
        if( 0 < tickets.Count ) {
            couplingTickerPrimaryId = tickets[0].PrimaryID;
        }

        Retry();
    }

    /// <summary>
    /// Validates first and sends the post only when there is no error. The number of favorite
    /// ticket monsters is recorded before the post so Success can compare against it. Each error
    /// path shows a dialog and removes the cover.
    /// </summary>
    protected override void Retry() {
        eCouplingErrorType type = GetCouplingErrorType();

        switch( type )
        {
        case eCouplingErrorType.None:
            favoriteTicketMonsterCount = AbstractManager<PlayerManager>.GetInstance().GetFavoriteMonsterCount(COUPLING_TICKET_ID);
            MonsterCombinationPost post = new MonsterCombinationPost();
            post.SetCoupling(
                leftMonster.PrimaryID,
                rightMonster.PrimaryID,
                couplingTickerPrimaryId
                );
            post.OnReceivedResponseEvent = OnReceivedPostResult;

            WWWPost(post, post);
            break;
        case eCouplingErrorType.ShortOfGold:
            StartCoroutine(ShowErrorDialog(AbstractManager<LocalizedTextManager>.GetInstance().GetText("COUPLING_ERROR_GOLD")));
            colliderCover.SetActive(false);
            break;
        case eCouplingErrorType.ShortOfTicket:
            StartCoroutine(ShowErrorDialog(AbstractManager<LocalizedTextManager>.GetInstance().GetText("COUPLING_ERROR_TICKET")));
            colliderCover.SetActive(false);
            break;
        case eCouplingErrorType.ShortOfUsableTicket:
            StartCoroutine(ShowErrorDialog(AbstractManager<LocalizedTextManager>.GetInstance().GetText("COUPLING_ERROR_USABLE_TICKET")));
            colliderCover.SetActive(false);
            break;
        case eCouplingErrorType.NotFoundChild:
            StartCoroutine(ShowErrorDialog(AbstractManager<LocalizedTextManager>.GetInstance().GetText("COUPLING_ERROR_CHILD_NOT_FOUND")));
            colliderCover.SetActive(false);
            break;
        }
    }

    enum eCouplingErrorType {
        None,
        ShortOfGold,
        ShortOfTicket,
        ShortOfUsableTicket,
        NotFoundChild,
    }

    /// <summary>
    /// The checks run in this order and the first failure is returned: gold against price, owned
    /// tickets, usable tickets, then the child master.
    /// </summary>
    eCouplingErrorType GetCouplingErrorType() {
        PlayerManager playerManager = AbstractManager<PlayerManager>.GetInstance();

        // gold check
        if( playerManager.PlayerModel.Gold < coupleMaster.Price ) {
            return eCouplingErrorType.ShortOfGold;
        }

        // limited material check(is not include favorite use ids)
        int haveTicketsCount = playerManager.GetHaveMonsterCount( COUPLING_TICKET_ID );
        if( haveTicketsCount <= 0 ) {
            return eCouplingErrorType.ShortOfTicket;
        }

        // usable ids check
        List<InventoryModel> usableTickets = playerManager.GetUsableMaterialMonsterList(COUPLING_TICKET_ID);
        if( usableTickets.Count <= 0 ) {
            return eCouplingErrorType.ShortOfUsableTicket;
        }

        MonsterModelMaster masterChild = PlayerManager.GetMonsterMaster(coupleMaster.ChildMonsterID);
        // A child master whose ID differs from the requested one counts as not found.
        if( masterChild.ID != coupleMaster.ChildMonsterID ) {
            return eCouplingErrorType.NotFoundChild;
        }

        return eCouplingErrorType.None;
    }

    /// <summary>
    /// Builds the dialog now but shows it one frame later; pressing OK clears the partner slot.
    /// </summary>
    IEnumerator ShowErrorDialog(string message) {
        DialogBuilder builder = new DialogBuilder();
        builder.SetMessage(message);
        builder.SetPositiveButton(AbstractManager<LocalizedTextManager>.GetInstance().GetText("OK_TEXT") , () => {
            ResetSecondSelectMonsterIcon(firstMonsterSelectType);
        });

        yield return null;

        AbstractManager<DialogManager>.GetInstance().ShowDialog(builder);
    }


    /// <summary>
    /// Clears the partner slot and the cover.
    /// </summary>
    protected override void Cancel() {
        ResetSecondSelectMonsterIcon(firstMonsterSelectType);
        colliderCover.SetActive(false);
    }

    /// <summary>
    /// Applies the server's gold and monster list, then restores the favorite count of tickets.
    /// </summary>
    protected override void Success(WWWReceivedBaseModel received) {
        MonsterCombinationReceived resData = received as MonsterCombinationReceived;

        PlayerManager playerManager = AbstractManager<PlayerManager>.GetInstance();

        // consume
        playerManager.PlayerModel.Gold = resData.Gold;
        playerManager.PlayerModel.UpdateInventoryMonsterList(resData.MonsterList, true);

        // addtional process for favorite setting          
        int currentFavoriteTicketMonsterCount = playerManager.GetFavoriteMonsterCount(COUPLING_TICKET_ID);
        // If fewer tickets are favorites than before the post, that many usable tickets from the
        // front of the list are added as favorites. Example: 3 favorites before and 2 after give a
        // difference of 1, so usable ticket 0 is marked.
        int diffFavoriteTicketMonsterCount = favoriteTicketMonsterCount - currentFavoriteTicketMonsterCount;
        if( 0 < diffFavoriteTicketMonsterCount ) {
            List<InventoryModel> usableTickets = playerManager.GetUsableMaterialMonsterList(COUPLING_TICKET_ID);
            if( 0 < usableTickets.Count ) {
                for( int i=0; i < diffFavoriteTicketMonsterCount; ++i ) {
                    playerManager.PlayerModel.FavoriteMonsterPrimaryIds.Add( usableTickets[i].PrimaryID );
                }
            }
        }

        AbstractManager<AdManager>.GetInstance().Ltv(20);

        // Data is saved before the direction coroutine starts.
        playerManager.Save();

        StartCoroutine( DirectionViewTask( resData.IsSuccess ) );
    }

    /// <summary>
    /// Stops without pushing if no couple master is set. Otherwise it waits for the child asset,
    /// hands the parents, result, master and probability to the direction view, and pushes it.
    /// </summary>
    IEnumerator DirectionViewTask(bool isSuccess) {

        if( coupleMaster == null ) {
            yield break;
        }
        GameObject childInstance = null;
        yield return StartCoroutine( MonsterAssetFactory.LoadMonsterAssetTask( coupleMaster.ChildMonsterID, (GameObject obj) => childInstance = obj ) );
        couplingDirectionViewController.StartCouplingDirection(
            leftMonster.Instance,
            rightMonster.Instance, 
            coupleMaster,
            isSuccess,
            childInstance,
            successProbability 
            );
        navigationController.Push( couplingDirectionViewController );

    }

    /// <summary>
    /// Clears the cover and shows this view and the box with the same callback; ShowUpdate finishes
    /// at once.
    /// </summary>
    public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0) {
        colliderCover.SetActive(false);
        base.Show(finishedEvent, hashTag);
        monsterBoxMiniViewController.Show(finishedEvent, hashTag);
    }

    protected override void ShowUpdate(float deltaTime) {
        ShowFinish();
    }

    /// <summary>
    /// Asks the check view to hide, which clears isShowingCheckView when done; HideTask waits for
    /// that before hiding the box.
    /// </summary>
    public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0) {
        couplingCheckViewController.Hide(OnFinishedHideCheckView);
        StartCoroutine( HideTask( finishedEvent ) );
    }

    IEnumerator HideTask(FinishedHideDelegate finishedEvent) {
        while( isShowingCheckView ) {
            yield return null;
        }

        // Once the box is hidden, the partner slot is cleared and HideFinish runs; base.Hide
        // starts right after the box's hide begins.
        monsterBoxMiniViewController.Hide(() => {
            ResetSecondSelectMonsterIcon(firstMonsterSelectType);
            HideFinish();
        }, 0 );

        base.Hide(finishedEvent, 0);
    }

    void OnFinishedHideCheckView() {
        isShowingCheckView = false;
    }
}
