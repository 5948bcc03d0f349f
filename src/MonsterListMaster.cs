/*
 * Builds the monster list from a response's "monster_list" array, one InventoryModel per
 * dictionary entry.
 */
using System.Collections.Generic;
using System.Collections;

public class MonsterListMaster
{
	protected List<InventoryModel> monster_list = null;
	public List<InventoryModel> MonsterList { get { return monster_list; } }

	public void ConvertToModel( IDictionary body )
	{
		// Each call replaces the list, so a missing array leaves it empty; MonsterList is null
		// only before the first call.
		monster_list = new List<InventoryModel>();
		var monsterbody = WWWReceivedBaseModel.GetList( body, "monster_list" );
		if (monsterbody != null) {
			for (var i = 0; i < monsterbody.Count; ++i) {
				var monster = monsterbody[i] as IDictionary;
				if (monster == null) continue;
				var inventory = new InventoryModel();
				inventory.ConvertToModel( monster );
				monster_list.Add( inventory );
			}
		}
	}
}
