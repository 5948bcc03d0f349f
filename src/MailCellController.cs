/*
 * One row in the mail list scroll view. SetMailInfo stores the mail record, which is read back
 * through Master, and writes the title, message, expiry time and reward icon. Show and Hide pair
 * the base scroll-cell behaviour with the start and end animations. The view controller calls
 * EnableNewMark after SetMailInfo when the mail id is not in the player's saved list.
 */
using UnityEngine;

public class MailCellController : UIScrollCellController
{
    [SerializeField]
	private tk2dTextMesh titleText;
	
    [SerializeField]    
    private tk2dTextMesh descText;

    [SerializeField]
    private ItemSpriteController itemSprite;

    [SerializeField]
    private RemainingTimeTextController timeTextController;

    [SerializeField]
    private GameObject newMark;

    private GetMailListReceived.Mail mailMaster = null;
    public GetMailListReceived.Mail Master { get { return this.mailMaster; } }

    private AnimatorPlayer animatorPlayer = null;

    protected override void Awake()
    {
        // Cached once here; Show and Hide play their animations through it.
        this.animatorPlayer = this.gameObject.GetComponent<AnimatorPlayer>();
        base.Awake();
    }

    public void SetMailInfo(GetMailListReceived.Mail master)
    {
        this.mailMaster = master;
        // Cleared on every fill because the view takes these cells from a pool and reuses them;
        // EnableNewMark sets it again when needed.
        this.newMark.SetActive(false);

        this.SetReward(master);
        this.titleText.text = master.Title;        
        this.descText.text = master.Message;
        this.timeTextController.SetStandardDateTime(master.LimitDateTime);
    }

    private void SetReward(GetMailListReceived.Mail master)
    {
        if(0 < master.MissionPoint) {
            this.itemSprite.SetItemType(ItemSpriteController.ItemType.MissionPoint);
        }
        if(0 < master.Gold) {
            this.itemSprite.SetItemType(ItemSpriteController.ItemType.Gold);
        }
        if(0 < master.MonsterID) {
            this.itemSprite.SetItemType(ItemSpriteController.ItemType.Monster);
        }
        if(0 < master.StoneNum) {
            this.itemSprite.SetItemType(ItemSpriteController.ItemType.Stone);
        }
        if (0 < master.TicketMastersId && 0 < master.TicketValue)
        {
            this.itemSprite.SetTicketIcon(ItemSpriteController.ItemType.Ticket, master.TicketMastersId);
        }
    }

    public override void Show()
    {
        this.gameObject.SetActive(true);
        base.Show();
        // The cell is placed at x = ScreenWidthPerMeter after it is activated and before the start
        // animation plays.
        this.gameObject.transform.SetX(ApplicationManager.ScreenWidthPerMeter);
        this.animatorPlayer.Play((int)UIScrollCellController.CellAnimation.Start);
    }

    public override void Hide()
    {
        base.Hide();
        this.animatorPlayer.Play((int)UIScrollCellController.CellAnimation.End);
    }

    public void EnableNewMark()
    {
        this.newMark.SetActive(true);
    }
}
