/*
 * Orders MonsterModel instances by the key chosen with eMonsterSortType. Rarity, HP, Attack and
 * MaxBP put higher values first, while Tribe and Attribute follow fixed orders. When the keys are
 * equal, or the mode does not decide, the comparison falls back to the masters' PictureBookID in
 * ascending order.
 */
using System.Collections.Generic;

public class MonsterModelComaparer : IComparer<MonsterModel>
{
		private eMonsterSortType sortType = eMonsterSortType.MonsterID;
		
		public MonsterModelComaparer( eMonsterSortType sort = eMonsterSortType.MonsterID )
		{
				this.sortType = sort;
		}
		
		public int Compare( MonsterModel a, MonsterModel b )
		{
				// Both masters are fetched for every comparison, because Rarity, MaxBP and the
				// picture-book fallback read them.
				MonsterModelMaster a_master = PlayerManager.GetMonsterMaster( a.ID );
				MonsterModelMaster b_master = PlayerManager.GetMonsterMaster( b.ID );

			switch( this.sortType ){
			// For the listed tribes the order is Animal, Fish, Wizard, Dragon, Eat; when a's tribe
			// is any other, the switch breaks and picture-book order decides.
			case eMonsterSortType.Tribe:
				eMonsterTribe ta = a.Tribe.Tribe;
				eMonsterTribe tb = b.Tribe.Tribe;
				if (ta == tb) {
					break;
				} else 
				{
					switch (ta) {
					case eMonsterTribe.Eat:
						return 1;

					case eMonsterTribe.Fish:
						if (tb == eMonsterTribe.Animal) {
							return 1;
						} else {
							return -1;
						}

					case eMonsterTribe.Animal:
						return -1;

					case eMonsterTribe.Wizard:
						if (tb == eMonsterTribe.Animal || tb == eMonsterTribe.Fish) {
							return 1;
						} else {
							return -1;
						}

					case eMonsterTribe.Dragon:
						if (tb != eMonsterTribe.Eat) {
							return 1;
						} else {
							return -1;
						}

					default:
						break;
					}//switch
				}
				break; // tribe

			case eMonsterSortType.Rarity:	//レアリティ
				if( a_master.Rare != b_master.Rare )
				{
					// Returning 1 when a is lower puts higher rarity first; for example, Rare 5
					// against 3 returns -1, so 5 sorts ahead.
					if( a_master.Rare < b_master.Rare )
					{
						return 1;
					}
					else
					{
						return -1;
					}
				}
				//レアリティが一緒なら図鑑順で
				break;
				
			// For differing attributes the order is Star, Sun, Moon, Flower, None; other values
			// for a break out to picture-book order.
			case eMonsterSortType.Attribute:
				eFieldAttributeType aAttributeType = (eFieldAttributeType)a.Attribute;
				eFieldAttributeType bAttributeType = (eFieldAttributeType)b.Attribute;
				
				if( aAttributeType != bAttributeType ){
					switch( aAttributeType ){
					case eFieldAttributeType.Star:
						return -1;
						
					case eFieldAttributeType.Sun:
						if( bAttributeType == eFieldAttributeType.Star ){
							return 1;
						}else{
							return -1;
						}
						
					case eFieldAttributeType.Moon:
						if( bAttributeType == eFieldAttributeType.Star || bAttributeType == eFieldAttributeType.Sun ){
							return 1;
						}else{
							return -1;
						}
						
					case eFieldAttributeType.Flower:
						if( bAttributeType != eFieldAttributeType.None ){
							return 1;
						}else{
							return -1;
						}
						
					case eFieldAttributeType.None:
						return 1;
						
					default:
						break;
					}
				}
				//属性が一緒なら図鑑順で
				break;
				
			case eMonsterSortType.HP:
			case eMonsterSortType.Attack:
				//どうせ同じ処理なので、共通化
				int aValue;
				int bValue;
				if( this.sortType == eMonsterSortType.Attack ){
					// The sums read PlusStatus, so both models need it set, as Rebuild and
					// CopyAndAppendPlusStatus do.
					aValue = a.MasterStatus.Attack + a.PlusStatus.Attack;
					bValue = b.MasterStatus.Attack + b.PlusStatus.Attack;
				}else{
					aValue = a.MasterStatus.HP + a.PlusStatus.HP;
					bValue = b.MasterStatus.HP + b.PlusStatus.HP;
				}
				
				if( aValue < bValue ){
					return 1;
				}else if( aValue != bValue ){
					return -1;
				}
				//攻撃力や体力が一緒なら図鑑順で
				break;
				
			case eMonsterSortType.MaxBP:
				// LimitBreakMax comes from the master, not from the model's bp, and higher values
				// sort first.
				int aLimit = a_master.PlayeredModel.LimitBreakMax;
				int bLimit = b_master.PlayeredModel.LimitBreakMax;
				if( aLimit != bLimit ){
					if( aLimit < bLimit ){
						return 1;
					}else{
						return -1;
					}
				}
				//限界突破の最大値が一緒なら図鑑順で
				break;
			}

			// Shared tiebreak in ascending picture-book order; equal picture-book IDs compare as
			// 0.
			if( a_master.PictureBookID < b_master.PictureBookID )
			{
				return -1;
			}
			else if( a_master.PictureBookID == b_master.PictureBookID )
			{
				return 0;
			}
			else
			{
				return 1;
			}
		}
}//class
