/*
 * Holds the campaign data from a server response and rebuilds it when Update reads the root's
 * "campaign" entry. Update reads four lists (dungeon, scout, coupling, training) and passes each
 * to its own Parse method. Each Parse method clears and refills its collection only when its list
 * is present, so a missing list leaves the earlier contents in place. Dungeon entries are kept
 * only when the current player's experience falls inside the entry's range. Each kept entry builds
 * Control objects for its active bonuses. Callers then query dungeon campaigns by type and area,
 * and scout campaigns by monster ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class CampaignMaster
{
    /// <summary>
    /// Holds only the dungeon campaigns whose experience range contained the player's experience at
    /// the last parse; DungeonCampaignEnabled and GetDungeonCampaigns read from here.
    /// </summary>
    private List<DungeonCampaignMaster> dungeonCampaigns = new List<DungeonCampaignMaster>();
    /// <summary>
    /// Keyed by monster ID; when two received entries share an ID, the first one parsed is kept.
    /// </summary>
    private Dictionary<int, ScoutCampaignMaster> scoutCampaigns = new Dictionary<int, ScoutCampaignMaster>();
    private List<CouplingCampaignMaster> couplingCampaigns = new List<CouplingCampaignMaster>();
    private List<TrainingCampaignMaster> trainingCampaigns = new List<TrainingCampaignMaster>();

    /// <summary>
    /// These properties return the live collections, not copies. Changes made through them show up
    /// here, and the next parse of that list wipes them out.
    /// </summary>
    public List<DungeonCampaignMaster> DungeonCampaings { get { return dungeonCampaigns; } }
    public Dictionary<int, ScoutCampaignMaster> ScoutCampaigns { get { return scoutCampaigns; } }
    public List<CouplingCampaignMaster> CouplingCampaings { get { return couplingCampaigns; } }
    public List<TrainingCampaignMaster> TrainingCampaigns { get { return trainingCampaigns; } }

    /// <summary>
    /// Returns at once when the root has no campaign dictionary, so all four collections keep their
    /// previous contents.
    /// </summary>
    public void Update(IDictionary root)
    {
        var campaign = WWWReceivedBaseModel.GetDictionary(root, "campaign");
        if (campaign == null)
        {
            return;
        }

        // ダンジョン
        var dungeon = WWWReceivedBaseModel.GetList(campaign, "dungeon");
        // スカウトモンスター
        var scout = WWWReceivedBaseModel.GetList(campaign, "scout");
        // 配合ペア
        var coupling = WWWReceivedBaseModel.GetList(campaign, "coupling");
        // 特訓トレーニング
        var training = WWWReceivedBaseModel.GetList(campaign, "training");

        // Each Parse method checks its own list for null, so a list missing from the response
        // affects only its own collection.
        ParseDungeon(dungeon);
        ParseScout(scout);
        ParseCoupling(coupling);
        ParseTraining(training);
    }

    public override string ToString()
    {
        return base.ToString();
    }

    private void ParseDungeon(IList dungeon)
    {
        if (dungeon == null)
        {
            return;
        }

        // Clearing comes after the null check, so a received list replaces the old one completely
        // instead of being merged into it.
        dungeonCampaigns.Clear();

        foreach (IDictionary dic in dungeon)
        {
            int startEXP = WWWReceivedBaseModel.GetInteger(dic, "exp_lower");
            int endEXP = WWWReceivedBaseModel.GetInteger(dic, "exp_upper");
            // Reads the player's experience at parse time, so a later level-up does not re-filter
            // these entries until the next Update.
            int playerEXP = AbstractManager<PlayerManager>.GetInstance().PlayerModel.Exp;

            // Both bounds are inclusive: with exp_lower 100 and exp_upper 500, a player at 100 or
            // 500 exp keeps the entry, but a player at 501 does not.
            if (startEXP <= playerEXP && playerEXP <= endEXP)
            {
                DungeonCampaignMaster model = new DungeonCampaignMaster(dic);
                dungeonCampaigns.Add(model);
            }
        }
    }

    private void ParseScout(IList scout)
    {
        if (scout == null)
        {
            return;
        }

        scoutCampaigns.Clear();

        // Each model is built before the duplicate check, so a later duplicate is parsed and then
        // dropped.
        foreach (IDictionary dic in scout)
        {
            ScoutCampaignMaster model = new ScoutCampaignMaster(dic);

            // 現状キーの重複は起きないはずだが、一応確認
            if (!scoutCampaigns.ContainsKey(model.MonsterID))
            {
                scoutCampaigns.Add(model.MonsterID, model);
            }
        }
    }

    private void ParseCoupling(IList coupling)
    {
        if (coupling == null)
        {
            return;
        }

        couplingCampaigns.Clear();

        foreach (IDictionary dic in coupling)
        {
            // Every entry yields one object whatever its content, so this list is as long as the
            // received list.
            CouplingCampaignMaster model = new CouplingCampaignMaster(dic);
            couplingCampaigns.Add(model);
        }
    }

    private void ParseTraining(IList training)
    {
        if (training == null)
        {
            return;
        }

        trainingCampaigns.Clear();

        foreach (IDictionary dic in training)
        {
            TrainingCampaignMaster model = new TrainingCampaignMaster(dic);
            trainingCampaigns.Add(model);
        }
    }

    /// <summary>
    /// True when at least one kept dungeon campaign matches both the type and the area ID; false
    /// when the list is empty.
    /// </summary>
    public bool DungeonCampaignEnabled( int _type, int _areaID)
    {
        return dungeonCampaigns.Exists((x) => { return x.DungeonType == _type && x.AreaMastersID == _areaID; });
    }

    /// <summary>
    /// Returns every match in list order as a new array, or an empty array when nothing matches.
    /// </summary>
    public DungeonCampaignMaster[] GetDungeonCampaigns(int _type, int _areaID) {
        return dungeonCampaigns
            .Where((x) => { return x.DungeonType == _type && x.AreaMastersID == _areaID; })
            .ToArray();
    }

    /// <summary>
    /// One dungeon campaign entry: its target dungeon type and area, its open and close times, and
    /// the list of bonuses that are active.
    /// </summary>
    public class DungeonCampaignMaster
    {
        public enum eType
        {
            Scout = 0,
            Edible,
            Gold,
            MonsterExp,
            PlayerExp,
            Stamina,
        }

        /// <summary>
        /// Reads nine multiplier fields, and each one becomes a Control in activeList only when it
        /// exceeds 1.0; a value of 1.0 or less means that bonus is off. The list keeps this
        /// constructor's order: stamina, plus, player exp, monster exp, scout, inventory, edible,
        /// gold, blank.
        /// </summary>
        public DungeonCampaignMaster(IDictionary root)
        {
            DungeonType                 = WWWReceivedBaseModel.GetInteger(root, "dungeon_type");
            AreaMastersID               = WWWReceivedBaseModel.GetInteger(root, "dungeon_area_masters_id");
            OpenDate   = WWWReceivedBaseModel.GetDateTime(root, "open_datetime");
            CloseDate = WWWReceivedBaseModel.GetDateTime(root, "close_datetime");
            // スタミナ
            float staminaArg = WWWReceivedBaseModel.GetFloat(root, "stamina");
            // The comparison is strict: stamina 1.5 adds a Control with Arg 1.5, while exactly 1.0
            // adds nothing. The matching operator field is read only for a bonus that passes this
            // check.
            if (1.0f < staminaArg)
            {
                activeList.Add(new Control(WWWReceivedBaseModel.GetInteger(root, "operator_stamina"), staminaArg, Control.eCampaignType.Stamina));
            }
            // ドロップ率UP
            float plusArg = WWWReceivedBaseModel.GetFloat(root, "plus");
            if (1.0f < plusArg)
            {
                activeList.Add(new Control(WWWReceivedBaseModel.GetInteger(root, "operator_plus"), plusArg, Control.eCampaignType.Plus));
            }
            // プレイヤー経験値
            float playerEXPArg = WWWReceivedBaseModel.GetFloat(root, "player_exp");
            if (1.0f < playerEXPArg)
            {
                activeList.Add(new Control(WWWReceivedBaseModel.GetInteger(root, "operator_player_exp"), playerEXPArg, Control.eCampaignType.PlayerExp));
            }
            // モンスター経験値
            float monsterEXPArg = WWWReceivedBaseModel.GetFloat(root, "monster_exp");
            if (1.0f < monsterEXPArg)
            {
                activeList.Add(new Control(WWWReceivedBaseModel.GetInteger(root, "operator_monster_exp"), monsterEXPArg, Control.eCampaignType.MonsterExp));
            }
            // スカウトドロップ率
            float scoutPriorityArg = WWWReceivedBaseModel.GetFloat(root, "scout_monster_drop_priority");
            if (1.0f < scoutPriorityArg)
            {
                activeList.Add(new Control(WWWReceivedBaseModel.GetInteger(root, "operator_scout_monster_drop"), scoutPriorityArg, Control.eCampaignType.Scout));
            }            
            // モンスターの所持数
            float invenPriorityArg = WWWReceivedBaseModel.GetFloat(root, "monster_inventory_priority");
            if (1.0f < invenPriorityArg)
            {
                activeList.Add(new Control(WWWReceivedBaseModel.GetInteger(root, "operator_monster_inventory"), invenPriorityArg, Control.eCampaignType.Inventory));
            }
            // エサドロップ率
            float editablePriorityArg = WWWReceivedBaseModel.GetFloat(root, "edible_monster_drop_priority");
            if (1.0f < editablePriorityArg)
            {
                activeList.Add(new Control(WWWReceivedBaseModel.GetInteger(root, "operator_edible_monster_drop"), editablePriorityArg, Control.eCampaignType.Edible));
            }
            // ゴールドドロップ率
            float goldPriorityArg = WWWReceivedBaseModel.GetFloat(root, "gold_priority");
            if (1.0f < goldPriorityArg)
            {
                activeList.Add(new Control(WWWReceivedBaseModel.GetInteger(root, "operator_gold"), goldPriorityArg, Control.eCampaignType.Gold));
            }
            // 空き率
            float blankPriorityArg = WWWReceivedBaseModel.GetFloat(root, "blank_priority");
            if (1.0f < blankPriorityArg)
            {
                activeList.Add(new Control(WWWReceivedBaseModel.GetInteger(root, "operator_blank"), blankPriorityArg, Control.eCampaignType.Blank));
            }
        }
        
        /// <summary>
        /// ダンジョンタイプ
        /// </summary>
        public int DungeonType{ get; private set; }
        /// <summary>
        /// ダンジョンマスターID
        /// </summary>
        public int AreaMastersID{ get; private set; }
        /// <summary>
        /// 開始日時
        /// </summary>
        public DateTime OpenDate{ get; private set; }
        /// <summary>
        /// 終了日時
        /// </summary>
        public DateTime CloseDate{ get; private set; }
        /// <summary>
        /// 表示・演算に使用する
        /// スタミナ
        /// </summary>
        public Control StaminaControl{ get; private set; }
        /// <summary>
        /// 表示・演算に使用する
        /// ドロップ率
        /// </summary>
        public Control PlusControl{ get; private set; }
        /// <summary>
        /// 表示・演算に使用する
        /// プレイヤー経験値
        /// </summary>
        public Control PlayerExpControl{ get; private set; }
        /// <summary>
        /// 表示・演算に使用する
        /// モンスター経験値
        /// </summary>
        public Control MonsterExpControl{ get; private set; }
        /// <summary>
        /// 表示・演算に使用する
        /// スカウトドロップ率
        /// </summary>
        public Control ScoutDropControl{ get; private set; }
        /// <summary>
        /// 表示・演算に使用する
        /// エサドロップ率
        /// </summary>
        public Control EdibleDropControl{ get; private set; }
        /// <summary>
        /// 表示・演算に使用する
        /// ゴールド分配率
        /// </summary>
        public Control GoldControl{ get; private set; }
        /// <summary>
        /// 表示・演算に使用する
        /// 空き率
        /// </summary>
        public Control BlankControl{ get; private set; }

        /// <summary>
        /// Only the constructor fills this list, and ActiveList returns this same instance.
        /// </summary>
        List<Control> activeList = new List<Control>();
        public List<Control> ActiveList { get { return activeList; } }

        public override string ToString()
        {
            return base.ToString();
        }

        /// <summary>
        /// One active bonus: an operator code from the server, the multiplier, and which bonus it
        /// is. GetPrefix and GetSuffix turn it into display text.
        /// </summary>
        public class Control
        {
            public enum eControlType
            {
                Mul = 0,
                Plus,
                Equal,
            }

            public enum eCampaignType
            {
                Scout = 0,
                Edible,
                Gold,
                MonsterExp,
                PlayerExp,
                Stamina,
                Plus,
                Blank,
                Inventory,
            }

            public Control( int _operator, float _arg, eCampaignType type )
            {
                Operator = _operator;
                Arg = _arg;
                CampaignType = type;
            }

            public int Operator { get; private set; }
            public float Arg { get; private set; }
            public eCampaignType CampaignType { get; private set; }

            /// <summary>
            /// Chooses the label text by bonus kind. For scout, edible and inventory drops the text
            /// depends on Operator: 0 gives the localized drop text, 1 gives a fixed drop-up
            /// string, and any other value breaks out to the generic campaign text. Blank has no
            /// case, so it also gets the generic text.
            /// </summary>
            public string GetPrefix()
            {

                switch( CampaignType )
                {
                    case eCampaignType.Gold:
                        return LocalizedTextManager.GetLocalizedText( "DUNGEON_CAMPAIGN_GOLD" );
                    case eCampaignType.MonsterExp:
                    case eCampaignType.PlayerExp:
                        return LocalizedTextManager.GetLocalizedText( "DUNGEON_CAMPAIGN_EXP" );
                    case eCampaignType.Plus:
                        return LocalizedTextManager.GetLocalizedText( "DUNGEON_CAMPAIGN_PLUS" );
                    case eCampaignType.Scout:
                    case eCampaignType.Edible:
                    case eCampaignType.Inventory:
                        {
                            if( Operator == 0 )
                            {
                                return LocalizedTextManager.GetLocalizedText( "DUNGEON_CAMPAIGN_DROP" );
                            }
                            else if( Operator == 1 )
                            {
                                return string.Format("ドロップUP中");
                            }
                        }
                        break;
                    case eCampaignType.Stamina:
                        return LocalizedTextManager.GetLocalizedText( "DUNGEON_CAMPAIGN_STAMINA" );
                }
                return "キャンペーン中";
            }

            /// <summary>
            /// Scout, edible, gold, both experience kinds, plus and inventory show the multiplier,
            /// so an Arg of 2 gives "2倍". Stamina gets a fixed text, and Blank falls through to an
            /// empty string.
            /// </summary>
            public string GetSuffix()
            {
                switch( CampaignType )
                {
                    case eCampaignType.Scout:
                    case eCampaignType.Edible:
                    case eCampaignType.Gold:
                    case eCampaignType.MonsterExp:
                    case eCampaignType.PlayerExp:
                    case eCampaignType.Plus:
                    case eCampaignType.Inventory:
                        return string.Format( "{0}倍", Arg );
                    case eCampaignType.Stamina:
                        return string.Format( "お得！", Arg );
                }
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Scout campaign entry for one monster, read directly from the server fields; CampaignMaster
    /// stores it keyed by MonsterID.
    /// </summary>
    public class ScoutCampaignMaster
    {
        public ScoutCampaignMaster(IDictionary root)
        {
            MonsterID       = WWWReceivedBaseModel.GetInteger(root, "monster_masters_id");
            PricePriority   = WWWReceivedBaseModel.GetFloat(root, "price_priority");
            OpenDate        = WWWReceivedBaseModel.GetDateTime(root, "open_datetime");
            CloseDate       = WWWReceivedBaseModel.GetDateTime(root, "close_datetime");
        }

        /// <summary>
        /// モンスターのID
        /// </summary>
        public int MonsterID{ get; private set; }
        /// <summary>
        /// スカウトに必要な金額が減少する割合(%)
        /// </summary>
        public float PricePriority{ get; private set; }
        /// <summary>
        /// 開始時間
        /// </summary>
        public DateTime OpenDate{ get; private set; }
        /// <summary>
        /// 終了日時
        /// </summary>
        public DateTime CloseDate{ get; private set; }
    }

    public class CouplingCampaignMaster
    {
        public CouplingCampaignMaster(IDictionary root)
        {
         
        }
    }

    public class TrainingCampaignMaster
    {
        public TrainingCampaignMaster(IDictionary root)
        {
 
        }
    }
}
