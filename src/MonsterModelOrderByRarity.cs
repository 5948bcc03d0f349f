/*
 * Sorts inventory entries by the master's Rare value, highest first, with equal rarity falling
 * back to picture-book order.
 */
using System.Collections.Generic;

public class MonsterModelOrderByRarity : IComparer<InventoryModel> 
{
		public int Compare( InventoryModel a, InventoryModel b )
		{
				MonsterModelMaster aMaster = PlayerManager.GetMonsterMaster( a.MonsterID );
				MonsterModelMaster bMaster = PlayerManager.GetMonsterMaster( b.MonsterID );

				if( aMaster.Rare < bMaster.Rare ){
						return 1;
				}else if( aMaster.Rare == bMaster.Rare ){
						MonsterModelOrderByMonsterID comparer = new MonsterModelOrderByMonsterID();
						return comparer.Compare( a, b );
				}

				return -1;
		}
}
