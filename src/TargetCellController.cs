/*
 * Drives one area cell of a target list. SetArea resets and fills the cell from an
 * AreaModelMaster: gold, boss icon, frames by dungeon type, clear and new marks, lock displays,
 * campaign icon and the title with an optional rank tag. Show and Hide move the cell with a
 * DamageTrailer between an AreaAnchorPoints anchor and the cell, playing start or end clips,
 * except for the Custom anchor, which reuses the previous target without a clip. SetAnchor must
 * come before Show or Hide for its type to apply.
 */
using UnityEngine;

public class TargetCellController : UIScrollCellController
{
    private const float AnimationTime = 0.1f;

    [SerializeField]
    private tk2dBaseSprite baseSprite = null;

    [SerializeField]
    private tk2dBaseSprite nameSprite = null;

    [SerializeField]
    private tk2dBaseSprite ClearMark = null;

    [SerializeField]
    private tk2dBaseSprite NewMark = null;

    [SerializeField]
    private GameObject timeLimitBase;

    [SerializeField]
    private tk2dTextMesh TimeLimit = null;

    [SerializeField]
    private tk2dTextMesh Name = null;

    [SerializeField]
    private tk2dTextMesh Info = null;

    [SerializeField]
    private tk2dTextMesh goldText = null;

    [SerializeField]
    private UISubViewPrefab monsterIconAndTribePrefab = null;

    [SerializeField]
    private AreaAnchorPoints areaAnchors = null;

    [SerializeField]
    private GameObject limitObject = null;

    [SerializeField]
    private GameObject campaignIcon = null;

    [SerializeField]
    private tk2dBaseSprite userRankSprite = null;

    [SerializeField]
    private GameObject gradeCertificationParent = null;

    [SerializeField]
    private tk2dTextMesh gradeName = null;

    [SerializeField]
    private GameObject specialLimitParent = null;

    [SerializeField]
    private tk2dTextMesh specialLimitRankText = null;


    AnimatorPlayer animatorPlayer = null;
    tk2dSpriteAndTextColor colorScript = null;

    /// <summary>
    /// These are found or created in Awake; Show, Hide and SetArea assume they exist.
    /// </summary>
    MonsterIconAndTribeController monsterIconAndTribe = null;
    DamageTrailer damageTrailer = null;
    AreaModelMaster areaModel = null;
    public AreaModelMaster Area { get { return areaModel; } }

    RemainingTimeTextController remainingTimeText = null;

    /// <summary>
    /// Indexed by area.DungeonType: 0 is empty and 1 to 6 follow the commented kinds, so
    /// DungeonType must stay in 0 to 6.
    /// </summary>
    private static readonly string[] SpriteNames =
    {
        string.Empty,
        "hd_wanted_normal",     //! Normal
        "hd_wanted_dayly",      //! Daily
        "hd_wanted_guerrilla",  //! Guerrilla
        "hd_wanted_special",    //! Special
        "hd_wanted_ticket",     //! Ticket
        "hd_wanted_rank",     // Frontier
    };

    /// <summary>
    /// Same indexing as SpriteNames, for the plate behind the area name.
    /// </summary>
    private static readonly string[] DungeonNameBaseSpriteNames =
    {
        string.Empty,
        "hd_base_normal",     //! Normal
        "hd_base_dayly",      //! Daily
        "hd_base_guerrilla",  //! Guerrilla
        "hd_base_special",    //! Special
        "hd_base_ticket",     //! Ticket
        "hd_base_rank",       //! Frontier
    };

    /// <summary>
    /// Only index 0 exists, so a rank tag parameter of 0 is the only one that shows an icon.
    /// </summary>
    private static readonly string[] RankSpriteNames =
    {
        "hd_difficult_icon01",
    };

    private const string RankMarkTag = "rank";

    /// <summary>
    /// Stays None until SetAnchor; Show and Hide treat Custom differently from every other value.
    /// </summary>
    AreaAnchorPoints.eAnchorType anchorType = AreaAnchorPoints.eAnchorType.None;

    protected override void Awake()
    {
        base.Awake();
        this.animatorPlayer = this.GetComponent<AnimatorPlayer>();
        animatorPlayer.SetHashes(animatorPlayer.TagNames);
        this.colorScript = this.gameObject.GetComponent<tk2dSpriteAndTextColor>();
        this.damageTrailer = this.GetComponent<DamageTrailer>();
        this.monsterIconAndTribe = this.monsterIconAndTribePrefab.Instance.GetComponent<MonsterIconAndTribeController>();
        // The countdown component is added at runtime to the TimeLimit text object and given the
        // localized prefix; the time-limit base stays hidden until SetTimeLimitText or
        // SetCountLimitText.
        this.remainingTimeText = this.TimeLimit.gameObject.AddComponent<RemainingTimeTextController>();
        this.remainingTimeText.SetPrefix(LocalizedTextManager.GetLocalizedText("REMAINING_TIME_PREFIX"));
        this.timeLimitBase.SetActive(false);
    }

    public void SetArea(AreaModelMaster area)
    {

        areaModel = area;

        // Positive gold shows as, for example, "1500G"; zero or less clears the text.
        if (0 < area.ClearGold)
        {
            goldText.text = area.ClearGold.ToString() + "G";
        }
        else
        {
            goldText.text = string.Empty;
        }

        monsterIconAndTribe.SetMonster(area.BossMonsterID);

        // Time limit, clear and new marks are reset first so nothing from an earlier SetArea call
        // on this cell stays visible.
        timeLimitBase.SetActive(false);
        this.SetClearVisible(false);
        NewMark.gameObject.SetActive(false);

        baseSprite.spriteId = baseSprite.GetSpriteIdByName(SpriteNames[area.DungeonType]);
        nameSprite.spriteId = nameSprite.GetSpriteIdByName(DungeonNameBaseSpriteNames[area.DungeonType]);

        // Only Normal areas get a mark: the clear mark once the player has cleared the area,
        // otherwise the new mark.
        if (area.DungeonType == (int)eDungeonTypeMaster.Normal)
        {
            if (AbstractManager<PlayerManager>.GetInstance().PlayerModel.IsClearedArea(area.ID))
            {
                this.SetClearVisible(true);
            }
            else
            {
                NewMark.gameObject.SetActive(true);
            }
        }

        this.SetAreaLock(area);

        if (AbstractManager<PlayerManager>.GetInstance().ActiveCampaigns.DungeonCampaignEnabled(area.DungeonType, area.ID))
        {
            this.campaignIcon.SetActive(true);
        }
        else
        {
            this.campaignIcon.SetActive(false);
        }

        // Ver2.3.0 A3 エリアのフレームワーク アリーナランクの拡張用にメタコマンドを追加
        string areaTitle = area.Name;
        if (userRankSprite != null)
        {
            // areaTitle is passed by ref, so any change GetMetaCommand makes to it is what Name
            // shows at the end.
            string paramText = MetaCommandHelper.GetMetaCommand(
                ref areaTitle,
                RankMarkTag, "tag", true, string.Empty
            );
            bool isExecuted = false;
            if (!string.IsNullOrEmpty(paramText))
            {
                int rankIconType = 0;
                // The parameter must parse as an int that indexes RankSpriteNames: "0" shows
                // "hd_difficult_icon01", while "1", "-1" or "abc" leave the icon hidden.
                if (
                    int.TryParse(paramText, out rankIconType) &&
                    0 <= rankIconType &&
                    rankIconType < RankSpriteNames.Length
                )
                {
                    userRankSprite.gameObject.SetActive(true);
                    userRankSprite.spriteId = userRankSprite.GetSpriteIdByName(RankSpriteNames[rankIconType]);
                    isExecuted = true;
                }
            }

            // Any failed step, including an empty parameter, hides the icon so a previous area's
            // icon does not remain.
            if (!isExecuted)
            {
                userRankSprite.gameObject.SetActive(false);
            }
        }

        // When userRankSprite is unassigned the tag lookup is skipped and the title is shown as
        // stored.
        this.Name.text = areaTitle;
    }

    /// <summary>
    /// ロック判定
    /// </summary>
    /// <param name="area"></param>
    private void SetAreaLock(AreaModelMaster area)
    {
        bool isLimit = false;   //LimitObjectのアクティブ判定用・開放判定が分かれているので
        //今回解放されたかメッセージが被ってしまい、解放条件が満たされていないのに表示されてしまう
        //そのため片方のダンジョンで開放条件が満たされていない物については
        //閉じているアイコンを出すようにしています
        gradeCertificationParent.SetActive(false);
        specialLimitParent.SetActive(false);
        // Both specific lock displays were just hidden, so only the one matching this area's type
        // can appear.
        if (area.DungeonType == (int)eDungeonTypeMaster.GradeCertification)
        {
            //グレード認定エリアの場合
            GradeCertificationAreaModelMaster gradeCertificationArea = area as GradeCertificationAreaModelMaster;
            // Areas of this type must be GradeCertificationAreaModelMaster instances, since the as
            // cast above yields null otherwise; the lock is decided by the player's current
            // mission segment.
            int currentSegment = AbstractManager<PlayerManager>.GetInstance().PlayerModel.MissionSegment;
            //挑戦可能阿判定
            if (gradeCertificationArea.CanChallenge(currentSegment) == true)
            {
                //グレード認定エリアは表示しない
                gradeCertificationParent.SetActive(false);
            }
            else
            {
                //挑戦不可能のためグレード認定エリアを表示する
                isLimit = true;
                gradeCertificationParent.SetActive(true);
            }
            //グレードの名称セットする
            SerializableDictionary<int, MissionSegmentMaster> missionSegments = AbstractManager<PlayerManager>.GetInstance().OtherMasters.MissionSegmentMasters;
            // The grade name is set only when the lower challenge segment exists in the master;
            // otherwise gradeName keeps its earlier text.
            if (missionSegments.ContainsKey(gradeCertificationArea.LowerChallengeSegment) == true)
            {
                gradeName.text = missionSegments[gradeCertificationArea.LowerChallengeSegment].Text;
            }

        }
        else if (area.DungeonType == (int)eDungeonTypeMaster.Special)
        {
            //挑戦可能階級制限エリアの場合
            int myExp = AbstractManager<PlayerManager>.GetInstance().PlayerModel.Exp;
            // Areas of this type must be SpecialAreaModelMaster instances; the lock compares the
            // player's exp, and the rank shown is derived from the area's lowest challenge exp.
            SpecialAreaModelMaster specialArea = area as SpecialAreaModelMaster;
            //挑戦可能かの判定
            if (specialArea.CanChallenge(myExp) == true)
            {
                specialLimitParent.SetActive(false);
            }
            else
            {
                //挑戦不可能のため階級制限エリアを表示する
                isLimit = true;
                specialLimitParent.SetActive(true);
                int lockRank = AbstractManager<PlayerManager>.GetInstance().PlayerModel.CalcPlayerRank(specialArea.LowerChallengeExp);
                // Text is the localized label followed directly by the rank number, such as the
                // label then "10".
                specialLimitRankText.text = LocalizedTextManager.GetLocalizedText("SKILL_RANK_TEXT") + lockRank;
            }

        }
        else
        {
            gradeCertificationParent.SetActive(false);
        }
        // The generic lock object appears only when neither specific lock is showing and
        // IsLimitArea reports the area as limited, so at most one lock display is visible.
        if (isLimit==false &&AbstractManager<PlayerManager>.GetInstance().IsLimitArea((eDungeonTypeMaster)area.DungeonType, area.ID))
        {
            this.limitObject.SetActive(true);
        }
        else
        {
            this.limitObject.SetActive(false);
        }
    }

    /// <summary>
    /// クリア済みのエリアのアイコンの上書き
    /// </summary>
    /// <param name="visible"></param>
    public void SetClearVisible(bool visible)
    {
        this.ClearMark.gameObject.SetActive(visible);
    }

    /// <summary>
    /// 未クリアの新規エリアのアイコンの上書き
    /// </summary>
    /// <param name="visible"></param>
    public void SetNewMarkVisible(bool visible)
    {
        this.NewMark.gameObject.SetActive(visible);
    }

    public void SetTimeLimitText(System.DateTime limit)
    {
        // Shows the time-limit base with a countdown toward limit.
        this.timeLimitBase.SetActive(true);
        this.remainingTimeText.SetStandardDateTime(limit);
    }

    public void SetCountLimitText(int count)
    {
        this.timeLimitBase.SetActive(true);
        // The localized format receives the count as its first argument, so a "{0}" in the text
        // becomes, for example, 3.
        this.remainingTimeText.SetDiableText(
            string.Format(
                LocalizedTextManager.GetLocalizedText("TICKET_TARGET_REMAINING_TEXT"),
                count
            )
        );
    }

    public void SetAnchor(AreaAnchorPoints.eAnchorType type)
    {
        // Read by the next Show and Hide to pick the trail's anchor point.
        this.anchorType = type;
    }

    private void OnEnable()
    {
        if (damageTrailer != null)
        {
            // Puts the trail object back at the cell's origin on every enable.
            damageTrailer.TrailObject.transform.localPosition = Vector3.zero;
        }
    }

    public override void Show()
    {
        base.Show();
        if (this.anchorType != AreaAnchorPoints.eAnchorType.Custom)
        {
            // Sprite and text alpha start at zero, and the trail runs from the chosen anchor point
            // to this cell while the start clip plays.
            this.colorScript.SpriteColor.a = 0.0f;
            this.colorScript.TextColor.a = 0.0f;
            animatorPlayer.Play((int)CellAnimation.Start);
            this.damageTrailer.SourcePosition = areaAnchors.GetAnchorPointObject(this.anchorType);
            this.damageTrailer.TargetPosition = this.gameObject;
        }
        else
        {
            // The trail starts at the previous target and ends at this cell, with no start clip.
            this.damageTrailer.SourcePosition = this.damageTrailer.TargetPosition;
            this.damageTrailer.TargetPosition = this.gameObject;

            animatorPlayer.Stop(); //Customでは表示しているセル2つを使うので残っていると不都合が出る場合がある
        }
        // Both paths end by starting the trail simulation.
        this.damageTrailer.StartSimulate();
    }

    //エリアの削除時に使用　表示位置のターゲットオブジェクト変更する
    public void SetTrailedTargetObject(GameObject target)
    {
        // The trail runs from the AreaAnchorPoints object to target; nothing moves until
        // StartSimulate is called.
        this.damageTrailer.SourcePosition = this.areaAnchors.gameObject;
        this.damageTrailer.TargetPosition = target;
    }

    public void StartSimulate()
    {
        this.damageTrailer.StartSimulate();
    }

    public void InverseTarget()
    {
        // Same swap as Show's Custom branch: the previous target becomes the source and this cell
        // the target.
        this.damageTrailer.SourcePosition = this.damageTrailer.TargetPosition;
        this.damageTrailer.TargetPosition = this.gameObject;
    }

    public override void Hide()
    {
        base.Hide();
        // Hide always starts the trail from this cell; for non-Custom anchors it heads to the
        // anchor point with the end clip, while Custom keeps the previous target.
        this.damageTrailer.SourcePosition = this.gameObject;
        if (this.anchorType != AreaAnchorPoints.eAnchorType.Custom)
        {
            animatorPlayer.Play((int)CellAnimation.End);
            this.damageTrailer.TargetPosition = areaAnchors.GetAnchorPointObject(this.anchorType);

        }
        this.damageTrailer.StartSimulate();

    }
}
