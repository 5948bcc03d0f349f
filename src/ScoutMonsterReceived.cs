/*
 * Passes the whole scout response body to a new MonsterListMaster, which reads it.
 */
using System.Collections;
using System.Collections.Generic;
using Eclair;

public class ScoutMonsterReceived : WWWReceivedBaseModel
{	
	// モンスターリスト
	private MonsterListMaster scout_list;
	#region PublicMethod
	
	public MonsterListMaster ScoutList
	{
		get{ return scout_list; }
		private set{ scout_list = value; }
	}
	
	/**
	 * pagoda responseの内容を変換する
	 * @param	response
	 */
	protected override void ConvertToModel (IDictionary body)
	{
		// スカウトリストの取得
		scout_list = new MonsterListMaster ();
		// Each conversion replaces the earlier list instead of adding to it.
		scout_list.ConvertToModel (body);
	}
	#endregion
}
