/*
 * Picks a random tip for the player's selected dungeon and rank. It falls back first to generic
 * tips and then to a fixed set of localized texts.
 */
using System;
using System.Linq;
using P31RestKit;
using UnityEngine;

public class GameTipsController
{
	/// <summary>
	/// The number of localized fallback tips, numbered from one.
	/// </summary>
	private const int TipsCount = 16;

	private static string GetTipsTag()
	{
		// Integer Random.Range excludes its upper bound, so this yields 1 to 16. The format pads
		// to two digits; for example, 7 gives GAME_TIPS_07.
		var random = UnityEngine.Random.Range(1, TipsCount + 1);
		return string.Format("GAME_TIPS_{0:00}", random);
	}

	public string GetTips()
	{
		var rank = AbstractManager<PlayerManager>.GetInstance().PlayerModel.Rank;
		var dungeonType = AbstractManager<PlayerManager>.GetInstance().PlayerModel.SelectedDungeonType;
		var dungeonMastersId = AbstractManager<PlayerManager>.GetInstance().PlayerModel.SelectedDungeonId;
		var gameTipsMasters = AbstractManager<PlayerManager>.GetInstance().OtherMasters.TipsMasters;
		// Both rank bounds are inclusive.
		var tips = gameTipsMasters
					.Where(a => a.DungeonType == dungeonType
						&& a.DungeonMastersId == dungeonMastersId
						&& a.LowerPlayerRank <= rank
						&& a.UpperPlayerRank >= rank)
					.ToArray();
		if (tips == null || tips.Length == 0)
		{
			// Entries with a dungeon type and id of zero serve as tips for any dungeon.
			tips = gameTipsMasters
					.Where(a => a.DungeonType == 0
						&& a.DungeonMastersId == 0
						&& a.LowerPlayerRank <= rank
						&& a.UpperPlayerRank >= rank)
					.ToArray();
			if (tips == null || tips.Length == 0)
			{
				return LocalizedTextManager.GetLocalizedText(GetTipsTag());
			}
		}
		return tips[UnityEngine.Random.Range(0, tips.Length)].Message;
	}
}
