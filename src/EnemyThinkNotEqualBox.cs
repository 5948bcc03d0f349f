/*
 * Enemy AI condition with ID 41 that holds when the player's drop-item list count differs from
 * args, the reverse count test of ID 38.
 */
using UnityEngine;

/// <summary>
/// 指定数ではないボックスを持っていたら
/// </summary>
public class EnemyThinkNotEqualBox : EnemyThink
{
	// ID
	#region
	/// <summary>
	/// ID
	/// </summary>
	public override int ID { get { return 41; } }
	#endregion

	#region 関数
	/// <summary>
	/// 指定数ではないボックスを持っていたらチェック
	/// </summary>
	public override bool IsAction(		MonsterTeamController playerTeam		,
										MonsterTeamController enemyTeam			,
										EnemyController thisController			)
	{
		// A team that is not a PlayerTeamController, or a null getter, still gives false, so this
		// is not a plain negation of ID 38.
		PlayerTeamController player = playerTeam as PlayerTeamController;
		if(player != null)
		{
			// プレイヤーがボックス所持可能かチェック
			if( player.GetEnableDropItemList != null &&
				player.GetEnableDropItemList().Count != args )
			{
				// With args 2, three entries return true.
				return true;
			}
		}
		// 失敗
		return false;
	}
	#endregion
}
