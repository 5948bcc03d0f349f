/*
 * Sorts inventory entries by total HP, MasterStatus plus PlusStatus, highest first, and falls back
 * to picture-book order on ties.
 */
using System.Collections.Generic;

public class MonsterModelOrderByHP : IComparer<InventoryModel> 
{
		public int Compare( InventoryModel a, InventoryModel b )
		{
			int aHP = a.Instance.MasterStatus.HP + a.Instance.PlusStatus.HP;
			int bHP = b.Instance.MasterStatus.HP + b.Instance.PlusStatus.HP;
				if( aHP < bHP ){
						return 1;
				}else if( aHP == bHP ){
						MonsterModelOrderByMonsterID comparer = new MonsterModelOrderByMonsterID();
						return comparer.Compare( a, b );
				}

				return -1;
		}
}
