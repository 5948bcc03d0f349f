/// <summary>
/// Looks up message texts by numeric ID in the message master tables that PlayerManager holds.
/// MasterUpdate copies PlayerManager's master into a field, and every getter reads through that
/// field. So MasterUpdate has to run before any getter, and again whenever PlayerManager's master
/// changes, or lookups keep using the old tables. A missing ID yields an empty string, or null for
/// the battle-start sequence. For coupling texts, a missing ID yields a default sentence from
/// LocalizedTextManager.
/// </summary>
public class MessageManager : AbstractManager<MessageManager> {
  private AllTextMasters messageDataMaster;

  #region プロパティ

  #endregion //プロパティ
  #region 関数
  public void MasterUpdate() {
    messageDataMaster = AbstractManager<PlayerManager>.GetInstance().MessageMaster;
  }

  #region モンスター
  //モンスターのスキルメッセージを取得する
  public string GetSkillMessage(int skillMessageID) {
    // ContainsKey is checked first, so an unknown ID returns an empty string rather than being
    // read through the indexer.
    if (messageDataMaster.MonsterSkillTextMasters.ContainsKey(skillMessageID)) {
      return messageDataMaster.MonsterSkillTextMasters[skillMessageID];
    }
    return string.Empty;
  }
  //モンスターのアビリティメッセージを取得する
  public string GetAbilityMessage(int abilityMessageID) {
    if (messageDataMaster.MonsterAbilityTextMasters.ContainsKey(abilityMessageID)) {
      return messageDataMaster.MonsterAbilityTextMasters[abilityMessageID];
    }
    return string.Empty;
  }
  #endregion //モンスター
  #region 敵キャラクター
  //敵キャラクターのスキルメッセージを取得する
  public string GetEnemySkillMessage(int skillMessageID) {
    if (messageDataMaster.EnemySkillTextMasters.ContainsKey(skillMessageID)) {
      return messageDataMaster.EnemySkillTextMasters[skillMessageID];
    }
    return string.Empty;
  }
  //バトル開始時のメッセージを取得する
  public SequenceMessageModelMaster GetEnemyBattleText(int battleMessageID){
    // Unlike the string getters, a missing ID returns null here, so callers must check before
    // using the sequence.
    if (messageDataMaster.MonsterSerifTextMasters.ContainsKey(battleMessageID)) {
      return messageDataMaster.MonsterSerifTextMasters[battleMessageID];
    }
    return null;
  }
  #endregion //敵キャラクター
  #region ダンジョン
  //ダンジョンのメッセージを取得する
  public string GetDungeonText(int dungeonId) {
    if(messageDataMaster.DungeonStroyTextMasters.ContainsKey(dungeonId)) {
      return messageDataMaster.DungeonStroyTextMasters[dungeonId];
    }
    return string.Empty;
  }
  #endregion //ダンジョン
  #region カップリング
  
  /// <summary>
  /// All four coupling getters read the same CouplingTextMasters table; only the fallback key used
  /// for an absent ID differs.
  /// </summary>
  public string GetCoupleConfessionText(int coupleTextId) {
    if(messageDataMaster.CouplingTextMasters.ContainsKey(coupleTextId)) {
      return messageDataMaster.CouplingTextMasters[coupleTextId];
    }
    // The fallback goes through LocalizedTextManager.GetText, so if the language file lacks this
    // key, the result is an empty string.
    var dummyText = AbstractManager<LocalizedTextManager>.GetInstance().GetText("COUPLING_DEFAULT_TEXT_CONFESSION");
    return dummyText;
  }
  public string GetCoupleReactionText(int coupleTextId) {
    if(messageDataMaster.CouplingTextMasters.ContainsKey(coupleTextId)) {
      return messageDataMaster.CouplingTextMasters[coupleTextId];
    }
    var dummyText = AbstractManager<LocalizedTextManager>.GetInstance().GetText("COUPLING_DEFAULT_TEXT_REACTION");
    return dummyText;
  }
  public string GetCouplePositiveText(int coupleTextId) {
    if(messageDataMaster.CouplingTextMasters.ContainsKey(coupleTextId)) {
      return messageDataMaster.CouplingTextMasters[coupleTextId];
    }
    var dummyText = AbstractManager<LocalizedTextManager>.GetInstance().GetText("COUPLING_DEFAULT_TEXT_POSITIVE");
    return dummyText;
  }
  public string GetCoupleNegativeText(int coupleTextId) {
    if(messageDataMaster.CouplingTextMasters.ContainsKey(coupleTextId)) {
      return messageDataMaster.CouplingTextMasters[coupleTextId];
    }
    var dummyText = AbstractManager<LocalizedTextManager>.GetInstance().GetText("COUPLING_DEFAULT_TEXT_NEGATIVE");
    return dummyText;
  }
  #endregion //カップリング
  #endregion //関数
}
