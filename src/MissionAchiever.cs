/*
 * Converts end-of-battle KPI values into achieved mission IDs. Each table maps a threshold to a
 * mission ID. Achieve adds every ID whose threshold the matching KPI value reaches, so one result
 * can cover several tiers at once. The named constants hold the same IDs the tables use.
 */
using System.Collections.Generic;
using System.Linq;

public class MissionAchiever
{
	private const int FeverCount4 = 77;

	private const int FeverCount5 = 78;

	private const int FeverCount6 = 79;

	private const int UseSkillCount10 = 95;

	private const int Combo30 = 100;

	private const int Combo35 = 101;

	private const int Combo40 = 102;

	private const int Combo45 = 103;

	private const int Combo50 = 104;

	private const int Combo55 = 105;

	private const int Combo60 = 106;

	private const int Combo65 = 107;

	private const int Combo70 = 108;

	private const int Combo75 = 109;

	private const int Combo80 = 300;

	private const int Combo85 = 301;

	private const int Combo90 = 302;

	private const int Combo95 = 303;

	private const int Combo100 = 304;

	private const int Combo105 = 305;

	private const int Combo110 = 306;

	private const int Combo115 = 307;

	private const int Combo120 = 308;

	private const int Combo125 = 309;

	private const int BreakBox4 = 110;

	private const int BreakBox6 = 111;

	private const int BreakBox8 = 112;

	private const int BreakBox10 = 113;

	private const int Damage3000 = 120;

	private const int Damage8000 = 121;

	private const int Damage10000 = 122;

	private const int Damage15000 = 123;

	private const int Damage30000 = 124;

	private const int Damage50000 = 125;

	private const int Damage150000 = 126;

	private const int Damage200000 = 127;

	private const int Damage250000 = 128;

	private const int Damage350000 = 129;

	private const int Damage400000 = 260;

	private const int Damage450000 = 261;

	private const int Damage500000 = 262;

	private const int Damage550000 = 263;

	private const int Damage600000 = 264;

	private const int Damage650000 = 265;

	private const int Damage700000 = 266;

	private const int Damage750000 = 267;

	private const int Damage800000 = 268;

	private const int Damage850000 = 269;

	private const int Damage900000 = 270;

	private const int Damage950000 = 271;

	private const int Damage1000000 = 272;

	private const int Damage1100000 = 273;

	private const int Damage1200000 = 274;

	private const int Damage1300000 = 275;

	private const int Damage1400000 = 276;

	private const int Damage1500000 = 277;

	private const int ExecFieldAbilityCount1 = 210;

	private const int ExecFieldAbilityCount2 = 211;

	private const int ExecFieldAbilityCount3 = 212;

	private const int ExecFieldAbilityCount4 = 213;

	private const int ExecFieldAbilityCount5 = 214;

	/// <summary>
	/// Maps the fever count reached to mission IDs 77–79.
	/// </summary>
	private readonly Dictionary<int, int> FeverMissionTable;

	private readonly Dictionary<int, int> UseSkillTable;

	/// <summary>
	/// Maps the per-turn combo threshold to a mission ID. Tiers 30–75 use 100–109, and tiers 80–125
	/// use 300–309.
	/// </summary>
	private readonly Dictionary<int, int> ComboTable;

	private readonly Dictionary<int, int> BreakBoxTable;

	/// <summary>
	/// Maps the hit damage threshold to a mission ID. Tiers up to 350000 use 120–129, and tiers
	/// 400000–1500000 use 260–277.
	/// </summary>
	private readonly Dictionary<int, int> DamageChallengeTable;

	/// <summary>
	/// Maps the field ability execution count 1–5 to IDs 210–214.
	/// </summary>
	private readonly Dictionary<int, int> ExecFieldPowerCount;

	public MissionAchiever()
	{
		FeverMissionTable = new Dictionary<int, int>
		{
			{ 4, 77 },
			{ 5, 78 },
			{ 6, 79 }
		};
		UseSkillTable = new Dictionary<int, int> { 
		{
			10,
			95
		} };
		ComboTable = new Dictionary<int, int>
		{
			{ 30, 100 },
			{ 35, 101 },
			{ 40, 102 },
			{ 45, 103 },
			{ 50, 104 },
			{ 55, 105 },
			{ 60, 106 },
			{ 65, 107 },
			{ 70, 108 },
			{ 75, 109 },
			{ 80, 300 },
			{ 85, 301 },
			{ 90, 302 },
			{ 95, 303 },
			{ 100, 304 },
			{ 105, 305 },
			{ 110, 306 },
			{ 115, 307 },
			{ 120, 308 },
			{ 125, 309 }
		};
		BreakBoxTable = new Dictionary<int, int>
		{
			{ 4, 110 },
			{ 6, 111 },
			{ 8, 112 },
			{ 10, 113 }
		};
		DamageChallengeTable = new Dictionary<int, int>
		{
			{ 3000, 120 },
			{ 8000, 121 },
			{ 10000, 122 },
			{ 15000, 123 },
			{ 30000, 124 },
			{ 50000, 125 },
			{ 150000, 126 },
			{ 200000, 127 },
			{ 250000, 128 },
			{ 350000, 129 },
			{ 400000, 260 },
			{ 450000, 261 },
			{ 500000, 262 },
			{ 550000, 263 },
			{ 600000, 264 },
			{ 650000, 265 },
			{ 700000, 266 },
			{ 750000, 267 },
			{ 800000, 268 },
			{ 850000, 269 },
			{ 900000, 270 },
			{ 950000, 271 },
			{ 1000000, 272 },
			{ 1100000, 273 },
			{ 1200000, 274 },
			{ 1300000, 275 },
			{ 1400000, 276 },
			{ 1500000, 277 }
		};
		ExecFieldPowerCount = new Dictionary<int, int>
		{
			{ 1, 210 },
			{ 2, 211 },
			{ 3, 212 },
			{ 4, 213 },
			{ 5, 214 }
		};
	}

	/// <summary>
	/// Thresholds are inclusive. For example, MaxDamageValue 12000 meets 3000, 8000 and 10000,
	/// adding 120, 121 and 122. A KPI of zero meets no threshold here. IDs are distinct across all
	/// tables, so none appears twice. Groups appear in table order: fever, skill, combo, box,
	/// damage, field.
	/// </summary>
	public int[] Achieve(KPIModel kpi)
	{
		List<int> list = new List<int>();
		foreach (KeyValuePair<int, int> item in FeverMissionTable)
		{
			if (item.Key <= kpi.FeverCount)
			{
				list.Add(item.Value);
			}
		}
		foreach (KeyValuePair<int, int> item2 in UseSkillTable)
		{
			if (item2.Key <= kpi.UseSkillCount)
			{
				list.Add(item2.Value);
			}
		}
		foreach (KeyValuePair<int, int> item3 in ComboTable)
		{
			// Combo missions are judged on MaxTotalInChuckerCountInTurn.
			if (item3.Key <= kpi.MaxTotalInChuckerCountInTurn)
			{
				list.Add(item3.Value);
			}
		}
		foreach (KeyValuePair<int, int> item4 in BreakBoxTable)
		{
			if (item4.Key <= kpi.BreakedBoxCountInTurn)
			{
				list.Add(item4.Value);
			}
		}
		foreach (KeyValuePair<int, int> item5 in DamageChallengeTable)
		{
			// MaxDamageValue is the running maximum kept by EnemyController.PreDamagedEvent.
			if (item5.Key <= kpi.MaxDamageValue)
			{
				list.Add(item5.Value);
			}
		}
		foreach (KeyValuePair<int, int> item6 in ExecFieldPowerCount)
		{
			if (item6.Key <= kpi.ExecFieldAbilityCount)
			{
				list.Add(item6.Value);
			}
		}
		return list.ToArray();
	}
}
