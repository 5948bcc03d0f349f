/*
 * Keeps the ability, player skill, enemy skill and field ability masters as lists. Initialize
 * copies the values of each non-null parser dictionary into a new list and drops the keys. A null
 * parser table leaves the existing list unchanged, and a table never supplied stays null.
 */
using System;
using System.Collections.Generic;
using System.Linq;


/// <summary>
/// 全スキルマスター
/// skill_masters
/// player_skill_masters
/// enemy_skill_masters
/// </summary>
[Serializable]
public class AllSkillMasters
{
	public const string Name = "sm.bin";

	private List<AbilityModelMaster> abilityMasters;
    private List<SkillModelMaster> playerSkillMasters;
	private List<SkillModelMaster> enemySkillMasters;
	private List<FieldAbilityMaster> fieldAbilityMasters;

	public List<AbilityModelMaster> AbilityMasters
	{
		get { return abilityMasters; }
		private set { abilityMasters = value; }
	}

    /// <summary>
    /// プレイヤースキルマスター[シリアライズ用]
    /// </summary>
    public List<SkillModelMaster> PlayerSkillMasters
    {
        get { return playerSkillMasters; }
        private set { playerSkillMasters = value; }
    }

	/// <summary>
	/// 敵スキルマスター[シリアライズ用]
	/// </summary>
	public List<SkillModelMaster> EnemySkillMasters
	{
        get { return enemySkillMasters; }
        private set { enemySkillMasters = value; }
	}

    /// <summary>
    /// フィールド能力マスター[シリアライズ用]
    /// </summary>
    public List<FieldAbilityMaster> FieldAbilityMasters
    {
        get { return fieldAbilityMasters; }
        private set { fieldAbilityMasters = value; }
    }

	public void Initialize( MasterParser master )
	{
		if(master.AbilityMasters != null)
		{
			// The list follows the dictionary's enumeration order. Any lookup by id therefore has
			// to search the list rather than index it by key.
			this.abilityMasters = master.AbilityMasters.Values.ToList();
		}
	    if( master.PlayerSkillMasters != null )
	    {
	        this.playerSkillMasters = master.PlayerSkillMasters.Values.ToList();
	    }

		if( master.EnemySkillMasters != null )
		{
			enemySkillMasters = master.EnemySkillMasters.Values.ToList();
		}

        if( master.FieldAbilityMasters != null )
        {
            fieldAbilityMasters = master.FieldAbilityMasters.Values.ToList();
        }
    }
}
