/*
 * Small IAfterCare actions that run against an EnemyController after a think step. Each one
 * reports its IAfterCare.eIndex value as an ID. In Exec, each action adds or subtracts a fixed
 * step of one to nine on the controller's ThinkScriptCounter, sets it to a fixed value from zero
 * to nine, resets the damage count or the damage total, or (AfterCareJump) only returns true.
 * EnemyThink is the abstract base for think entries. Its Initialize copies skill, argument,
 * after-care and jump values from an EnemyThinkScriptMaster row. Its Factory builds the concrete
 * subclass by name from eEnemyThinkType, falling back to EnemyThinkRandom.
 */
using System;
using UnityEngine;

/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareCounterPlus : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			// The ID is the integer value of an IAfterCare.eIndex member, so each class here is
			// paired with one enum entry and can be looked up by that number.
			return (int)IAfterCare.eIndex.CounterPlus;
		}
	}
	
	
	public bool Exec(EnemyController ec)
	{
		// Adds one to the controller's counter and returns false. Nothing bounds the value, so
		// repeated calls keep raising it.
		ec.ThinkScriptCounter += 1;

		return false;
	}
}


/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareCounterPlusTwo : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			return (int)IAfterCare.eIndex.CounterPlusTwo;
		}
	}
	
	
	public bool Exec(EnemyController ec)
	{
		// The same relative step as CounterPlus but by two, e.g. a counter at 3 becomes 5.
		ec.ThinkScriptCounter += 2;

		return false;
	}
}


/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareCounterPlusThree : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			return (int)IAfterCare.eIndex.CounterPlusThree;
		}
	}
	
	
	public bool Exec(EnemyController ec)
	{
		ec.ThinkScriptCounter += 3;

		return false;
	}
}


/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareCounterPlusFour : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			return (int)IAfterCare.eIndex.CounterPlusFour;
		}
	}


	public bool Exec(EnemyController ec)
	{
		ec.ThinkScriptCounter += 4;

		return false;
	}
}


/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareCounterPlusFive : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			return (int)IAfterCare.eIndex.CounterPlusFive;
		}
	}


	public bool Exec(EnemyController ec)
	{
		ec.ThinkScriptCounter += 5;

		return false;
	}
}


/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareCounterPlusSix : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			return (int)IAfterCare.eIndex.CounterPlusSix;
		}
	}


	public bool Exec(EnemyController ec)
	{
		ec.ThinkScriptCounter += 6;

		return false;
	}
}


/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareCounterPlusSeven : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			return (int)IAfterCare.eIndex.CounterPlusSeven;
		}
	}


	public bool Exec(EnemyController ec)
	{
		ec.ThinkScriptCounter += 7;

		return false;
	}
}


/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareCounterPlusEight : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			return (int)IAfterCare.eIndex.CounterPlusEight;
		}
	}


	public bool Exec(EnemyController ec)
	{
		ec.ThinkScriptCounter += 8;

		return false;
	}
}


/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareCounterPlusNine : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			return (int)IAfterCare.eIndex.CounterPlusNine;
		}
	}


	public bool Exec(EnemyController ec)
	{
		ec.ThinkScriptCounter += 9;

		return false;
	}
}


/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareCounterMinus : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			return (int)IAfterCare.eIndex.CounterMinus;
		}
	}
	
	
	public bool Exec(EnemyController ec)
	{
		// Subtracts with no lower bound, so a counter at 0 becomes -1 rather than stopping at
		// zero.
		ec.ThinkScriptCounter -= 1;

		return false;
	}
}


/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareCounterMinusTwo : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			return (int)IAfterCare.eIndex.CounterMinusTwo;
		}
	}


	public bool Exec(EnemyController ec)
	{
		// Relative step of minus two, e.g. 5 becomes 3 and 1 becomes -1.
		ec.ThinkScriptCounter -= 2;

		return false;
	}
}


/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareCounterMinusThree : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			return (int)IAfterCare.eIndex.CounterMinusThree;
		}
	}


	public bool Exec(EnemyController ec)
	{
		ec.ThinkScriptCounter -= 3;

		return false;
	}
}


/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareCounterMinusFour : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			return (int)IAfterCare.eIndex.CounterMinusFour;
		}
	}


	public bool Exec(EnemyController ec)
	{
		ec.ThinkScriptCounter -= 4;

		return false;
	}
}


/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareCounterMinusFive : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			return (int)IAfterCare.eIndex.CounterMinusFive;
		}
	}


	public bool Exec(EnemyController ec)
	{
		ec.ThinkScriptCounter -= 5;

		return false;
	}
}


/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareCounterMinusSix : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			return (int)IAfterCare.eIndex.CounterMinusSix;
		}
	}


	public bool Exec(EnemyController ec)
	{
		ec.ThinkScriptCounter -= 6;

		return false;
	}
}


/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareCounterMinusSeven : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			return (int)IAfterCare.eIndex.CounterMinusSeven;
		}
	}


	public bool Exec(EnemyController ec)
	{
		ec.ThinkScriptCounter -= 7;

		return false;
	}
}


/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareCounterMinusEight : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			return (int)IAfterCare.eIndex.CounterMinusEight;
		}
	}


	public bool Exec(EnemyController ec)
	{
		ec.ThinkScriptCounter -= 8;

		return false;
	}
}


/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareCounterMinusNine : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			return (int)IAfterCare.eIndex.CounterMinusNine;
		}
	}


	public bool Exec(EnemyController ec)
	{
		ec.ThinkScriptCounter -= 9;

		return false;
	}
}


/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareCounterEqualZero : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			return (int)IAfterCare.eIndex.CounterEqualZero;
		}
	}
	
	
	public bool Exec(EnemyController ec)
	{
		// Overwrites the counter whatever its current value, unlike the Plus and Minus classes
		// which move it relatively, e.g. 7 becomes 0.
		ec.ThinkScriptCounter = 0;

		return false;
	}
}


/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareCounterEqualOne : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			return (int)IAfterCare.eIndex.CounterEqualOne;
		}
	}
	
	
	public bool Exec(EnemyController ec)
	{
		// Absolute assignment, so running this twice leaves the counter at 1, not 2.
		ec.ThinkScriptCounter = 1;

		return false;
	}
}


/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareCounterEqualTwo : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			return (int)IAfterCare.eIndex.CounterEqualTwo;
		}
	}


	public bool Exec(EnemyController ec)
	{
		ec.ThinkScriptCounter = 2;

		return false;
	}
}
/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareCounterEqualThree : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			return (int)IAfterCare.eIndex.CounterEqualThree;
		}
	}


	public bool Exec(EnemyController ec)
	{
		ec.ThinkScriptCounter = 3;

		return false;
	}
}
/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareCounterEqualFour : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			return (int)IAfterCare.eIndex.CounterEqualFour;
		}
	}


	public bool Exec(EnemyController ec)
	{
		ec.ThinkScriptCounter = 4;

		return false;
	}
}


/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareCounterEqualFive : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			return (int)IAfterCare.eIndex.CounterEqualFive;
		}
	}


	public bool Exec(EnemyController ec)
	{
		ec.ThinkScriptCounter = 5;

		return false;
	}
}


/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareCounterEqualSix : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			return (int)IAfterCare.eIndex.CounterEqualSix;
		}
	}


	public bool Exec(EnemyController ec)
	{
		ec.ThinkScriptCounter = 6;

		return false;
	}
}


/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareCounterEqualSeven : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			return (int)IAfterCare.eIndex.CounterEqualSeven;
		}
	}


	public bool Exec(EnemyController ec)
	{
		ec.ThinkScriptCounter = 7;

		return false;
	}
}


/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareCounterEqualEight : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			return (int)IAfterCare.eIndex.CounterEqualEight;
		}
	}


	public bool Exec(EnemyController ec)
	{
		ec.ThinkScriptCounter = 8;

		return false;
	}
}


/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareCounterEqualNine : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			return (int)IAfterCare.eIndex.CounterEqualNine;
		}
	}


	public bool Exec(EnemyController ec)
	{
		ec.ThinkScriptCounter = 9;

		return false;
	}
}


/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareJump : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			return (int)IAfterCare.eIndex.AfterCareJump;
		}
	}
	
	
	/// <summary>
	/// Returns true without touching the controller. Every other IAfterCare class here returns
	/// false, so the caller can tell this action apart by its result alone.
	/// </summary>
	public bool Exec(EnemyController ec)
	{
		return true;
	}
}


/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareResetDamageCounter : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			return (int)IAfterCare.eIndex.ResetDamageCounter;
		}
	}


	public bool Exec(EnemyController ec)
	{
		// Passes 0 as the new value. MonsterController.ResetDamageCount assigns its argument
		// directly, so the hit count restarts from zero.
		ec.ResetDamageCount(0);

		return false;
	}
}


/// <summary>
/// 思考した結果後試行する処理.
/// </summary>
public class AfterCareResetDamageValue : IAfterCare
{
	/// <summary>
	/// 対応参考.
	/// </summary>
	public int ID
	{
		get
		{
			return (int)IAfterCare.eIndex.ResetDamageValue;
		}
	}


	public bool Exec(EnemyController ec)
	{
		// Zeroes the accumulated damage total the same way. The hit count is left as it is.
		ec.ResetDamagedValue(0);

		return false;
	}
}


/// <summary>
/// 思考の種類定義.
/// </summary>
public abstract class EnemyThink
{
	/// <summary>
	/// Each concrete think type reports its eEnemyThinkType value here. ToString casts it back to
	/// that enum to produce a name.
	/// </summary>
	public abstract int ID { get; }

	/// <summary>
	/// These four fields are filled only by Initialize. args has no public getter, so only
	/// subclasses can read it.
	/// </summary>
	protected int skillID;
	protected int args;
	protected int afterCareID;
	protected int jumpIndex;

	
	public int SkillID
	{
		get
		{
			return this.skillID;
		}
	}


	public int AfterCareID
	{
		get
		{
			return this.afterCareID;
		}
	}


	public int JumpIndex
	{
		get
		{
			// The stored value is one-based and this getter turns it into a zero-based index, e.g.
			// a master JumpIndex of 3 gives 2 and a JumpIndex of 0 gives -1.
			return this.jumpIndex - 1;
		}
	}

	
	/// <summary>
	/// Copies the four master values. Until this runs, the getters return the default 0 (JumpIndex
	/// returns -1).
	/// </summary>
	public void Initialize(EnemyThinkScriptMaster master)
	{
		this.skillID = master.SkillID;
		this.args = master.Arg;
		this.afterCareID = master.AfterID;
		this.jumpIndex = master.JumpIndex;
	}
	
	
	/// <summary>
	/// ファクトリパターン.
	/// </summary>
	/// <param name="statusId"></param>
	/// <returns></returns>
	public static EnemyThink Factory(int statusId)
	{
		// Enum.IsDefined rejects ints with no matching member, so unknown IDs go straight to the
		// fallback. For a defined value the type name is "EnemyThink" plus the member name, e.g. a
		// member named Random resolves to EnemyThinkRandom. Type.GetType with a name that is not
		// assembly-qualified searches only the calling assembly and mscorlib.
		// Activator.CreateInstance needs a public parameterless constructor.
		if (Enum.IsDefined(typeof(eEnemyThinkType), statusId))
		{
			string typeName = "EnemyThink" + (eEnemyThinkType)statusId;
			Type type = Type.GetType(typeName);
			if (type != null)
			{
				object instance = Activator.CreateInstance(type);
				if (instance != null)
				{
					return (EnemyThink)instance;
				}
			}
		}

		// Any ID that cannot be resolved to a type yields an EnemyThinkRandom, so Factory never
		// returns null.
		return (EnemyThink)(new EnemyThinkRandom());
	}


	/// <summary>
	/// 文字列化.
	/// </summary>
	/// <returns></returns>
	public override string ToString()
	{
		// Produces the enum member name for the subclass's ID, e.g. for logging which think entry
		// is active.
		return ((eEnemyThinkType)ID).ToString();
	}


	/// <summary>
	/// Each subclass decides from both teams and this enemy's controller whether the entry applies.
	/// All three are passed in per call rather than stored on the instance.
	/// </summary>
	public abstract bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController);
}
