/*
 * Builds dungeon limit records and, 0.2 seconds after start, constructs an AreaLimitChecker from
 * the list that Test returns. Test1 through Test9 build other lists through three helpers. The
 * helpers set ConditionId to the monster, tribe or rarity constant and copy the given bounds,
 * limit type and required number. Start also fills one record of its own with the same values as
 * the one in Test.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LimitCheckTest : MonoBehaviour {

	/// <summary>
	/// Limit and Must fill LimitType, and the other three fill ConditionId; LimitMonster and Limit
	/// share the value 1, so Test9's records carry LimitType 1.
	/// </summary>
	const int Limit = 1;
	const int Must = 2;

	const int LimitMonster = 1;
	const int LimitTribe = 2;
	const int LimitRare = 3;

	int[] team = new int[] { 100311, 100700, 102200, 102300 };

	IEnumerator Start () {
		yield return new WaitForSeconds(0.2f);

		DungeonLimitMaster m = new DungeonLimitMaster();
		
		m.AreaMastersId = 1;
		m.ConditionId = 2;
		m.Upper = 2;
		m.Lower = 2;
		m.LimitType = Must;
		m.RequireNumber = 1;

		// Only Test's list reaches the checker; Test1 to Test9 build alternative lists.
		AreaLimitChecker a = new AreaLimitChecker(Test());

	}

	List<DungeonLimitMaster> Test() {
		List<DungeonLimitMaster> list = new List<DungeonLimitMaster>();

		DungeonLimitMaster m = new DungeonLimitMaster();
		
		m.AreaMastersId = 1;
		m.ConditionId = 2;
		m.Upper = 2;
		m.Lower = 2;
		m.LimitType = Must;
		m.RequireNumber = 1;

		list.Add(m);
		return list;
	}

	List<DungeonLimitMaster> Test1() {
		return new List<DungeonLimitMaster>() { GetRareLimit(1, 2, Must, 4) };
	}

	List<DungeonLimitMaster> Test2() {
		return new List<DungeonLimitMaster>() { GetTribeLimit(2, Must, 4) };
	}

	List<DungeonLimitMaster> Test3() {
		return new List<DungeonLimitMaster>() { GetTribeLimit(1, Limit,0), GetTribeLimit(4, Limit,0), GetTribeLimit(5, Limit,0) };
	}

	List<DungeonLimitMaster> Test4() {
		return new List<DungeonLimitMaster>() { GetTribeLimit(3, Must, 4), GetRareLimit(1,3,Must,4) };
	}

	List<DungeonLimitMaster> Test5() {
		return new List<DungeonLimitMaster>() { GetMonsterLimit(100700, Must,1) };
	}

	List<DungeonLimitMaster> Test6() {
		return new List<DungeonLimitMaster>() { GetMonsterLimit(100700, Limit,4) ,GetMonsterLimit(100721 , Limit,4) ,GetMonsterLimit(100722, Limit,4) };
	}

	List<DungeonLimitMaster> Test7() {
		return new List<DungeonLimitMaster>() { GetMonsterLimit(102200, Must, 1), GetMonsterLimit(102300, Limit, 2), GetMonsterLimit(102321, Limit, 2), GetMonsterLimit(102322, Limit, 2) };
	}

	List<DungeonLimitMaster> Test8() {
		return new List<DungeonLimitMaster>() { GetTribeLimit(3, Limit, 0) };
	}

	List<DungeonLimitMaster> Test9() {
		return new List<DungeonLimitMaster>() { GetMonsterLimit(100311, LimitMonster, -1), GetMonsterLimit(100312, LimitMonster, -1), GetMonsterLimit(100313, LimitMonster, -1) };
	}

	/// <summary>
	/// Tribe and monster limits put the same value in Lower and Upper, so GetMonsterLimit(100700,
	/// Limit, 4) sets both to 100700, while GetRareLimit(1, 3, Must, 4) keeps Lower 1 and Upper 3.
	/// </summary>
	DungeonLimitMaster GetTribeLimit(int tribe,int type,int require) {
		return new DungeonLimitMaster() { ConditionId = LimitTribe, Lower = tribe, Upper = tribe, LimitType = type, RequireNumber = require };
	}

	DungeonLimitMaster GetMonsterLimit(int monsterId, int type, int require) {
		return new DungeonLimitMaster() { ConditionId = LimitMonster, Lower = monsterId, Upper = monsterId, LimitType = type, RequireNumber = require };
	}

	DungeonLimitMaster GetRareLimit(int lower,int upper, int type, int require) {
		return new DungeonLimitMaster() { ConditionId = LimitRare, Lower = lower, Upper = upper, LimitType = type, RequireNumber = require };
	}
}
