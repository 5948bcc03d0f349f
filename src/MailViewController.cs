/*
 * Screen that lists the player's mail and opens one mail at a time. Show calls Retry, which posts
 * a mail-list request. Success rebuilds up to 50 pooled cells and hands them to the cell
 * scheduler; ShowUpdate waits until isLoading clears and the scheduler reports done, then reveals
 * the cells and finishes the show. Pressing a cell stores it in openMailCell and posts a per-mail
 * request through a separate client; OnSuccessedMail grants the reward in the local player model,
 * saves, shows a dialog and removes the cell. Hide returns every cell to the pool.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MailViewController : UIConnectionViewController
{
    /// <summary>
    /// Compared against the numeric r.ItemType in OnSuccessedMail through a cast; values outside 1
    /// to 5 take the default branch there.
    /// </summary>
    private enum eMailItemType : int{
        Stone = 1,
        Gold,
        MissionCoin,
        Monster,
        Ticket
    }

    [SerializeField]
    private GameObject mailCellPrefab;

    [SerializeField]
    private UIScrollViewController scrollView;

    [SerializeField]
    private tk2dTextMesh mailCount;

    private CellScheduler cellScheduler = null;
    private List<UIScrollCellController> mailList = null;
    /// <summary>
    /// Set by Retry and cleared only after a non-empty list has been built; while it is set,
    /// ShowUpdate returns without doing anything.
    /// </summary>
    private bool isLoading = false;

    /// <summary>
    /// Kept apart from the base connection so that opening a mail has its own retry and success
    /// handlers.
    /// </summary>
    private ConnectionClient mailClient = null;

    protected override void Awake()
    {
        this.mailClient = new ConnectionClient();

        this.cellScheduler = this.gameObject.ReliableGetComponent<CellScheduler>();
        // Registers the cell prefab under the MailCell tag; Success takes cells from this pool,
        // and OnSuccessedMail and Hide give them back.
        AbstractManager<PoolManager>.Instance.AddPool(PoolManager.ePoolTags.MailCell, this.mailCellPrefab, 10);

        this.mailList = new List<UIScrollCellController>();
        // Releasing a press on a cell opens that mail.
        this.scrollView.OnUpCellHandler = new Action<UIScrollCellController>(this.OnPressedMail);

        base.Awake();
    }

    protected override void Retry()
    {
        // Holds ShowUpdate back until Success has built the list.
        this.isLoading = true;

        var postModel = new GetMailListPost();
        postModel.OnReceivedResponseEvent = this.OnReceivedPostResult;
        this.WWWPost(postModel, postModel);
    }

    protected override void Cancel()
    {
    }

    protected override void Success(WWWReceivedBaseModel received)
    {
        GetMailListReceived r = received as GetMailListReceived;
        // An empty reply shows a dialog whose button pops this view. The old cells and isLoading
        // are left untouched on this path, so ShowUpdate keeps returning early.
        if(r.Mails.Count == 0) {
            this.ShowDontExistsMail();
        }
        else {
            this.scrollView.RemoveAll();
            this.mailList.Clear();

            // Mail ids already held in the player model. A mail whose id is missing from this map
            // gets the new mark; a null map marks none.
            SerializableDictionary<int, GetMailListReceived.Mail> hasMailList = AbstractManager<PlayerManager>.Instance.PlayerModel.HasMailList;

            // At most 50 cells are built. For example, 73 mails builds 50 cells, and the count
            // label shows 50.
            int mailMax = Mathf.Min(50, r.Mails.Count);
            for(int i = 0; i < mailMax; i++) {
                GetMailListReceived.Mail mail = r.Mails[i];

                GameObject mailObj = AbstractManager<PoolManager>.Instance.GetPoolingObject(PoolManager.ePoolTags.MailCell);
                MailCellController cell = mailObj.GetComponent<MailCellController>();
                cell.SetMailInfo(mail);

                if(hasMailList != null && !hasMailList.ContainsKey(mail.MailID)) {
                    cell.EnableNewMark();
                }

                this.scrollView.AddCell(cell);
                this.mailList.Add(cell);
            }

            this.mailCount.text = string.Format(LocalizedTextManager.GetLocalizedText("MAIL_COUNT"), mailMax);
            // Cleared before scheduling, so ShowUpdate starts polling the scheduler on its next
            // call.
            this.isLoading = false;
            this.cellScheduler.Scheduling(this.mailList);
        }

        // Runs after both the empty and the non-empty result.
        AbstractManager<TitleManager>.Instance.RePushPlayingInfo();
    }

    private void ShowDontExistsMail()
    {
        var dialog = new DialogBuilder();
        dialog.SetMessage(LocalizedTextManager.GetLocalizedText("NOT_EXISTS_MAIL"));
        dialog.SetPositiveButton(AbstractManager<LocalizedTextManager>.Instance.GetText("OK_TEXT"), delegate() {
            this.navigationController.Pop();
        });			
        AbstractManager<DialogManager>.Instance.ShowDialog(dialog);
    }

    private MailCellController openMailCell = null;
    /// <summary>
    /// The pressed cell stays in openMailCell until OnSuccessedMail clears it; OnRetryMail reads
    /// its mail id.
    /// </summary>
    private void OnPressedMail(UIScrollCellController cell)
    {
        var mailCell = cell as MailCellController;
        this.openMailCell = mailCell;
        this.OnRetryMail();
    }

    private void OnSuccessedMail(WWWReceivedBaseModel received)
    {
        GetMailInfoReceived r = received as GetMailInfoReceived;

        var dialog = new DialogBuilder();
        // The callback runs when the button is pressed, after the cell has already been removed
        // further down, so a list emptied by this open then shows the no-mail dialog.
        dialog.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), delegate() {
            if(this.scrollView.GetCellCount() == 0) {
                this.ShowDontExistsMail();
            }
        });
        string message = string.Empty;
        switch ((eMailItemType)r.ItemType)
        {
            case eMailItemType.MissionCoin:
                message = string.Format(LocalizedTextManager.GetLocalizedText("ITEM_BONUS_MISSION_POINT"), r.Count) + "<br>";
                // Rewards are added to the local model here and written out by the Save call after
                // the switch.
                AbstractManager<PlayerManager>.Instance.PlayerModel.MissionPoint += r.Count;
                break;

            case eMailItemType.Gold:
                message = string.Format(LocalizedTextManager.GetLocalizedText("ITEM_BONUS_GOLD"), r.Count) + "<br>";
                AbstractManager<PlayerManager>.Instance.PlayerModel.Gold += r.Count;
                break;

            case eMailItemType.Stone:
                message = string.Format(LocalizedTextManager.GetLocalizedText("ITEM_BONUS_STONE"), r.Count) + "<br>";
                AbstractManager<PlayerManager>.Instance.PlayerModel.Jewel += r.Count;
                break;

            case eMailItemType.Monster:
                int monsterMastersId;
                // MonsterID is a comma-separated list, and only the first entry names the monster;
                // for example, "12,7" uses 12. An unparsable first entry shows the unknown-monster
                // text. Nothing is added to the local model for monsters.
                string[] monsterIds = r.MonsterID.Split(',');
                if (int.TryParse(monsterIds[0], out monsterMastersId))
                {
                    message = PlayerManager.GetMonsterMaster(monsterMastersId).Name + "<br>";
                }
                else
                {
                    message = LocalizedTextManager.GetLocalizedText("ITEM_BONUS_UNKOWN_MONSTER") + "<br>";
                }
                break;

            case eMailItemType.Ticket:
                // For tickets, r.Count is used as the ticket master id, both for the name and for
                // AddTicket, with TicketValue as the amount.
                message = AbstractManager<PlayerManager>.Instance.GetTicket(r.Count).Name + "<br>";
                AbstractManager<PlayerManager>.Instance.AddTicket(r.Count, r.TicketValue);
                break;

            default:
                // Fixed label, not taken from the localized text.
                message = "アイテム<br>";
                break;
        }

        message += AbstractManager<LocalizedTextManager>.Instance.GetText("MAIL_OPEN_SUCCESS");
        AbstractManager<PlayerManager>.Instance.Save();

        dialog.SetMessage(message);
        AbstractManager<DialogManager>.Instance.ShowDialog(dialog);

        // The cell goes back to the pool and out of both lists, then the label is recounted from
        // the scroll view, so it drops by one.
        AbstractManager<PoolManager>.Instance.ReturnPoolingObject((int)PoolManager.ePoolTags.MailCell, this.openMailCell.gameObject);
        this.scrollView.Remove(this.openMailCell);
        this.mailList.Remove(this.openMailCell);
        this.mailCount.text = string.Format(LocalizedTextManager.GetLocalizedText("MAIL_COUNT"), this.scrollView.GetCellCount());
        AbstractManager<TitleManager>.Instance.SubtractionMailCount();

        this.openMailCell = null;
    }

    private void OnRetryMail()
    {
        // Does nothing when no cell is stored.
        if(this.openMailCell != null) {
            var postModel = new GetMailInfoPost();
            postModel.SetMailID(this.openMailCell.Master.MailID);
            postModel.OnReceivedResponseEvent = new WWWPostBaseModel.ResponseHandler(this.mailClient.OnReceivedPostResult);

            // Registers itself as the retry handler, so a retry posts again for the same stored
            // mail id.
            this.mailClient.OnRetryEvent = new Action(this.OnRetryMail);
            this.mailClient.OnSuccessEvent = new  Action<WWWReceivedBaseModel>(this.OnSuccessedMail);
            this.mailClient.WWWPost(postModel, postModel);
        }
    }

    public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
    {
        base.Show(finishedEvent, hashTag);
        // Every show asks the server for the list again.
        this.Retry();
    }

    protected override void ShowUpdate(float deltaTime)
    {
        if(this.isLoading == true) {
            return;
        }

        // A true result from UpdateCells means the schedule is done. All cells are then forced
        // active and reset to white before the show finishes.
        if(this.cellScheduler.UpdateCells()) {

            foreach(var cell in this.mailList) {
                cell.gameObject.SetActive(true);
                var color = cell.GetComponent<tk2dSpriteAndTextColor>();
                if (color != null)
                {
                    color.SpriteColor = Color.white;
                    color.TextColor = Color.white;
                }
            }
            this.ShowFinish();
        }

        base.ShowUpdate(deltaTime);
    }

    public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
    {
        base.Hide(finishedEvent, hashTag);

        // On every hide, cells leave the scroll view and return to the pool, so the next Show
        // rebuilds them from the server reply.
        this.scrollView.RemoveAll();
        foreach(var cell in this.mailList) {
            AbstractManager<PoolManager>.Instance.ReturnPoolingObject((int)PoolManager.ePoolTags.MailCell, cell.gameObject);
        }
        this.mailList.Clear();

        this.HideFinish();
    }
}
