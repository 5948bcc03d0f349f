using System.Collections.Generic;

public class MonsterModelOrderByEvolution : IComparer<InventoryModel> 
{
	public int Compare( InventoryModel a, InventoryModel b )
	{
		PlayerManager manager = PlayerManager.GetInstance();
		
		PlayerManager.eEvolutionBaseState aState = manager.GetEvolutionBaseState( a );
		PlayerManager.eEvolutionBaseState bState = manager.GetEvolutionBaseState( b );
		
		if( aState == bState ){
			MonsterModelOrderByMonsterID comparer = new MonsterModelOrderByMonsterID();
			return comparer.Compare( a, b );
		}else{
			// When both states are CanEvolution or ShortOfGold, order falls back to picture book
			// order. CanNotEvolution always goes last.
			switch( aState ){
			case PlayerManager.eEvolutionBaseState.ShortOfGold:
			case PlayerManager.eEvolutionBaseState.CanEvolution:
				
				if( bState == PlayerManager.eEvolutionBaseState.CanEvolution || bState == PlayerManager.eEvolutionBaseState.ShortOfGold ){
					MonsterModelOrderByMonsterID comparer = new MonsterModelOrderByMonsterID();
					return comparer.Compare( a, b );
				}else{
					return -1;
				}
				
			case PlayerManager.eEvolutionBaseState.CanNotEvolution:
				return 1;
				
			// Handles the other states; they go after CanEvolution and ShortOfGold but before
			// CanNotEvolution.
			default:
				
				if( bState == PlayerManager.eEvolutionBaseState.CanEvolution || bState == PlayerManager.eEvolutionBaseState.ShortOfGold ){
					return 1;
				}else if( bState == PlayerManager.eEvolutionBaseState.CanNotEvolution ){
					return -1;
				}else{
					MonsterModelOrderByMonsterID comparer = new MonsterModelOrderByMonsterID();
					return comparer.Compare( a, b );
				}
				
			}
		}
				
	}
}
