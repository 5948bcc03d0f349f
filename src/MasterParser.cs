/*
 * Turns one master file's JSON text into typed lookup tables and hands them to PlayerManager.
 * ParseTask deserializes the text with MiniJSON. Parse then sets every table property through
 * ReadTable or ReadList, giving each one a reader for a single row. After that UpdateMasters
 * receives the parser, and the listener is told of success. Row readers read columns through
 * GetInt, GetString and the WWWReceivedBaseModel helpers, so a missing column gets whatever those
 * helpers return and does not stop the parse. The single shared instance keeps each property from
 * the last parse until the next parse assigns it again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using CSV;

/// <summary>
/// マスターファイル (m1.bin / m2.bin) の読み込み.
/// ファイルは JSON のオブジェクトで、キーがテーブル名、値がそのテーブルの行 (オブジェクト) の配列.
/// ファイルに無いテーブルは null のままにするので、PlayerManager.UpdateMasters で今のテーブルが残る.
/// </summary>
public class MasterParser
{
    /// <summary>
    /// Created on the first GetInstance call and reused after that, so every parse writes into the
    /// same properties.
    /// </summary>
    private static MasterParser instance;

    public static MasterParser GetInstance()
    {
        if (instance == null)
        {
            instance = new MasterParser();
        }
        return instance;
    }

    #region モンスター

    /// <summary>
    /// Dictionary tables are keyed by each row's id column unless their reader call names another
    /// key column.
    /// </summary>
    public SerializableDictionary<int, MonsterModelMaster> MonsterMasters { get; private set; }
    public SerializableDictionary<int, EvolutionMaster> MonsterEvolutionMasters { get; private set; }
    public SerializableDictionary<int, CoupleMaster> CoupleMasters { get; private set; }
    public SerializableDictionary<int, LimitBreakMaster> LimitBreakMasters { get; private set; }

    #endregion

    #region ダンジョン

    public SerializableDictionary<int, AreaModelMaster> DungeonAreaMasters { get; private set; }
    public SerializableDictionary<int, AreaModelMaster> SpecialDungeonAreaMasters { get; private set; }
    public SerializableDictionary<int, AreaModelMaster> GuerrillaDungeonAreaMasters { get; private set; }
    public SerializableDictionary<int, AreaModelMaster> TicketDungeonAreaMasters { get; private set; }
    public SerializableDictionary<int, AreaModelMaster> GradeCertificationDungeonAreaMasters { get; private set; }
    public SerializableDictionary<int, AreaModelMaster> WeeklyDungeonAreaMasters { get; private set; }
    public SerializableDictionary<int, DungeonModelMaster> DungeonMasters { get; private set; }
    public SerializableDictionary<int, DungeonModelMaster> SpecialDungeonMasters { get; private set; }
    public SerializableDictionary<int, DungeonModelMaster> GuerrillaDungeonMasters { get; private set; }
    public SerializableDictionary<int, DungeonModelMaster> TicketDungeonMasters { get; private set; }
    public SerializableDictionary<int, DungeonModelMaster> GradeCertificationDungeonMasters { get; private set; }
    public SerializableDictionary<int, DungeonModelMaster> WeeklyDungeonMasters { get; private set; }

    #endregion

    #region スキル

    public SerializableDictionary<int, AbilityModelMaster> AbilityMasters { get; private set; }
    public SerializableDictionary<int, SkillModelMaster> PlayerSkillMasters { get; private set; }
    public SerializableDictionary<int, SkillModelMaster> EnemySkillMasters { get; private set; }
    public SerializableDictionary<int, FieldAbilityMaster> FieldAbilityMasters { get; private set; }

    #endregion

    #region テキスト

    public SerializableDictionary<int, string> MonsterSkillTextMasters { get; private set; }
    public SerializableDictionary<int, string> AbilityEffectTextMasters { get; private set; }
    public SerializableDictionary<int, string> EnemySkillSerifMasters { get; private set; }
    public SerializableDictionary<int, string> CombinationTextMasters { get; private set; }
    public SerializableDictionary<int, string> DungeonStoryMasters { get; private set; }
    public SerializableDictionary<int, SequenceMessageModelMaster> MonsterSerifMasters { get; private set; }

    #endregion

    #region その他

    /// <summary>
    /// Keyed by the rank column. MissionSegmentMasters is keyed by segment and LoginBonusMasters by
    /// date_num, all others in this group by id.
    /// </summary>
    public SerializableDictionary<int, PlayerRankMaster> PlayerRankCalcMasters { get; private set; }
    public SerializableDictionary<int, EventMaster> SpecialEventMasters { get; private set; }
    public SerializableDictionary<int, EventMaster> GuerrillaEventMasters { get; private set; }
    public SerializableDictionary<int, EventMaster> WeeklyEventMasters { get; private set; }
    public SerializableDictionary<int, GuerrillaTimeTable> GuerrillaGroupTimeTableMasters { get; private set; }
    public SerializableDictionary<int, GachaEventMaster> GachaEventMasters { get; private set; }
    public SerializableDictionary<int, MissionMaster> MissionTypeMasters { get; private set; }
    public SerializableDictionary<int, MailMaster> MailMessageMasters { get; private set; }
    public SerializableDictionary<int, MissionTypeMaster> DailyMissionMasters { get; private set; }
    public SerializableDictionary<int, MissionTypeMaster> RankupMissionMasters { get; private set; }
    public SerializableDictionary<int, MissionTypeMaster> EventMissionMasters { get; private set; }
    public SerializableDictionary<int, MissionTypeMaster> GradeCertificationMissionMasters { get; private set; }
    /// <summary>
    /// List properties keep rows in file order and have no key, so lookups into them have to scan.
    /// </summary>
    public List<BannerTransitionMaster> BannerTransitionMasters { get; private set; }
    /// <summary>
    /// Null when the file has no client_constant_masters list.
    /// </summary>
    public CommonDefineMaster ClientConstantMasters { get; private set; }
    public List<GameTipsMaster> TipsMasters { get; private set; }
    public List<LimitDescriptionMaster> LimitDescriptionMasters { get; private set; }
    public List<DungeonLimitMaster> NormalDungeonLimitMasters { get; private set; }
    public List<DungeonLimitMaster> SpecialDungeonLimitMasters { get; private set; }
    public List<DungeonLimitMaster> GuerrillaDungeonLimitMasters { get; private set; }
    public List<DungeonLimitMaster> WeeklyDungeonLimitMasters { get; private set; }
    public List<DungeonLimitMaster> TicketAreaTypeLimitMasters { get; private set; }
    public List<DungeonLimitMaster> GradeCertificationLimitMasters { get; private set; }
    public SerializableDictionary<int, MissionSegmentMaster> MissionSegmentMasters { get; private set; }
    public SerializableDictionary<int, LoginBonusMaster> LoginBonusMasters { get; private set; }
    public Dictionary<int, ItemPackMaster> ItemPackMasters { get; private set; }
    public Dictionary<int, StoreCampaignMaster> StoreCampaignMasters { get; private set; }
    public Dictionary<int, CampaignTargetMaster> CampaignTargetMasters { get; private set; }
    public SerializableDictionary<int, TicketMaster> TicketMasters { get; private set; }
    public SerializableDictionary<int, DungeonTicketMaster> DungeonTicketMasters { get; private set; }

    #endregion

    /// <summary>
    /// マスターファイルを読んで PlayerManager のマスターを更新し、listener に成功を返す.
    /// 読めないファイルはテーブル無しとして扱う
    /// </summary>
    public void ParseTask(string text, Action<HttpTransaction, MasterDownloadReceived> listener)
    {
        // A JSON array or any value that is not an object gives null through the as cast, and
        // Parse treats that the same as a file with no tables.
        Parse(MiniJSON.Json.Deserialize(text) as IDictionary);

        // UpdateMasters runs before the listener, so when the listener hears of success the
        // player's masters already hold the new tables.
        AbstractManager<PlayerManager>.GetInstance().UpdateMasters(this);

        if (listener != null)
        {
            // Success is reported with a new transaction and an empty MasterDownloadReceived. This
            // method has no failure path, even for text that yields no tables.
            HttpTransaction transaction = new HttpTransaction();
            transaction.State = eHttpState.Success;
            listener(transaction, new MasterDownloadReceived());
        }
    }

    void Parse(IDictionary root)
    {
        if (root == null)
        {
            // An empty Hashtable lets every reader below run unchanged and return null for its
            // table, so root needs no null check anywhere else.
            root = new Hashtable();
        }

        // モンスター
        MonsterMasters = ReadTable(root, "monster_masters", "id", ReadMonster);
        // Evolution and couple rows are filled by reflection from their CSVAttribute column names,
        // not by a hand-written reader.
        MonsterEvolutionMasters = ReadTable(root, "evolution_masters", "id", ReadByCSVAttribute<EvolutionMaster>);
        CoupleMasters = ReadTable(root, "couple_masters", "id", ReadByCSVAttribute<CoupleMaster>);
        // Limit break rows copy five columns straight into the model. No other value is derived
        // from them.
        LimitBreakMasters = ReadTable(root, "limit_break_masters", "id", row => new LimitBreakMaster
        {
            ID = GetInt(row, "id"),
            BaseMonsterMastersID = GetInt(row, "base_monster_masters_id"),
            MaterialMonsterMastersID = GetInt(row, "material_monster_masters_id"),
            AppendBP = GetInt(row, "append_bp"),
            Gold = GetInt(row, "gold"),
        });

        // ダンジョン
        DungeonAreaMasters = ReadTable(root, "dungeon_area_masters", "id", row => ReadArea(row, new AreaModelMaster()));
        // Special and grade certification areas are built as AreaModelMaster subclasses with extra
        // columns. The other four area tables share the plain reader with a new base area per row.
        SpecialDungeonAreaMasters = ReadTable(root, "special_dungeon_area_masters", "id", ReadSpecialArea);
        GuerrillaDungeonAreaMasters = ReadTable(root, "guerrilla_dungeon_area_masters", "id", row => ReadArea(row, new AreaModelMaster()));
        TicketDungeonAreaMasters = ReadTable(root, "ticket_dungeon_area_masters", "id", row => ReadArea(row, new AreaModelMaster()));
        GradeCertificationDungeonAreaMasters = ReadTable(root, "grade_certification_dungeon_area_masters", "id", ReadGradeCertificationArea);
        WeeklyDungeonAreaMasters = ReadTable(root, "weekly_dungeon_area_masters", "id", row => ReadArea(row, new AreaModelMaster()));
        // Dungeon rows have no type column. The type comes from the table the row is in, so a row
        // of guerrilla_dungeon_masters gets eDungeonTypeMaster.Guerrilla.
        DungeonMasters = ReadTable(root, "dungeon_masters", "id", row => ReadDungeon(row, eDungeonTypeMaster.Normal));
        SpecialDungeonMasters = ReadTable(root, "special_dungeon_masters", "id", row => ReadDungeon(row, eDungeonTypeMaster.Special));
        GuerrillaDungeonMasters = ReadTable(root, "guerrilla_dungeon_masters", "id", row => ReadDungeon(row, eDungeonTypeMaster.Guerrilla));
        TicketDungeonMasters = ReadTable(root, "ticket_dungeon_masters", "id", row => ReadDungeon(row, eDungeonTypeMaster.Ticket));
        GradeCertificationDungeonMasters = ReadTable(root, "grade_certification_dungeon_masters", "id", row => ReadDungeon(row, eDungeonTypeMaster.GradeCertification));
        WeeklyDungeonMasters = ReadTable(root, "weekly_dungeon_masters", "id", row => ReadDungeon(row, eDungeonTypeMaster.Weekly));

        // スキル (フィールドアビリティはアビリティを参照するので後)
        AbilityMasters = ReadTable(root, "skill_masters", "id", ReadAbility);
        // Player and enemy skills come from their own tables with the same reader, while
        // AbilityMasters above comes from the table named skill_masters.
        PlayerSkillMasters = ReadTable(root, "player_skill_masters", "id", ReadSkill);
        EnemySkillMasters = ReadTable(root, "enemy_skill_masters", "id", ReadSkill);
        // ReadFieldAbility is an instance method because it reads AbilityMasters from this same
        // parse. Moving this line above the ability table would leave every field ability without
        // its ability.
        FieldAbilityMasters = ReadTable(root, "field_ability_masters", "id", ReadFieldAbility);

        // テキスト
        MonsterSkillTextMasters = ReadTable(root, "monster_skill_text_masters", "id", row => GetString(row, "text"));
        // Each of these text tables maps a row's id to its text column alone.
        AbilityEffectTextMasters = ReadTable(root, "ability_effect_text_masters", "id", row => GetString(row, "text"));
        EnemySkillSerifMasters = ReadTable(root, "enemy_skill_serif_masters", "id", row => GetString(row, "text"));
        CombinationTextMasters = ReadTable(root, "combination_text_masters", "id", row => GetString(row, "text"));
        DungeonStoryMasters = ReadTable(root, "dungeon_story_masters", "id", row => GetString(row, "text"));
        // Serif rows are grouped by id into one message each, so they need their own reader
        // instead of ReadTable.
        MonsterSerifMasters = ReadMonsterSerif(root);

        // その他
        PlayerRankCalcMasters = ReadTable(root, "player_rank_calc_masters", "rank", row => new PlayerRankMaster
        {
            NeedExp = GetInt(row, "need_exp"),
            Stamina = GetInt(row, "stamina"),
            MissionID = GetInt(row, "mission_id"),
        });
        // The three event tables share one reader. Each keeps its own rows, even where IDs overlap
        // between tables.
        SpecialEventMasters = ReadTable(root, "special_event_masters", "id", ReadEvent);
        GuerrillaEventMasters = ReadTable(root, "guerrilla_event_masters", "id", ReadEvent);
        WeeklyEventMasters = ReadTable(root, "weekly_event_masters", "id", ReadEvent);
        GuerrillaGroupTimeTableMasters = ReadTable(root, "guerrilla_group_time_table_masters", "id", ReadGuerrillaTimeTable);
        // Gacha rows are parsed by GachaEventMaster.ConvertToModel, not by columns read here.
        GachaEventMasters = ReadTable(root, "gacha_event_masters", "id", row =>
        {
            var gacha = new GachaEventMaster();
            gacha.ConvertToModel(row);
            return gacha;
        });
        // Only three columns of a mission type row are kept.
        MissionTypeMasters = ReadTable(root, "mission_type_masters", "id", row => new MissionMaster
        {
            ID = GetInt(row, "id"),
            Name = GetString(row, "name"),
            IsClient = GetInt(row, "is_client"),
        });
        MailMessageMasters = ReadTable(root, "mail_message_masters", "id", row => new MailMaster
        {
            ID = GetInt(row, "id"),
            Type = GetInt(row, "type"),
            Title = GetString(row, "title"),
            Message = GetString(row, "message"),
        });
        DailyMissionMasters = ReadTable(root, "daily_mission_masters", "id", ReadMissionType);
        RankupMissionMasters = ReadTable(root, "rankup_mission_masters", "id", ReadMissionType);
        EventMissionMasters = ReadTable(root, "event_mission_masters", "id", ReadMissionType);
        GradeCertificationMissionMasters = ReadTable(root, "grade_certification_mission_masters", "id", ReadMissionType);
        // Each banner row becomes a default BannerTransitionMaster with no column copied, so only
        // the number and order of rows carry over.
        BannerTransitionMasters = ReadList(root, "banner_transition_masters", row => new BannerTransitionMaster());
        // Reset before the check, so a file without client_constant_masters leaves null and not
        // the previous parse's constants.
        ClientConstantMasters = null;
        IList constants = WWWReceivedBaseModel.GetList(root, "client_constant_masters");
        if (constants != null)
        {
            ClientConstantMasters = new CommonDefineMaster();
            // The constants are handed over as the whole list, not row by row.
            ClientConstantMasters.ConvertToModel(constants);
        }
        TipsMasters = ReadList(root, "tips_masters", row => new GameTipsMaster
        {
            Id = GetInt(row, "id"),
            DungeonType = GetInt(row, "dungeon_type"),
            DungeonMastersId = GetInt(row, "dungeon_masters_id"),
            LowerPlayerRank = GetInt(row, "lower_player_rank"),
            UpperPlayerRank = GetInt(row, "upper_player_rank"),
            Message = GetString(row, "message"),
        });
        LimitDescriptionMasters = ReadList(root, "limit_description_masters", row => new LimitDescriptionMaster
        {
            DungeonType = GetInt(row, "dungeon_type"),
            AreaMastersId = GetInt(row, "area_masters_id"),
            Description = GetString(row, "description"),
        });
        // The limit tables of each dungeon kind have different names but the same columns, so all
        // six share ReadDungeonLimit.
        NormalDungeonLimitMasters = ReadList(root, "dungeon_area_type_limit_masters", ReadDungeonLimit);
        SpecialDungeonLimitMasters = ReadList(root, "special_area_type_limit_masters", ReadDungeonLimit);
        GuerrillaDungeonLimitMasters = ReadList(root, "guerrilla_area_type_limit_masters", ReadDungeonLimit);
        WeeklyDungeonLimitMasters = ReadList(root, "weekly_area_type_limit_masters", ReadDungeonLimit);
        TicketAreaTypeLimitMasters = ReadList(root, "ticket_area_type_limit_masters", ReadDungeonLimit);
        GradeCertificationLimitMasters = ReadList(root, "grade_area_type_limit_masters", ReadDungeonLimit);
        // Keyed by the segment column, so a segment is looked up by its own value.
        MissionSegmentMasters = ReadTable(root, "mission_segment_masters", "segment", row =>
        {
            var segment = new MissionSegmentMaster();
            segment.ConvertToModel(row);
            return segment;
        });
        // Keyed by date_num rather than id.
        LoginBonusMasters = ReadTable(root, "login_bonus_masters", "date_num", row =>
        {
            var bonus = new LoginBonusMaster();
            bonus.ConvertToModel(row);
            return bonus;
        });
        // These three take their table names from each model's TableName and read rows through
        // IJsonModel.ConvertToModel.
        ItemPackMasters = ReadTable(root, ItemPackMaster.TableName, "id", ReadJsonModel<ItemPackMaster>);
        StoreCampaignMasters = ReadTable(root, StoreCampaignMaster.TableName, "id", ReadJsonModel<StoreCampaignMaster>);
        CampaignTargetMasters = ReadTable(root, CampaignTargetMaster.TableName, "id", ReadJsonModel<CampaignTargetMaster>);
        // Ticket models read their own row in their constructors.
        TicketMasters = ReadTable(root, "ticket_masters", "id", row => new TicketMaster(row));
        DungeonTicketMasters = ReadTable(root, "dungeon_ticket_masters", "id", row => new DungeonTicketMaster(row));
    }

    #region 行の読み込み

    static MonsterModelMaster ReadMonster(IDictionary row)
    {
        var monster = new MonsterModelMaster();
        monster.ID = GetInt(row, "id");
        monster.PictureBookID = GetInt(row, "picture_book_id");
        monster.Name = GetString(row, "name");
        monster.Category = GetInt(row, "category");
        monster.Rare = GetInt(row, "rare");
        monster.Tribe = GetInt(row, "tribe");
        monster.Size = GetInt(row, "size");
        monster.SheetID = GetInt(row, "sheet_id");
        monster.GraphicID = GetInt(row, "graphic_id");
        // open_datetime is optional. Without it OpenDateTime keeps the value the constructor gave
        // it.
        if (row.Contains("open_datetime"))
        {
            monster.OpenDateTime = WWWReceivedBaseModel.GetDateTime(row, "open_datetime");
        }

        // The player-side model is built for every monster row, whether or not enemy columns
        // follow.
        var player = new PlayerMonsterModelMaster();
        player.Cost = GetInt(row, "cost");
        // Each stat reads three columns, so HP comes from hp_min, hp_max and hp_gamma.
        ReadPowerupStatus(row, "hp", player.HP);
        ReadPowerupStatus(row, "attack", player.Attack);
        ReadPowerupStatus(row, "defence", player.Defence);
        player.Price = GetInt(row, "price");
        player.MaxLevel = GetInt(row, "max_level");
        player.MaxExp = GetInt(row, "max_exp");
        player.ExpGamma = WWWReceivedBaseModel.GetFloat(row, "exp_gamma");
        player.TrainingExp = GetInt(row, "training_exp");
        player.MixtureFactor = GetInt(row, "mixture_factor");
        player.SkillID = GetInt(row, "skill_id");
        player.AbilityID = GetInt(row, "ability_id");
        player.IsLimitBreak = GetInt(row, "is_limit_break");
        player.LimitBreakMax = GetInt(row, "limit_break_max");
        player.Attribute = GetInt(row, "attribute");
        player.AttributeMaxLevel = GetInt(row, "attribute_max_level");
        monster.PlayeredModel = player;

        // 敵として出ないモンスターには敵の情報が無い
        if (row.Contains("enemy_cost"))
        {
            // The presence of enemy_cost alone decides whether EnemyModel is built. Without it
            // EnemyModel is left as the constructor made it.
            var enemy = new EnemyMonsterModelMaster();
            enemy.Cost = GetInt(row, "enemy_cost");
            // think_scripts: the enemy's think script, one row a slot; slots past it stay ID 0 (none).
            IList scripts = WWWReceivedBaseModel.GetList(row, "think_scripts");
            // Every slot up to ThinkScriptCount is filled. If two scripts are listed, slots 0 and
            // 1 get their values and the rest get empty masters. An entry that is not an object
            // also gives an empty master, and entries past the slot count are ignored.
            for (int i = 0; i < EnemyMonsterModelMaster.ThinkScriptCount; i++)
            {
                IDictionary script = scripts != null && i < scripts.Count ? scripts[i] as IDictionary : null;
                enemy.ThinkScriptMasters[i] = script == null ? new EnemyThinkScriptMaster() : new EnemyThinkScriptMaster
                {
                    ID = GetInt(script, "id"), SkillID = GetInt(script, "skill_id"), Arg = GetInt(script, "arg"),
                    AfterID = GetInt(script, "after_id"), JumpIndex = GetInt(script, "jump_index"),
                };
            }
            monster.EnemyModel = enemy;
        }
        return monster;
    }

    /// <summary>
    /// name_min, name_max, name_gamma の3列
    /// </summary>
    static void ReadPowerupStatus(IDictionary row, string name, PowerupStatus status)
    {
        status.Min = GetInt(row, name + "_min");
        status.Max = GetInt(row, name + "_max");
        status.Gamma = WWWReceivedBaseModel.GetFloat(row, name + "_gamma");
    }

    /// <summary>
    /// CSVAttribute の付いたフィールドを、その名前の列から読む
    /// </summary>
    static T ReadByCSVAttribute<T>(IDictionary row) where T : new()
    {
        T model = new T();
        // GetFields() with no binding flags returns only public fields, so a non-public field
        // marked with CSVAttribute is never filled.
        foreach (FieldInfo field in typeof(T).GetFields())
        {
            var attribute = Attribute.GetCustomAttribute(field, typeof(CSVAttribute)) as CSVAttribute;
            if (attribute == null)
            {
                continue;
            }

            // Only int, DateTime and string fields are set. A marked field of any other type keeps
            // its default.
            if (field.FieldType == typeof(int))
            {
                field.SetValue(model, GetInt(row, attribute.Name));
            }
            else if (field.FieldType == typeof(DateTime))
            {
                field.SetValue(model, WWWReceivedBaseModel.GetDateTime(row, attribute.Name));
            }
            else if (field.FieldType == typeof(string))
            {
                field.SetValue(model, GetString(row, attribute.Name));
            }
        }
        return model;
    }

    /// <summary>
    /// Fills the area passed in and returns it, so the subclass readers can fill the shared columns
    /// first and then their own.
    /// </summary>
    static AreaModelMaster ReadArea(IDictionary row, AreaModelMaster area)
    {
        area.ID = GetInt(row, "id");
        area.DungeonType = GetInt(row, "dungeon_type");
        area.Name = GetString(row, "name");
        area.BGID = GetInt(row, "bg_id");
        area.PlusRate = GetInt(row, "plus_rate");
        area.PlusFactor = GetInt(row, "plus_factor");
        area.BossMonsterID = GetInt(row, "boss_monster_id");
        area.BossStoryID = GetInt(row, "boss_story_id");
        area.ClearGold = GetInt(row, "clear_gold");
        return area;
    }

    static AreaModelMaster ReadSpecialArea(IDictionary row)
    {
        var area = new SpecialAreaModelMaster();
        ReadArea(row, area);
        area.LowerShowExp = GetInt(row, "lower_show_exp");
        area.LowerChallengeExp = GetInt(row, "lower_challenge_exp");
        area.SortIndex = GetInt(row, "sort_index");
        return area;
    }

    static AreaModelMaster ReadGradeCertificationArea(IDictionary row)
    {
        var area = new GradeCertificationAreaModelMaster();
        ReadArea(row, area);
        area.LowerOpenSegment = GetInt(row, "lower_open_segment");
        area.UpperOpenSegment = GetInt(row, "upper_open_segment");
        area.LowerChallengeSegment = GetInt(row, "lower_challenge_segment");
        area.UpperChallengeSegment = GetInt(row, "upper_challenge_segment");
        return area;
    }

    static DungeonModelMaster ReadDungeon(IDictionary row, eDungeonTypeMaster type)
    {
        var dungeon = new DungeonModelMaster();
        // The id column becomes MasterID. ReadTable reads the same column again for the table key.
        dungeon.MasterID = GetInt(row, "id");
        dungeon.AreaMastersID = GetInt(row, "area_masters_id");
        dungeon.Name = GetString(row, "name");
        dungeon.DungeonStroyID = GetInt(row, "dungeon_story_id");
        dungeon.Stamina = GetInt(row, "stamina");
        dungeon.PlayerExp = GetInt(row, "player_exp");
        dungeon.BGMID = GetInt(row, "bgm_id");
        dungeon.FriendStamina = GetInt(row, "friend_stamina");
        dungeon.DungeonType = type;
        dungeon.Difficulty = GetInt(row, "difficulty");
        return dungeon;
    }

    /// <summary>
    /// params はアビリティコンポーネントの配列
    /// </summary>
    static AbilityModelMaster ReadAbility(IDictionary row)
    {
        var ability = new AbilityModelMaster();
        ability.ID = GetInt(row, "id");
        ability.Name = GetString(row, "name");
        ability.MessageID = GetInt(row, "message_id");
        // An ability may list any number of components. Each reads the shared skill parameter
        // columns plus its timing and trigger columns.
        List<AbilityParameterMaster> parameters = ReadList(row, "params", item =>
        {
            var parameter = new AbilityParameterMaster();
            ReadSkillParameter(item, parameter);
            parameter.ExecTiming = GetInt(item, "exec_timing");
            parameter.Trigger = GetInt(item, "trigger");
            parameter.TriggerArgument = GetInt(item, "trigger_argument");
            return parameter;
        });
        // A row without params gives an empty array rather than null, so every ability read here
        // has a Params array.
        ability.Params = (parameters != null) ? parameters.ToArray() : new AbilityParameterMaster[0];
        return ability;
    }

    /// <summary>
    /// params は3つまで. 足りない枠は ID 0 (効果なし) で埋める
    /// </summary>
    static SkillModelMaster ReadSkill(IDictionary row)
    {
        var skill = new SkillModelMaster();
        skill.ID = GetInt(row, "id");
        skill.Name = GetString(row, "name");
        skill.MessageID = GetInt(row, "message_id");
        skill.Cost = GetInt(row, "cost");
        skill.SkillRank = GetInt(row, "skill_rank");
        IList parameters = WWWReceivedBaseModel.GetList(row, "params");
        // Unlike abilities, every skill gets exactly ParameterCount entries. Listed objects fill
        // the first slots, while a missing entry or one that is not an object leaves a default
        // parameter.
        for (int i = 0; i < SkillModelMaster.ParameterCount; i++)
        {
            var parameter = new SkillParameterModelMaster();
            if (parameters != null && i < parameters.Count && parameters[i] is IDictionary)
            {
                ReadSkillParameter((IDictionary)parameters[i], parameter);
            }
            skill.Params[i] = parameter;
        }
        return skill;
    }

    /// <summary>
    /// Shared by the ability and skill readers. The ability reader passes an AbilityParameterMaster
    /// here, so that type derives from SkillParameterModelMaster.
    /// </summary>
    static void ReadSkillParameter(IDictionary item, SkillParameterModelMaster parameter)
    {
        parameter.ID = GetInt(item, "id");
        parameter.Args1 = GetInt(item, "args1");
        parameter.Args2 = GetInt(item, "args2");
        parameter.Args3 = GetInt(item, "args3");
        parameter.Target = GetInt(item, "target");
        parameter.RequireEndType = GetInt(item, "require_end_type");
        parameter.RequireEndArgument = GetInt(item, "require_end_argument");
    }

    /// <summary>
    /// 効果は同じファイルの skill_masters (アビリティ) の ability_id の行
    /// </summary>
    FieldAbilityMaster ReadFieldAbility(IDictionary row)
    {
        var field = new FieldAbilityMaster();
        field.ID = GetInt(row, "id");
        field.Description = GetString(row, "description");
        field.AreaType = GetInt(row, "area_type");
        field.AreaMastersId = GetInt(row, "area_masters_id");
        field.TargetAttribute = GetInt(row, "target_attribute");
        field.AttributeLevel = GetInt(row, "attribute_level");
        // The ability is linked while parsing, from this file's abilities only. An ability_id
        // missing from them, or a file without skill_masters, leaves Ability unset.
        int abilityId = GetInt(row, "ability_id");
        if (AbilityMasters != null && AbilityMasters.ContainsKey(abilityId))
        {
            field.Ability = AbilityMasters[abilityId];
        }
        return field;
    }

    /// <summary>
    /// 1行が1文. 同じ id の行を並び順に1つのメッセージにまとめる
    /// </summary>
    static SerializableDictionary<int, SequenceMessageModelMaster> ReadMonsterSerif(IDictionary root)
    {
        // Returns null for a missing table, like ReadTable.
        IList rows = WWWReceivedBaseModel.GetList(root, "monster_serif_masters");
        if (rows == null)
        {
            return null;
        }

        var table = new SerializableDictionary<int, SequenceMessageModelMaster>();
        foreach (object item in rows)
        {
            IDictionary row = item as IDictionary;
            if (row == null)
            {
                continue;
            }
            int id = GetInt(row, "id");
            // Rows with the same id add their text in file order: rows (7, "a") and (7, "b") give
            // message 7 with texts "a" then "b".
            if (!table.ContainsKey(id))
            {
                table.Add(id, new SequenceMessageModelMaster { ID = id });
            }
            table[id].Texts.Add(GetString(row, "text"));
        }
        return table;
    }

    static EventMaster ReadEvent(IDictionary row)
    {
        // Both dates are read with no Contains check, unlike the optional open date of monster
        // rows.
        return new EventMaster
        {
            ID = GetInt(row, "id"),
            AreaID = GetInt(row, "area_masters_id"),
            OpenDate = WWWReceivedBaseModel.GetDateTime(row, "open_datetime"),
            CloseDate = WWWReceivedBaseModel.GetDateTime(row, "close_datetime"),
        };
    }

    static GuerrillaTimeTable ReadGuerrillaTimeTable(IDictionary row)
    {
        // Each row holds one open time and one close time for each of six groups, A to F,
        // alongside its date.
        return new GuerrillaTimeTable
        {
            ID = GetInt(row, "id"),
            Date = WWWReceivedBaseModel.GetDateTime(row, "date"),
            GroupAOpen = WWWReceivedBaseModel.GetDateTime(row, "group_a_open"),
            GroupBOpen = WWWReceivedBaseModel.GetDateTime(row, "group_b_open"),
            GroupCOpen = WWWReceivedBaseModel.GetDateTime(row, "group_c_open"),
            GroupDOpen = WWWReceivedBaseModel.GetDateTime(row, "group_d_open"),
            GroupEOpen = WWWReceivedBaseModel.GetDateTime(row, "group_e_open"),
            GroupFOpen = WWWReceivedBaseModel.GetDateTime(row, "group_f_open"),
            GroupAClose = WWWReceivedBaseModel.GetDateTime(row, "group_a_close"),
            GroupBClose = WWWReceivedBaseModel.GetDateTime(row, "group_b_close"),
            GroupCClose = WWWReceivedBaseModel.GetDateTime(row, "group_c_close"),
            GroupDClose = WWWReceivedBaseModel.GetDateTime(row, "group_d_close"),
            GroupEClose = WWWReceivedBaseModel.GetDateTime(row, "group_e_close"),
            GroupFClose = WWWReceivedBaseModel.GetDateTime(row, "group_f_close"),
        };
    }

    static MissionTypeMaster ReadMissionType(IDictionary row)
    {
        // MasterID takes mission_type_masters_id, while ID takes the row's own id, which is also
        // the table key.
        return new MissionTypeMaster
        {
            ID = GetInt(row, "id"),
            MasterID = GetInt(row, "mission_type_masters_id"),
            DungeonType = GetInt(row, "dungeon_type"),
            DungeonID = GetInt(row, "dungeon_masters_id"),
        };
    }

    static DungeonLimitMaster ReadDungeonLimit(IDictionary row)
    {
        return new DungeonLimitMaster
        {
            DungeonType = GetInt(row, "dungeon_type"),
            AreaMastersId = GetInt(row, "area_masters_id"),
            ConditionId = GetInt(row, "condition_id"),
            Upper = GetInt(row, "upper"),
            Lower = GetInt(row, "lower"),
            LimitType = GetInt(row, "limit_type"),
            RequireNumber = GetInt(row, "require_number"),
        };
    }

    /// <summary>
    /// Used for tables whose model reads its own row through IJsonModel.
    /// </summary>
    static T ReadJsonModel<T>(IDictionary row) where T : IJsonModel, new()
    {
        T model = new T();
        model.ConvertToModel(row);
        return model;
    }

    #endregion

    #region テーブルの読み込み

    /// <summary>
    /// テーブルを keyColumn の値で引ける表にする. テーブルが無ければ null
    /// </summary>
    static SerializableDictionary<int, T> ReadTable<T>(IDictionary root, string tableName, string keyColumn, Func<IDictionary, T> read)
    {
        // Whether the table exists is decided by GetList. A missing table gives null, and the
        // property is set to null.
        IList rows = WWWReceivedBaseModel.GetList(root, tableName);
        if (rows == null)
        {
            return null;
        }

        var table = new SerializableDictionary<int, T>();
        foreach (object item in rows)
        {
            // Entries that are not objects are skipped without notice.
            IDictionary row = item as IDictionary;
            if (row != null)
            {
                // Indexer assignment, not Add, so a repeated key keeps the last row in file order:
                // two rows with id 3 leave only the second.
                table[GetInt(row, keyColumn)] = read(row);
            }
        }
        return table;
    }

    /// <summary>
    /// テーブルを並び順のまま読む. テーブルが無ければ null
    /// </summary>
    static List<T> ReadList<T>(IDictionary root, string tableName, Func<IDictionary, T> read)
    {
        IList rows = WWWReceivedBaseModel.GetList(root, tableName);
        if (rows == null)
        {
            return null;
        }

        var list = new List<T>();
        foreach (object item in rows)
        {
            IDictionary row = item as IDictionary;
            if (row != null)
            {
                // File order and repeated rows are both kept.
                list.Add(read(row));
            }
        }
        return list;
    }

    /// <summary>
    /// Wrappers that keep the row readers short. Missing or malformed values follow
    /// WWWReceivedBaseModel's handling.
    /// </summary>
    static int GetInt(IDictionary row, string key)
    {
        return WWWReceivedBaseModel.GetInteger(row, key);
    }

    static string GetString(IDictionary row, string key)
    {
        return WWWReceivedBaseModel.GetString(row, key);
    }

    #endregion
}
