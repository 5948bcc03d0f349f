/*
 * Sorts inventory entries by the master's attribute, not the instance's, in the order Star, Sun,
 * Moon, Flower, None. Equal attributes fall back to picture-book order.
 */
using System.Collections.Generic;

public class MonsterModelOrderByAttribute : IComparer<InventoryModel> 
{
	public int Compare( InventoryModel a, InventoryModel b )
	{
		MonsterModelMaster aMaster = PlayerManager.GetMonsterMaster( a.MonsterID );
		MonsterModelMaster bMaster = PlayerManager.GetMonsterMaster( b.MonsterID );
		
		// Each master is fetched by MonsterID for every comparison.
		eFieldAttributeType aAttributeType = (eFieldAttributeType)aMaster.PlayeredModel.Attribute;
		eFieldAttributeType bAttributeType = (eFieldAttributeType)bMaster.PlayeredModel.Attribute;
		
		if( aAttributeType == bAttributeType ){
			MonsterModelOrderByMonsterID comparer = new MonsterModelOrderByMonsterID();
			return comparer.Compare( a, b );
		}else{
			switch( aAttributeType ){
			case eFieldAttributeType.Star:
				return -1;
				
			case eFieldAttributeType.Sun:
				if( bAttributeType == eFieldAttributeType.Star ){
					return 1;
				}else{
					return -1;
				}
				
			case eFieldAttributeType.Moon:
			if( bAttributeType == eFieldAttributeType.Star || bAttributeType == eFieldAttributeType.Sun ){
					return 1;
				}else{
					return -1;
				}
				
			case eFieldAttributeType.Flower:
				if( bAttributeType != eFieldAttributeType.None ){
					return 1;
				}else{
					return -1;
				}
				
			case eFieldAttributeType.None:
				return 1;
				
			// When a's attribute is none of the five listed, the pair compares as equal.
			default:
				return 0;
			}
		}
				
	}
}
