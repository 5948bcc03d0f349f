/*
 * Puts entries the PlayerManager singleton allows as the first coupling monster, checked by
 * PrimaryID, ahead of the rest, with picture-book order inside each group.
 */
using System.Collections.Generic;

public class MonsterModelOrderByCoupling : IComparer<InventoryModel> 
{
	public int Compare( InventoryModel a, InventoryModel b )
	{
		PlayerManager manager = PlayerManager.GetInstance();
		
		bool aCan = manager.CanSelectCouplingFirstMonster( a.PrimaryID );
		bool bCan = manager.CanSelectCouplingFirstMonster( b.PrimaryID );
		
		if( aCan == bCan ){
			MonsterModelOrderByMonsterID comparer = new MonsterModelOrderByMonsterID();
			return comparer.Compare( a, b );
		}else{
			if( aCan ){
				return -1;
			}else{
				return 1;	
			}
		}
				
	}
}
