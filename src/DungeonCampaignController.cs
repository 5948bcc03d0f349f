/*
 * Shows a campaign badge whose icon is picked by the campaign's type and whose text comes from the
 * campaign's prefix and suffix. It hides the whole badge when the type has no icon.
 */
using UnityEngine;

public class DungeonCampaignController : MonoBehaviour
{
	[SerializeField] tk2dSprite campaignIcon = null;
	[SerializeField] tk2dTextMesh prefix = null;
	[SerializeField] tk2dTextMesh suffix = null;

	readonly string[] SpriteNames = new string[]{
		"hd_otoku_icon01",
		"hd_otoku_icon02",
		"hd_otoku_icon03",
		"hd_otoku_icon04",
		"hd_otoku_icon05",
		"hd_otoku_icon06",
		"hd_otoku_icon07"
	};

	public void On()
	{
		gameObject.SetActive(true);
	}

	public void Off()
	{
		gameObject.SetActive(false);
	}

	public void SetCampaign(CampaignMaster.DungeonCampaignMaster.Control campaign)
	{
		// Type 0 maps to the first sprite name. A type of 7 or more has no sprite and turns the
		// badge off.
		if ((int)campaign.CampaignType < SpriteNames.Length)
		{
			var name = SpriteNames[(int)campaign.CampaignType];
			campaignIcon.gameObject.SetActive(true);
			campaignIcon.SetSprite( campaignIcon.GetSpriteIdByName( name ) );
			prefix.text = campaign.GetPrefix();
			suffix.text = campaign.GetSuffix();
		}
		else
		{
			Off();
		}
	}
}
