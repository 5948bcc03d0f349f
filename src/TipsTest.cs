/*
 * Picks a random tip message from the tips masters for a player rank and dungeon. The public
 * GetTips reads the rank, dungeon type and dungeon id from the player model and passes them to the
 * overload. Start also calls the overload, 0.2 seconds in, with rank 100 and both ids 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class TipsTest : MonoBehaviour {
	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(0.2f);
		string tips = GetTips(100,0,0);
	}

	public string GetTips() {

		int rank = PlayerManager.GetInstance().PlayerModel.Rank;
		int dungeonType = PlayerManager.GetInstance().PlayerModel.SelectedDungeonType;
		int dungeonMastersId = PlayerManager.GetInstance().PlayerModel.SelectedDungeonId;

		return GetTips(rank, dungeonType, dungeonMastersId);
		
	}

	string GetTips(int rank, int dungeonType, int dungeonMastersId) {
		List<GameTipsMaster> masters = PlayerManager.GetInstance().OtherMasters.TipsMasters;

		GameTipsMaster[] datas
			= masters.Where(a => a.DungeonType == dungeonType && a.DungeonMastersId == dungeonMastersId
				&&a.LowerPlayerRank<=rank&&rank<=a.UpperPlayerRank
				

				)
			.ToArray();

		// Falls back to general tips with type and dungeon id 0; for example, rank 100 with no
		// match for its dungeon takes any 0/0 tip whose rank range holds 100, and returns an empty
		// string if there is none.
		if (datas == null || datas.Length == 0) {

			datas = masters.Where(a =>( a.DungeonType == 0 && a.DungeonMastersId ==0
				&& a.LowerPlayerRank <= rank && rank <= a.UpperPlayerRank)

				)
				.ToArray();
			if (datas == null || datas.Length == 0) {
				return string.Empty;

			}
		}
		// With integer bounds the upper value is excluded, so any index from 0 to Length-1 can be
		// picked.
		return datas[UnityEngine.Random.Range(0, datas.Length)].Message;
	}
}
