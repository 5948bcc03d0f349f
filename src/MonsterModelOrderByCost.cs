/*
 * Sorts inventory entries by their instance's Cost, highest first, with ties going to the lower
 * MonsterID.
 */
using System.Collections.Generic;

public class MonsterModelOrderByCost : IComparer<InventoryModel> 
{
		public int Compare( InventoryModel a, InventoryModel b )
		{
				if( a.Instance.Cost < b.Instance.Cost ){
						return 1;
				}else if( a.Instance.Cost == b.Instance.Cost ){
						// Ties on cost are ordered by MonsterID, ascending.
						if( a.MonsterID < b.MonsterID ){
								return - 1;
						}else if( a.MonsterID > b.MonsterID ){
								return 1;
						}else{
								return 0;
						}
				}

				return -1;
		}
}
