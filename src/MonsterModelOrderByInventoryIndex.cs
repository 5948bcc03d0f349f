/*
 * Sorts inventory entries by GetIndex in ascending order; equal indexes compare as 0, with no
 * further tiebreak.
 */
using System.Collections.Generic;

public class MonsterModelOrderByInventoryIndex : IComparer<InventoryModel> 
{
	public int Compare( InventoryModel a, InventoryModel b )
	{
			if( a.GetIndex < b.GetIndex ){
					return -1;
			}else if( a.GetIndex == b.GetIndex ){
					return 0;
			}
			
			return 1;
	}
}
