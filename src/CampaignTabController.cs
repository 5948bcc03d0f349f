/*
 * Each time the tab is shown, it asks the player manager for the active store campaign, using the
 * player's UserCreated value. It passes that campaign, which may be null, to the campaign view and
 * then shows the view with the same finished callback.
 */
using UnityEngine;

public class CampaignTabController : UITabViewController {

	[SerializeField]
	private UISubViewPrefab campaignView;

	private CampaignViewController campaignViewController;


	protected override void Awake () {
		base.Awake ();

		// Resolved once in Awake so every Show reuses the same controller. The sub-view prefab
		// must already have an instance by this point.
		campaignViewController = campaignView.Instance.GetComponent<CampaignViewController> ();
	}

	public override void Show (FinishedShowDelegate finishedEvent, int hashTag = 0) {
		base.Show (finishedEvent, hashTag);

		StoreCampaignMaster storeCampaignMaster = AbstractManager<PlayerManager>
			.GetInstance ().OtherMasters.GetActiveStoreCampaign (AbstractManager<PlayerManager>.GetInstance ().PlayerModel.UserCreated);

		campaignViewController.SetCampaign (storeCampaignMaster);

		campaignViewController.Show (finishedEvent);
	}

	public override void Hide (FinishedHideDelegate finishedEvent, int hashTag = 0) {
		base.Hide (finishedEvent, hashTag);
	}
}
