/*
 * Sorts inventory entries by total Attack, MasterStatus plus PlusStatus, highest first, and falls
 * back to picture-book order on ties.
 */
using System.Collections.Generic;

public class MonsterModelOrderByAttack : IComparer<InventoryModel> 
{
		public int Compare( InventoryModel a, InventoryModel b )
		{
			int aATK = a.Instance.MasterStatus.Attack + a.Instance.PlusStatus.Attack;
			int bATK = b.Instance.MasterStatus.Attack + b.Instance.PlusStatus.Attack;
				if( aATK < bATK ){
						return 1;
				}else if( aATK == bATK ){
						MonsterModelOrderByMonsterID comparer = new MonsterModelOrderByMonsterID();
						return comparer.Compare( a, b );
				}

				return -1;
		}
}
