/*
 * Sorts inventory entries by the instance's tribe in a fixed order, and the same tribe falls back
 * to picture-book order. IsListedTribe separates the five tribes with fixed places from all
 * others, so Eat and Dragon stay ahead of unlisted tribes.
 */
using System.Collections.Generic;

public class MonsterModelOrderByTribe : IComparer<InventoryModel> 
{
		public int Compare( InventoryModel a, InventoryModel b )
		{
				eMonsterTribe aTribe = a.Instance.Tribe.Tribe;
				eMonsterTribe bTribe = b.Instance.Tribe.Tribe;
				
				if( aTribe == bTribe ){
						return new MonsterModelOrderByMonsterID().Compare( a, b );
				}else{
						// Fixed tribe order: Animal, Fish, Wizard, Dragon, Eat. Tribes not listed
						// come after them, ordered by enum value.
						switch( aTribe ){
						case eMonsterTribe.Eat:
								// Eat follows the four other listed tribes but precedes any
								// unlisted tribe.
								return IsListedTribe( bTribe ) ? 1 : -1;
						case eMonsterTribe.Fish:
								if( bTribe == eMonsterTribe.Animal ){
										return 1;
								}else{
										return -1;
								}
						case eMonsterTribe.Animal:
								return -1;
						case eMonsterTribe.Wizard:
								if( bTribe == eMonsterTribe.Animal || bTribe == eMonsterTribe.Fish ){
										return 1;
								}else{
										return -1;
								}
						case eMonsterTribe.Dragon:
								// Dragon follows Animal, Fish and Wizard, but precedes Eat and
								// every unlisted tribe.
								if( bTribe != eMonsterTribe.Eat && IsListedTribe( bTribe ) ){
										return 1;
								}else{
										return -1;
								}
						default:
								// Example: an unlisted a against Fish returns 1, so a goes after;
								// two different unlisted tribes compare by enum value.
								return IsListedTribe( bTribe ) ? 1 : aTribe.CompareTo( bTribe ); 
						}
				}
		}

		/// <summary>
		/// True for exactly the five tribes that have a fixed place in the order.
		/// </summary>
		private static bool IsListedTribe( eMonsterTribe t )
		{
				return t == eMonsterTribe.Animal || t == eMonsterTribe.Fish || t == eMonsterTribe.Wizard
						|| t == eMonsterTribe.Dragon || t == eMonsterTribe.Eat;
		}
}
