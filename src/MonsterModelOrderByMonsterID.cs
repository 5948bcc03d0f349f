/*
 * Orders entries by their masters' PictureBookID in ascending order, not by MonsterID itself, and
 * the other inventory comparers use it as their tiebreak.
 */
using System.Collections.Generic;

public class MonsterModelOrderByMonsterID : IComparer<InventoryModel> 
{
	public int Compare( InventoryModel a, InventoryModel b )
	{
		MonsterModelMaster aMaster = PlayerManager.GetMonsterMaster( a.MonsterID );
		MonsterModelMaster bMaster = PlayerManager.GetMonsterMaster( b.MonsterID );
		
		if( aMaster.PictureBookID < bMaster.PictureBookID ){
			return -1;
		}else if( aMaster.PictureBookID == bMaster.PictureBookID ){
			// Different monsters that share a picture-book ID compare as equal.
			return 0;
		}else{
			return 1;
		}
				
	}
}
