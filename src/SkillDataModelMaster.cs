/*
 * Groups skill masters into four ID-keyed dictionaries for player, attack, chain and enemy skills;
 * chain skills use the ability record type.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Skill data model.
/// </summary>
[Serializable]
public class SkillDataModelMaster
{
    public Dictionary<int, SkillModelMaster> PlayerSkills;
    public Dictionary<int, SkillModelMaster> AttackSkills;
    public Dictionary<int, AbilityModelMaster> ChainSkills;
    public Dictionary<int, SkillModelMaster> EnemySkills;
}
