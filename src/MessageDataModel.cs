/// <summary>
/// Groups battle message sequences with single-text enemy skill, skill, target and merge messages.
/// </summary>
public class MessageDataModel
{
    public SequenceMessageModelMaster[] BattleText;
    public MessageModelMaster[] EnemySkillText;
    public MessageModelMaster[] SkillText;
    public MessageModelMaster[] TargetText;
    public MessageModelMaster[] CoupleText;
}
