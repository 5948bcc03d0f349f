using UnityEngine;

/// <summary>
/// デバッグ用のフラグ.
/// </summary>
public class DebugFlags : AbstractManager<DebugFlags>
{
	/// <summary>
	/// デバッグ攻撃で敵に与えるダメージを1にする.
	/// </summary>
	public bool NoDamageEnemy = false;
}
