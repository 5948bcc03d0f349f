/*
 * Sorts inventory entries by BP, highest first, then by Plus, highest first, then by picture-book
 * order.
 */
using System.Collections.Generic;

public class MonsterModelOrderByPlus : IComparer<InventoryModel> 
{
		public int Compare( InventoryModel a, InventoryModel b )
		{
				//プラス値が大きいモンスターを検索
				//同じの場合モンスターIDから検索する
				if( a.BP < b.BP ){
						return 1;
				}else if( a.BP == b.BP ){                       
						// Example: with equal BP, Plus 5 against 3 skips both branches and reaches
						// the final -1, so the higher plus sorts first.
						if( a.Plus < b.Plus ){																//プラスが大きい優先表示
								return 1;
						}else if( a.Plus == b.Plus ){
								MonsterModelOrderByMonsterID comparer = new MonsterModelOrderByMonsterID();
								return comparer.Compare( a, b );
						}
				}

				return -1;
		}
}
