/*
 * Holds enemy-only master data: a cost, an enemy skill and a ten-slot think-script array whose
 * slots start null. Each step record is plain integer IDs and arguments.
 */
using System;

[Serializable]
public class EnemyMonsterModelMaster
{
    public const int ThinkScriptCount = 10;

    public int Cost;
    public SkillModelMaster EnemySkill;
    public EnemyThinkScriptMaster[] ThinkScriptMasters;

    public EnemyMonsterModelMaster()
    {
        ThinkScriptMasters = new EnemyThinkScriptMaster[ThinkScriptCount];
    }
}

[Serializable]
public class EnemyThinkScriptMaster
{
    public int ID;
    public int SkillID;
    public int Arg;
    public int AfterID;
    public int JumpIndex;
}
