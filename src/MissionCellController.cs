/*
 * Row in the mission list. SetMissionData resolves the mission's type through the player's other
 * masters to build the title. It then shows either the report-ready state or an achieve/need
 * counter, picks a banner by category, fills the reward, and chooses between a level label, a
 * days-left count and a today marker. The two lookup helpers search the daily, rank-up, event or
 * grade-certification table chosen by MissionTableType; one returns the type id used for the title
 * template, the other returns the whole entry for dungeon missions. Show and Hide add start and
 * end animations to the base cell behaviour.
 */
using UnityEngine;
using System;
using System.Linq;

public class MissionCellController : UIScrollCellController
{
    [SerializeField]
    private tk2dTextMesh missionTitleText;

    [SerializeField]
    private tk2dTextMesh rewardText;

    [SerializeField]
    private ItemSpriteController rewardSprite;

    [SerializeField]
    private GameObject remainingDateObject;
    
    [SerializeField]
    private tk2dTextMesh remainigDayText;
    
    [SerializeField]
    private GameObject todayDateObject;

    [SerializeField]
    private GameObject levelObject;

    [SerializeField]
    private GameObject newMark;

    [SerializeField]
    private GameObject clearMark;

    [SerializeField]
    private tk2dBaseSprite spriteType;
    
    [SerializeField]
    private GameObject enableReportObject;

    [SerializeField]
    private GameObject disableReportObject;

    [SerializeField]
    private tk2dTextMesh buttonText;

    [SerializeField]
    private tk2dTextMesh segmentName;

    [SerializeField]
    private GameObject dungeonLockParent;

    [SerializeField]
    private tk2dTextMesh dungeonLockText;

    private AnimatorPlayer animatorPlayer = null;

    private GetMissionListReceived.MissionMaster missionMaster = null;
    /// <summary>
    /// Holds the last record passed to SetMissionData; it is exposed read-only.
    /// </summary>
    public GetMissionListReceived.MissionMaster MissionMaster { get { return this.missionMaster; } }

    /// <summary>
    /// Indexed by master.Category cast to int, so Category must be 0 to 3.
    /// </summary>
    private readonly string[] missionTypeBannerNames = new string[] {
        "h_monster_board_name_red",
        "h_monster_board_name_yellow",
        "h_monster_board_name_blue",
        "h_monster_board_M_name",
    };

    protected override void Awake()
    {
        this.animatorPlayer = this.gameObject.GetComponent<AnimatorPlayer>();
        base.Awake();
    }

    /// <summary>
    /// Maps MissionTableType 1, 2 and 3 to the daily, rank-up and event tables, and any other value
    /// to the grade-certification table. It then returns that entry's MasterID for
    /// r.MissionMastersID. It returns 1 when the masters, the table or the key is missing, so such
    /// rows use type id 1's title template.
    /// </summary>
    private int GetMissionMastersID(GetMissionListReceived.MissionMaster r)
    {
        var master = AbstractManager<PlayerManager>.Instance.OtherMasters;
        if (master == null) { return 1; }

        if (r.MissionTableType == 1)
        {
            if (master.DailyMissionMasters != null && master.DailyMissionMasters.ContainsKey(r.MissionMastersID))
            {
                return master.DailyMissionMasters[r.MissionMastersID].MasterID;
            }
        }
        else if (r.MissionTableType == 2)
        {
            if (master.RankupMissionMasters != null && master.RankupMissionMasters.ContainsKey(r.MissionMastersID))
            {
                return master.RankupMissionMasters[r.MissionMastersID].MasterID;
            }
        }
        else if (r.MissionTableType == 3)
        {
            if (master.EventMissionMasters != null && master.EventMissionMasters.ContainsKey(r.MissionMastersID))
            {
                return master.EventMissionMasters[r.MissionMastersID].MasterID;
            }
        }
        else if (master.GradeCertificationMissionMasters != null)
        {
            if (master.GradeCertificationMissionMasters.ContainsKey(r.MissionMastersID))
            {
                return master.GradeCertificationMissionMasters[r.MissionMastersID].MasterID;
            }
        }
        return 1;
    }

    /// <summary>
    /// Makes the same table choice as GetMissionMastersID but returns the entry itself, or null
    /// when the masters, the table or the key is missing.
    /// </summary>
    private MissionTypeMaster GetDungeonMissionMaster(GetMissionListReceived.MissionMaster r)
    {
        var master = AbstractManager<PlayerManager>.Instance.OtherMasters;
        if (master == null) { return null; }

        if (r.MissionTableType == 1)
        {
            if (master.DailyMissionMasters != null && master.DailyMissionMasters.ContainsKey(r.MissionMastersID))
            {
                return master.DailyMissionMasters[r.MissionMastersID];
            }
        }
        else if (r.MissionTableType == 2)
        {
            if (master.RankupMissionMasters != null && master.RankupMissionMasters.ContainsKey(r.MissionMastersID))
            {
                return master.RankupMissionMasters[r.MissionMastersID];
            }
        }
        else if (r.MissionTableType == 3)
        {
            if (master.EventMissionMasters != null && master.EventMissionMasters.ContainsKey(r.MissionMastersID))
            {
                return master.EventMissionMasters[r.MissionMastersID];
            }
        }
        else
        {
            if (master.GradeCertificationMissionMasters != null && master.GradeCertificationMissionMasters.ContainsKey(r.MissionMastersID))
            {
                return master.GradeCertificationMissionMasters[r.MissionMastersID];
            }
        }
        return null;
    }

    public void SetMissionData(GetMissionListReceived.MissionMaster master)
    {
        this.missionMaster = master;
        var missionTypeMasters = AbstractManager<PlayerManager>.Instance.OtherMasters.MissionTypeMasters;
        int missionMastersId = GetMissionMastersID(master);
        // Reset first; only a special area the player cannot yet challenge turns it on below.
        this.dungeonLockParent.SetActive(false);
        if (missionTypeMasters.ContainsKey(missionMastersId))
        {
            var template = missionTypeMasters[missionMastersId].Name;
            // Type id 10 takes the dungeon path. The title template is formatted with the dungeon
            // name as its first argument and an empty string as its second.
            if (missionMastersId == 10)
            {
                var dungeonMissionMaster = GetDungeonMissionMaster(master);
                // The entry's DungeonType is cast to the dungeon enum and paired with DungeonID to
                // look up the dungeon.
                var dungeon = AbstractManager<PlayerManager>.Instance.GetDungeon((eDungeonTypeMaster)dungeonMissionMaster.DungeonType, dungeonMissionMaster.DungeonID);
                if (dungeon != null)
                {
                    this.missionTitleText.text = string.Format(template, dungeon.Name, string.Empty);

                    var area = AbstractManager<PlayerManager>.Instance.GetArea(dungeon.AreaMastersID, dungeon.DungeonType);
                    var specialArea = area as SpecialAreaModelMaster;
                    // Only a special area carries an experience gate. When the player's Exp cannot
                    // challenge it, the lock shows SKILL_RANK_TEXT followed by the rank computed
                    // from LowerChallengeExp.
                    if (specialArea != null)
                    {
                        if (!specialArea.CanChallenge(AbstractManager<PlayerManager>.Instance.PlayerModel.Exp))
                        {
                            this.dungeonLockParent.SetActive(true);
                            int playerRank = AbstractManager<PlayerManager>.Instance.PlayerModel.CalcPlayerRank(specialArea.LowerChallengeExp);
                            this.dungeonLockText.text = LocalizedTextManager.GetLocalizedText("SKILL_RANK_TEXT") + playerRank;
                        }
                    }
                }
                else
                {
                    // When no dungeon is found, a fixed localized event title is used instead.
                    this.missionTitleText.text = AbstractManager<LocalizedTextManager>.Instance.GetText("DUNGEON_EVENT");
                }

            }
            else if (template.Contains("{0:"))
            {
                // Reached only when the template contains a "{0:" format item, which is then
                // filled with NeedValue; templates without one are shown unchanged.
                this.missionTitleText.text = string.Format(template, master.NeedValue);
            }
            else
            {
                this.missionTitleText.text = template;
            }
        }
        else
        {
            // An unknown type id leaves the title blank.
            this.missionTitleText.text = string.Empty;
        }

        // A reported mission shows the enabled report button and the clear mark. Otherwise the
        // button shows progress; for example, AchieveCount 3 and NeedValue 10 give "3/10".
        if (master.IsReport)
        {
            this.enableReportObject.SetActive(true);
            this.disableReportObject.SetActive(false);
            this.clearMark.gameObject.SetActive(true);
        }
        else
        {
            this.enableReportObject.SetActive(false);
            this.disableReportObject.SetActive(true);
            this.clearMark.gameObject.SetActive(false);
            this.buttonText.text = master.AchieveCount + "/" + master.NeedValue;
        }

        this.spriteType.SetSprite(this.spriteType.GetSpriteIdByName(this.missionTypeBannerNames[(int)master.Category]));
        this.SetReward(master);

        this.newMark.SetActive(false);

        // UnixTimeLimit is read as a number of seconds and only whole days are used. For example,
        // 200000 seconds is 2 days and about 7.5 hours, so Days is 2.
        var endOfLifeSpan = TimeSpan.FromSeconds(master.UnixTimeLimit);
        // Category 0 always shows the level panel with the segment name and no time display.
        if(master.Category == 0) {
            this.todayDateObject.SetActive(false);
            this.remainingDateObject.SetActive(false);
            this.levelObject.SetActive(true);

            // Missionレベルの名前
            var missionsegments = AbstractManager<PlayerManager>.Instance.OtherMasters.MissionSegmentMasters;
            // Segment masters are looked up one above the player's MissionSegment; for example,
            // segment 0 reads key 1. A missing map or key uses the default localized text.
            int segment = AbstractManager<PlayerManager>.Instance.PlayerModel.MissionSegment + 1;
            if (missionsegments != null && missionsegments.ContainsKey(segment))
            {
                this.segmentName.text = missionsegments[segment].Text;
                }
            else
                {
                
                this.segmentName.text = LocalizedTextManager.GetLocalizedText("MISSION_SEGMENT_DEFAULT_TEXT");
        }
            }
        else if(1 <= endOfLifeSpan.Days) { 
            // Remaining days are capped at 999 for display; for example, 1200 days shows 999.
            int endOfLifeSpanDayMax = System.Math.Min(endOfLifeSpan.Days, 999);
            this.todayDateObject.SetActive(false);
            this.remainingDateObject.SetActive(true);
            this.levelObject.SetActive(false);
            this.remainigDayText.text = endOfLifeSpanDayMax.ToString();
        }
        else {
            // Less than one whole day left, including zero or a negative limit, shows the today
            // marker.
            this.todayDateObject.SetActive(true);
            this.remainingDateObject.SetActive(false);
            this.levelObject.SetActive(false);
        }
    }

    /// <summary>
    /// Unlike MailCellController, the first positive field wins, in the order gold, stone, mission
    /// points, monster, ticket. A ticket needs both a positive master id and a positive value. With
    /// no reward, the text is empty and the mission point icon is shown.
    /// </summary>
    private void SetReward(GetMissionListReceived.MissionMaster master)
    {
        if(0 < master.Gold) {
            this.rewardText.text = string.Format(LocalizedTextManager.GetLocalizedText("MISSION_BONUS_GOLD"), master.Gold);
            this.rewardSprite.SetItemType(ItemSpriteController.ItemType.Gold);
        }
        else if(0 < master.StoneNum) {
            this.rewardText.text = string.Format(LocalizedTextManager.GetLocalizedText("MISSION_BONUS_STONE"), master.StoneNum);
            this.rewardSprite.SetItemType(ItemSpriteController.ItemType.Stone);
        }
        else if(0 < master.MissionPoint) {
            this.rewardText.text = string.Format(LocalizedTextManager.GetLocalizedText("MISSION_BONUS_MISSIONPOINT"), master.MissionPoint);
            this.rewardSprite.SetItemType(ItemSpriteController.ItemType.MissionPoint);
        }
        else if(0 < master.MonsterID) {
            var monsterMaster = PlayerManager.GetMonsterMaster(master.MonsterID);
            // The monster text is formatted with the monster master's name and MonsterNum.
            this.rewardText.text = string.Format(LocalizedTextManager.GetLocalizedText("MISSION_BONUS_MONSTER"), monsterMaster.Name, master.MonsterNum);
            this.rewardSprite.SetItemType(ItemSpriteController.ItemType.Monster);
        }
        else if(0 < master.TicketMastersId && 0 < master.TicketValue) {
            // The ticket name comes from the player manager's ticket lookup, and the icon is
            // chosen by the same ticket id.
            var ticketMaster = AbstractManager<PlayerManager>.Instance.GetTicket(master.TicketMastersId);
            string ticketName = ticketMaster.Name;

            rewardSprite.SetTicketIcon(ItemSpriteController.ItemType.Ticket, master.TicketMastersId);
            this.rewardText.text = string.Format(LocalizedTextManager.GetLocalizedText("MISSION_TICKET"), ticketName, master.TicketValue);
        }
        else {
            this.rewardText.text = string.Empty;
            this.rewardSprite.SetItemType(ItemSpriteController.ItemType.MissionPoint);
        }
    }

	public void EnableNewMark() {
		this.newMark.SetActive(true);
	}

    public override void On()
    {
        base.On();
    }

    public override void Show()
    {
        base.Show();
        this.animatorPlayer.Play((int)UIScrollCellController.CellAnimation.Start);
    }

    public override void Hide()
    {
        base.Hide();
        // Calls the base first, then plays the end animation; Show follows the same order with the
        // start animation.
        this.animatorPlayer.Play((int)UIScrollCellController.CellAnimation.End);
    }
}
