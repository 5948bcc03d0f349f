/*
 * Builds a battle enemy from a received dictionary. It fills master and runtime stats, drop data
 * and two dialogue IDs, then takes sheet, name, size, tribe and cost from the monster master. The
 * cost seeds a countdown of turns until the enemy acts. ConvertToModel must run first, because it
 * creates MasterStatus, which ToString reads. After that, UpdateTurn lowers the count each turn
 * and IsAction reports readiness at zero. ResetTurnCount, SetTurn and AppendTurn restore,
 * overwrite or add to the count.
 */
using System.Collections;

/// <summary>
/// Enemy model.
/// </summary>
[System.Serializable]
public class EnemyModel : MonsterModel
{
    /// <summary>
    /// DropType casts the raw integer, so 0 to 4 map in declaration order from Food to InScout; any
    /// other number gives an unnamed enum value.
    /// </summary>
    public enum eDropType
    {
        Food = 0,
        Gold,
        Egg,
        None,
        InScout,
    }

    /// <summary>
    /// The last two members restart at 0, so TurnStart has the same value as StageStart and TurnEnd
    /// the same as PushedMinion.
    /// </summary>
    public enum eMessageType
    {
        StageStart = 0,
        PushedMinion,
        AttackedMinion,
        ExecSkill,
        StageClear,
        // Indexes of MessageIDs: the line at the start of the wave and the one at its clear.
        TurnStart = 0,
        TurnEnd = 1,
    }

    private int drop_type;

    private int drop_value;

    private int position_id;

    private int selif_start_id;

    private int selif_clear_id;

    private int plus;

    public int HasGearCount = 0;

    /// <summary>
    /// 再行動までのターン数
    /// </summary>
    private int restTurnCount = 0;

    #region Setter/Getter
    public EnemyModel.eDropType DropType
    {
        get
        {
            return (eDropType)this.drop_type;
        }
    }

    public int DropCount { get { return drop_value; } }

    public int PositionID { get { return position_id; } }

    /// <summary>
    /// Allocates a new two-element array on each read, ordered start then clear to match the
    /// TurnStart and TurnEnd indexes.
    /// </summary>
    public int[] MessageIDs { get { return new int[] { selif_start_id, selif_clear_id }; } }

    public int DropPlus { get { return plus; } }

    public int RestTurnCount { get { return this.restTurnCount; } }

    #endregion

    public void ConvertToModel(IDictionary body)
    {
        this.MasterStatus = new MonsterStatusModel();
        int hp = WWWReceivedBaseModel.GetInteger(body, "hp");
        int atk = WWWReceivedBaseModel.GetInteger(body, "attack");
        int def = WWWReceivedBaseModel.GetInteger(body, "defence");
        this.MasterStatus.HP = hp;
        this.MasterStatus.Attack = atk;
        this.MasterStatus.Defence = def;

        // The three stats must be assigned before this line, because the runtime status is taken
        // from a Clone of the filled master status.
        RuntimeStatus = MasterStatus.Clone() as MonsterStatusModel;

        drop_type = WWWReceivedBaseModel.GetInteger(body, "drop_type");
        drop_value = WWWReceivedBaseModel.GetInteger(body, "drop_value");

        Level = WWWReceivedBaseModel.GetInteger(body, "level");
        ID = WWWReceivedBaseModel.GetInteger(body, "monster_id");

        plus = WWWReceivedBaseModel.GetInteger(body, "plus");

        //マスターデータ設定
        position_id = WWWReceivedBaseModel.GetInteger(body, "position_id");
        selif_start_id = WWWReceivedBaseModel.GetInteger(body, "selif_start_id");
        selif_clear_id = WWWReceivedBaseModel.GetInteger(body, "selif_clear_id");
        // The lookup uses the ID read just above, so it must follow that assignment.
        var master = PlayerManager.GetMonsterMaster(ID);
        SheetID = master.SheetID;
        Name = master.Name;
        
        //サイズ設定
        Size = (eMonsterSize)master.Size;

        // 種族設定
        Tribe = new MonsterTribe(master.Tribe);

        // Masters without enemy data fall back to a cost of 2, which also seeds the countdown
        // below.
        if (master.EnemyModel != null)
        {
            Cost = master.EnemyModel.Cost;
        }
        else
        {
            Cost = 2;
        }

        if (!AbstractManager<TutorialManager>.GetInstance().IsGameTutorial())
        {
            // Integer Range excludes its upper bound, so value is -1 or 0. With Cost 2 the first
            // wait is 1 or 2 turns, and the lower clamp bound keeps it at least 1.
            var value = UnityEngine.Random.Range(-1, 1);
            this.restTurnCount = UnityEngine.Mathf.Clamp(value + Cost, 1, value + Cost);
        }
        else
        {
            // The tutorial uses the exact Cost, so the wait does not vary.
            this.restTurnCount = Cost;
        }
    }

    /// <summary>
    /// 残りターン数をリセットする
    /// </summary>
    public void ResetTurnCount()
    {
        this.restTurnCount = Cost;
    }
    
    public void SetTurn(int turn)
    {
        this.restTurnCount = turn;
    }

    /// <summary>
    /// 次のターン行動までの残りターン数を更新する
    /// </summary>
    public void UpdateTurn()
    {
        // Floors at zero, so repeated calls keep IsAction true until the count is reset, set or
        // appended.
        this.restTurnCount--;

        if (this.restTurnCount < 0)
        {
            this.restTurnCount = 0;
        }
    }

    /// <summary>
    /// 行動決定
    /// </summary>
    public bool IsAction()
    {
        if (this.restTurnCount <= 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 再行動するまでの残りターン数に追加する
    /// </summary>
    /// <param name="appendCount">追加数</param>
    public void AppendTurn(int appendCount)
    {
        // The sum is not clamped, so a negative count that takes the total to zero or below makes
        // IsAction true.
        this.restTurnCount += appendCount;
    }

    public override string ToString()
    {

        string result = string.Empty;
        // Reports the master stats, not the runtime ones.
        result = string.Format("ID:{0}  Level:{1}\n HP:{2} ATK:{3} DEF:{4}", ID, Level, this.MasterStatus.HP, this.MasterStatus.Attack, this.MasterStatus.Defence);

        return result;
    }
}
