/*
 * Sorts inventory entries by instance Level, highest first, with equal levels falling back to
 * picture-book order.
 */
using System.Collections.Generic;

public class MonsterModelOrderByLevel : IComparer<InventoryModel> 
{
		public int Compare( InventoryModel a, InventoryModel b )
		{
				if( a.Instance.Level < b.Instance.Level ){
						return 1;
				}else if( a.Instance.Level == b.Instance.Level ){
						MonsterModelOrderByMonsterID comparer = new MonsterModelOrderByMonsterID();
						return comparer.Compare( a, b );
				}

				return -1;
		}
}
