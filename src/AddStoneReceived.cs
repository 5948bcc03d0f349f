/*
 * Reads the add-stone response into a stone count and a list of store campaign ids. It also pushes
 * those ids into the player model held by PlayerManager, so converting a response has an effect
 * beyond this object.
 */
using System.Collections;
public class AddStoneReceived : WWWReceivedBaseModel
{
	protected int stone_num;
	private System.Collections.Generic.List<int> store_campaign_ids = new System.Collections.Generic.List<int>();
    public int StoneNum { get { return this.stone_num; } }
	public System.Collections.Generic.List<int> StoreCampaignIds { get { return this.store_campaign_ids; } }
	
	#region PublicMethod
	/**
	 * pagoda responseの内容を変換する
	 * @param	response
	 */
	protected override void ConvertToModel (IDictionary body)
	{
		this.stone_num = GetInteger ( body,"stone_num");
		
		IList storeCampaignResponse = GetList (body, "store_campaign_ids");
		if (storeCampaignResponse != null) {
			foreach (var storeCampaignId in storeCampaignResponse) {
				// Each entry is turned into text and then parsed, so a list such as [3, "5"]
				// becomes 3 and 5.
				store_campaign_ids.Add( int.Parse(storeCampaignId.ToString()) );
			}
		}
		// 決済キャンペーンIDをプレイヤーに登録
		AbstractManager<PlayerManager>.GetInstance().PlayerModel.UpdateStoreCampaignIds(store_campaign_ids);
	}
	
	public override string ToString ()
	{
		return "HasStone:" + stone_num;
	}
	#endregion
}
