/*
 * Holds the monsters placed in a player or enemy team, in a fixed-size slot array. SetStatus
 * writes a model reference into a slot, and Monsters returns that same array, so callers see and
 * can change the slots directly.
 */
using System;


//=====================================================================================================
/// <summary>
/// プレイヤーチーム、エネミーチームに配置されているモンスターの情報
/// </summary>
//=====================================================================================================
[Serializable]
public class MonsterTeamModel
{
	public const int MaxEnemyTeamMonsterCount = 6;	//エネミーチームの最大数
	public const int MaxPlayerTeamMonsterCount = 4;	//プレイヤーチームの最大数

	private MonsterModel[] monsters;
	private MonsterStatusModel teamMasterStatus;
	private MonsterStatusModel teamRuntimeStatus;
	protected int totalDamage;

	public MonsterTeamModel(){
		// The array is sized to the enemy maximum of 6, which also covers the player maximum of 4;
		// slots stay null until set.
		this.monsters = new MonsterModel[MaxEnemyTeamMonsterCount];
		this.teamMasterStatus = new MonsterStatusModel();
		this.teamRuntimeStatus = new MonsterStatusModel();
		this.totalDamage = 0;
	}

	public MonsterModel[] Monsters{
		get{ return this.monsters; }
	}

	public int TotalDamage{
		// Values at or below zero are reported as 0.
		get{ return this.totalDamage <= 0? 0 : this.totalDamage; }
	}
	public void SetStatus( int slotIndex, MonsterModel status ){
		// An index outside 0 to 5 throws IndexOutOfRangeException; setting a slot replaces
		// whatever it held.
		this.monsters[slotIndex] = status;
	}
}
