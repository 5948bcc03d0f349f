/*
 * Drives one scroll cell of a scout offer list. SetMonsterData builds a display monster from the
 * offer, fills name, icon and price, picks a countdown or the sold-out text, then switches frame
 * and mark for campaign monsters, where a campaign's end can shorten the countdown. Awake hooks
 * the delete button once, while the icon button is hooked in OnEnable and unhooked in OnDisable,
 * only after SetMonsterData has found the icon controller. Presses go out through the two public
 * callbacks.
 */
using UnityEngine;

public class ScoutCellController : UIScrollCellController
{
    private const float AnimationTime = 0.1f;

    public enum eScoutState
    {
        None,
        Sell,
        SoldOut
    }

    [SerializeField]
    private tk2dTextMesh monsterName = null;
    [SerializeField]
    private UISubViewPrefab monsterIcon = null;
    [SerializeField]
    private tk2dTextMesh monsterPrice = null;
    [SerializeField]
    private tk2dTextMesh remainingText = null;
    [SerializeField]
    private RemainingTimeTextController remainingTimeText = null;
    [SerializeField]
    private tk2dButtonPhysics2D deleteButton = null;

    [SerializeField]
    private GameObject campaignMark = null;

    [SerializeField]
    private tk2dBaseSprite baseSprite = null;

    /// <summary>
    /// Both are read from components on this object in Awake.
    /// </summary>
    AnimatorPlayer animatorPlayer = null;

    tk2dSpriteAndTextColor colorScript = null;

    ScoutListReceived.ScoutMonster scoutMonster = null;
    public ScoutListReceived.ScoutMonster ScoutMonster { get { return scoutMonster; } }

    MonsterModel monster = null;
    public MonsterModel MonsterInstance { get { return monster; } }

    /// <summary>
    /// Frame sprite names; the yellow one marks a monster under a scout campaign.
    /// </summary>
    private const string DefaultName = "h_monster_board_M_name";
    private const string CampaignName = "h_monster_board_name_yellow";

    /// <summary>
    /// Raised with the row's offer when its monster icon is pressed, and with the cell itself when
    /// its delete button is pressed, so the listener can tell which row acted.
    /// </summary>
    public System.Action<ScoutListReceived.ScoutMonster> OnPressedIconEvent;
    public System.Action<ScoutCellController> OnPressedCancel;

    bool isExpiration = false;
    public bool IsExpiration { get { return isExpiration; } }

    public void SetMonsterData(ScoutListReceived.ScoutMonster scout)
    {
        this.scoutMonster = scout;
        MonsterModelMaster masterData = PlayerManager.GetMonsterMaster(scout.MonsterID);
        // Builds a display model from the offer's monster ID, exp, plus and skill rank; the two
        // other arguments are fixed at 0.
        this.monster = AbstractFactory<MonsterFactory>.GetInstance().BuildMonsterModel(
            scout.MonsterID,
            scout.Exp,
            scout.Plus,
            0,
            scout.SkillRank,
            0
        );
        this.monsterName.text = masterData.Name;

        // Set here rather than in Awake, so OnEnable can hook the icon button only after the first
        // SetMonsterData call.
        this.monsterIconController = this.monsterIcon.Instance.GetComponent<MonsterIconAndOptionsController>();
        monsterIconController.SetMonsterData(monster,eMonsterSortType.Level, true, false);

        this.monsterPrice.text = scout.Price.ToString();
        isExpiration = false;
        // The countdown normally ends one day before the offer's limit. Once server time passes
        // that point the offer counts as expired and the target moves to the limit itself; a limit
        // at noon on the 10th counts down to noon on the 9th, then expires.
        System.DateTime displayClosePeriod = scout.LimitDateTime.AddDays(-1);
        if ((displayClosePeriod) < AbstractManager<PlayerManager>.GetInstance().PlayerModel.ServerTimeFromDateTime)
        {
            isExpiration = true;
            displayClosePeriod = scout.LimitDateTime;
        }
        // Only an offer in state 1 that has not expired gets a countdown; any other state, or an
        // expired offer, shows sold out.
        if (scout.State == 1 && !isExpiration)
        {
            remainingText.gameObject.SetActive(true);
            remainingTimeText.SetStandardDateTime(displayClosePeriod);
        }
        else
        {
            Purchased();
        }
        //キャンペーン中の場合に下地とマークを表示する
        if (AbstractManager<PlayerManager>.GetInstance().ActiveCampaigns.ScoutCampaigns.ContainsKey(scout.MonsterID))
        {
            //キャンペーンの終了期限を算出
            System.DateTime campaginClosePeriod = AbstractManager<PlayerManager>.GetInstance().ActiveCampaigns.ScoutCampaigns[scout.MonsterID].CloseDate;
            // The earlier of the two ends wins. For example, an offer shown until the 10th under a
            // campaign closing on the 8th counts down to the 8th. A row that already shows sold out
            // keeps its sold-out text.
            if (campaginClosePeriod < displayClosePeriod && scout.State == 1 && !isExpiration)
            {
                displayClosePeriod = AbstractManager<PlayerManager>.GetInstance().ActiveCampaigns.ScoutCampaigns[scout.MonsterID].CloseDate;
                remainingTimeText.SetStandardDateTime(displayClosePeriod);
            }
            // The campaign frame and mark show whatever the offer's state is.
            baseSprite.SetSprite(baseSprite.GetSpriteIdByName(CampaignName));
            campaignMark.SetActive(true);
        }
        else
        {
            baseSprite.SetSprite(baseSprite.GetSpriteIdByName(DefaultName));
            campaignMark.SetActive(false);
        }
    }
    /// <summary>
    /// Hides the remaining-time label and puts the localized sold-out text in its place; callable
    /// from outside as well as from SetMonsterData.
    /// </summary>
    public void Purchased()
    {
        remainingText.gameObject.SetActive(false);
        remainingTimeText.SetDiableText(AbstractManager<LocalizedTextManager>.GetInstance().GetText("SCOUT_SOLD_OUT"));
    }


    protected override void Awake()
    {
        base.Awake();
        this.animatorPlayer = this.GetComponent<AnimatorPlayer>();
        // Hashes are set from the animator player's own tag names before Show can play a clip.
        animatorPlayer.SetHashes(animatorPlayer.TagNames);
        this.colorScript = this.gameObject.GetComponent<tk2dSpriteAndTextColor>();
        // Hooked once here, since Awake runs once per component, and not removed anywhere in this
        // class.
        this.deleteButton.ButtonPressedEvent += OnPressedDelete;
    }

    private void OnPressedIcon(tk2dButtonPhysics2D button)
    {
        if (OnPressedIconEvent != null)
        {
            OnPressedIconEvent(this.scoutMonster);
        }
    }

    MonsterIconAndOptionsController monsterIconController = null;
    /// <summary>
    /// Paired with OnDisable, so each enable adds the handler once and each disable removes it,
    /// keeping one subscription per active period.
    /// </summary>
    private void OnEnable()
    {
        if (monsterIconController != null)
        {
            if (monsterIconController.Button != null)
            {
                monsterIconController.Button.ButtonPressedEvent += OnPressedIcon;
            }
        }
    }

    protected override void OnDisable()
    {
        if (monsterIconController != null)
        {
            if (monsterIconController.Button != null)
            {
                monsterIconController.Button.ButtonPressedEvent -= OnPressedIcon;
            }
        }
        base.OnDisable();
    }

    private void OnPressedDelete(tk2dButtonPhysics2D button)
    {
        if (OnPressedCancel != null)
        {
            OnPressedCancel(this);
        }
    }

    public override void On()
    {
        base.On();
    }

    public override void Show()
    {
        // Activated before base.Show so the animator plays on an active object; the cell is then
        // placed at x = ScreenWidthPerMeter and the start clip plays.
        this.gameObject.SetActive(true);
        base.Show();
        gameObject.transform.SetX(ApplicationManager.ScreenWidthPerMeter);
        this.animatorPlayer.Play((int)CellAnimation.Start);
    }

    public override void Hide()
    {
        base.Hide();
    }

}
