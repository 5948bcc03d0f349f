/*
 * Puts favorite entries, whose PrimaryID is in the player's favorite list, ahead of the rest, with
 * picture-book order inside each group.
 */
using System.Collections.Generic;

public class MonsterModelOrderByFavorite : IComparer<InventoryModel> 
{
	public int Compare( InventoryModel a, InventoryModel b )
	{
		List<int> favorites = PlayerManager.GetInstance().PlayerModel.FavoriteMonsterPrimaryIds;
		
		// Contains scans the list, so each comparison costs time in proportion to the favorite
		// count.
		bool isAFav = favorites.Contains( a.PrimaryID );
		bool isBFav = favorites.Contains( b.PrimaryID );
		
		if( isAFav && !isBFav ){
			return -1;
		}else if( isAFav == isBFav ){
			MonsterModelOrderByMonsterID comparer = new MonsterModelOrderByMonsterID();
			return comparer.Compare( a, b );
		}else{
			return 1;
		}
	}
}
