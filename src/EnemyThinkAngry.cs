/*
 * Enemy AI condition with ID 20 that holds exactly when the evaluating enemy's own IsAngry flag is
 * set.
 */
using UnityEngine;

public class EnemyThinkAngry : EnemyThink
{
	// ID
	#region
	/// <summary>
	/// ID
	/// </summary>
	public override int ID { get { return 20; } }
	#endregion

	#region 関数
	/// <summary>
	/// 怒状態かチェック
	/// </summary>
	public override bool IsAction(		MonsterTeamController playerTeam	,
										MonsterTeamController enemyTeam	,
										EnemyController thisController		)
	{
		// Neither team argument affects the result.
		return thisController.IsAngry;
	}
	#endregion
}
