/*
 * Wraps a tribe id to look up its sprite name and display name, and to judge whether an attribute
 * type hits it as weak or strong. Both judgments read the shared static table, using the attribute
 * minus one as the row and the tribe minus two as the column.
 */
using UnityEngine;

public class MonsterTribe 
{
	public MonsterTribe(int id = 0)
	{
		tribe = (eMonsterTribe)id;
	}

	private enum eResultType
	{
		None,
		Week, // ▽ 弱
		Strong, // ▲ 強
	}
	/// <summary>
	/// Rows are attack attribute minus one and columns are tribe minus two, so attribute 1 against
	/// tribe 2 reads cell [0,0], which is None.
	/// </summary>
	private static eResultType[,] AttributeJudgeTable = new eResultType[,]
	{		
		{eResultType.None, eResultType.Week, eResultType.None, eResultType.Strong},
		{eResultType.Strong, eResultType.None, eResultType.Week, eResultType.None},
		{eResultType.Week, eResultType.Strong, eResultType.None, eResultType.None},
		{eResultType.None, eResultType.None, eResultType.Strong, eResultType.Week}
	}; 
	
	private static readonly string[] spriteNames = new string[]
  	{"Ci_Tribe_01", "Ci_Tribe_02", "Ci_Tribe_03", "Ci_Tribe_04",
   	"Ci_Tribe_05"};

	public eMonsterTribe Tribe{get{return tribe;}}
	
	public string GetSpriteName()
	{
		// Ids are one-based here: id 1 reads index 0 and id 5 reads index 4.
		return spriteNames[(int)tribe - 1];
	}

	/// <summary>
	/// Get the name of the sprite by tribe id.
	/// </summary>
	/// <returns>The sprite name for the tribe id.</returns>
	/// <param name="tribe">The tribe id.</param>
	public static string GetSpriteByName(int tribe)
	{
		MonsterTribe mtribe = new MonsterTribe(tribe);
		return mtribe.GetSpriteName();
    }
	
		//新タイプ
	public string GetTribeName()
	{
		switch(tribe)
		{
		case eMonsterTribe.Animal:      return "獣タイプ";
		case eMonsterTribe.Fish:        return "海タイプ";
		case eMonsterTribe.Wizard:      return "魔タイプ";
		case eMonsterTribe.Eat:         return "食タイプ";
		case eMonsterTribe.Dragon:		return "竜タイプ";
		default:                        return "食タイプ";
		}
	}
	
	private eMonsterTribe tribe;
	
	public bool IsWeek( eAttributeType type)
	{
		// Tribe ids 1 and below have no table column, so they are never weak.
		if( type == eAttributeType.None || (int)tribe <= 1 )
			return false;
		
		int attack = (int)type - 1;	
		int defence = (int)tribe - 2;
		
		if( AttributeJudgeTable[attack, defence] == eResultType.Week )
			return true;
		
		return false;
	}
	
	public bool IsStrong( eAttributeType type)
	{
		// Unlike IsWeek, this also excludes the Eat tribe, which never reports strong.
		if( type == eAttributeType.None ||tribe == eMonsterTribe.Eat || (int)tribe <= 1 )
			return false;

		int attack = (int)type - 1;	
		int defence =(int)tribe - 2;
		
		if( AttributeJudgeTable[attack, defence] == eResultType.Strong )
			return true;
		
		return false;
	}

}
