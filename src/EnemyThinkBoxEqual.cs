/*
 * Enemy AI condition with ID 38 that holds when the player team's drop-item list has exactly args
 * entries; the enemy team and controller are unused.
 */
using UnityEngine;

/// <summary>
/// 所持ボックスチェック
/// </summary>
public class EnemyThinkBoxEqual : EnemyThink
{
	// ID
	#region
	/// <summary>
	/// ID
	/// </summary>
	public override int ID { get { return 38; } }
	#endregion

	#region 関数
	/// <summary>
	/// 所持ボックスチェック
	/// </summary>
	public override bool IsAction(		MonsterTeamController playerTeam		,
										MonsterTeamController enemyTeam		,
										EnemyController thisController			)
	{
		// The cast yields null when the team is not a PlayerTeamController, which falls through to
		// false.
		PlayerTeamController player = playerTeam as PlayerTeamController;
		if(player != null)
		{
			// プレイヤーがボックス所持可能かチェック
			if( player.GetEnableDropItemList != null &&
				player.GetEnableDropItemList().Count == args )
			{
				// With args 2, a list of two entries returns true and three entries return false.
				return true;
			}
		}
		// 失敗
		return false;
	}
	#endregion
}
