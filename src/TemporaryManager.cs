/*
 * Holds one login bonus and one game temporary master between screens. Each getter returns the
 * stored object and clears it, so a second call returns null until the matching setter runs again.
 */
using UnityEngine;

/// <summary>
/// 画面遷移やアップデート、再起動を跨いで保管しておきたい一時情報を管理
/// </summary>
public class TemporaryManager : AbstractManager<TemporaryManager>
{
	private LoginBonusModel temporaryLoginBonus;
	private GameTemporaryMaster temporaryGame;

	public void SetLoginBonus(LoginBonusModel login)
	{
		this.temporaryLoginBonus = login;
	}

	/// <summary>
	/// 一時情報を保持しているログインボーナスを取得する
	/// この呼び出しで情報を削除するためホームに戻る際は必ず取得を実行する
	/// </summary>
	/// <returns>No information: null</returns>
	public LoginBonusModel GetLoginBonus()
	{
		var ret = this.temporaryLoginBonus;
		this.temporaryLoginBonus = null;
		return ret;
	}

	public void SetGameTemporary(GameTemporaryMaster temporary)
	{
		this.temporaryGame = temporary;
	}

	public GameTemporaryMaster GetGameTemporary()
	{
		var ret = this.temporaryGame;
		this.temporaryGame = null;
		return ret;
	}
}
