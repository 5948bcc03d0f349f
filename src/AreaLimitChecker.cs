using System.Collections.Generic;

/// <summary>
/// Checks a dungeon area's entry limits (DungeonLimitMaster rows) against a team.
/// Each row picks monsters by ConditionId: monster ID, tribe or rarity between Lower and Upper.
/// A Limit row allows at most RequireNumber picked monsters; a Must row needs at least
/// RequireNumber. A team breaks the limits when any row fails.
/// </summary>
public class AreaLimitChecker
{
	/// <summary>LimitType の値</summary>
	private const int LimitTypeLimit = 1;
	private const int LimitTypeMust = 2;

	/// <summary>ConditionId の値</summary>
	private const int ConditionMonster = 1;
	private const int ConditionTribe = 2;
	private const int ConditionRare = 3;

	private List<DungeonLimitMaster> limits;

	public AreaLimitChecker(List<DungeonLimitMaster> limits)
	{
		this.limits = limits;
	}

	/// <summary>
	/// チームとヘルパーが制限に掛かるか. The helper's leader counts as a member; a null helper is
	/// skipped, and so are empty slots.
	/// </summary>
	public bool IsLimit(TeamInventoryModel team, FriendMaster helper)
	{
		List<int> monsterIds = new List<int>();
		foreach (int primaryId in team.PrimaryIds)
		{
			InventoryModel inventory = AbstractManager<PlayerManager>.GetInstance().GetInventoryMonster(primaryId);
			if (inventory != null)
			{
				monsterIds.Add(inventory.MonsterID);
			}
		}

		if (helper != null && helper.Leader != null)
		{
			monsterIds.Add(helper.Leader.MonsterID);
		}

		return IsLimit(monsterIds);
	}

	/// <summary>
	/// モンスター1体で制限に掛かるか. Only Limit rows can be broken by one monster; Must rows
	/// depend on the rest of the team.
	/// </summary>
	public bool IsLimit(int monsterId)
	{
		foreach (DungeonLimitMaster limit in limits)
		{
			if (limit.LimitType == LimitTypeLimit && IsMatch(limit, monsterId) && limit.RequireNumber < 1)
			{
				return true;
			}
		}
		return false;
	}

	private bool IsLimit(List<int> monsterIds)
	{
		foreach (DungeonLimitMaster limit in limits)
		{
			int count = 0;
			foreach (int monsterId in monsterIds)
			{
				if (IsMatch(limit, monsterId))
				{
					count++;
				}
			}

			if (limit.LimitType == LimitTypeLimit && limit.RequireNumber < count)
			{
				return true;
			}
			if (limit.LimitType == LimitTypeMust && count < limit.RequireNumber)
			{
				return true;
			}
		}
		return false;
	}

	private bool IsMatch(DungeonLimitMaster limit, int monsterId)
	{
		int value;
		switch (limit.ConditionId)
		{
		case ConditionMonster:
			value = monsterId;
			break;
		case ConditionTribe:
			value = PlayerManager.GetMonsterMaster(monsterId).Tribe;
			break;
		case ConditionRare:
			value = PlayerManager.GetMonsterMaster(monsterId).Rare;
			break;
		default:
			return false;
		}
		return limit.Lower <= value && value <= limit.Upper;
	}
}
