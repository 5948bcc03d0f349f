/*
 * Keeps the title screen's player header in step with the player model: name, rank, stamina,
 * jewels, gold, avatar, mission segment and an invite icon. Start registers its update methods as
 * the model's change callbacks, then fills every field once through UpdatePlayerData, which also
 * calls the model's UpdatePlayerRank and UpdateMissionSegment. Holding this object's button shows
 * the current exp and the exp still needed for the next rank, and releasing it hides that text.
 */
using UnityEngine;

public class TitlePlayerDataController : MonoBehaviour
{
	[SerializeField] tk2dTextMesh playerNameText;
	[SerializeField] GaugeController expGauge;
	[SerializeField] GaugeController staminaGauge;
	[SerializeField] tk2dTextMesh rankText;
	[SerializeField] tk2dTextMesh staminaPerText;
	[SerializeField] tk2dTextMesh jewelCountText;
	[SerializeField] tk2dTextMesh goldCountText;
	[SerializeField] UISubViewPrefab avatarSubView;
	[SerializeField] GameObject expRank;
	[SerializeField] tk2dTextMesh expDescription;
	[SerializeField] GameObject invitedIcon;
    [SerializeField] tk2dTextMesh segmentName;

	private MonsterIconAndTribeController monsterIconAndTribe;
    private tk2dButtonPhysics2D expButton;

	void Start ()
	{
		monsterIconAndTribe = avatarSubView.Instance.GetComponent<MonsterIconAndTribeController>();

		PlayerManager manager = AbstractManager<PlayerManager>.GetInstance();
		if (manager != null) {
			PlayerModelMaster playerModel = manager.PlayerModel;
			// The handlers are assigned with = rather than added with +=, so each one replaces
			// whatever was set on the model before.
			playerModel.UpdateNowStaminaEvent = UpdateStamina;
			playerModel.UpdateGoldEvent = UpdateGold;
			playerModel.UpdateJewelEvent = UpdateJewel;
			playerModel.UpdateRankEvnet = UpdateRank;
			playerModel.UpdateExpEvnet = UpdateExp;
			playerModel.UpdateNameEvent = UpdateName;
			playerModel.UpdateAvatarMonster = UpdateAvatar;
            playerModel.UpdateMissionSegment = UpdateMissionSegment;
		}

		UpdatePlayerData();

		expButton = GetComponent<tk2dButtonPhysics2D>();
		// Pressing shows the exp description and releasing hides it.
		expButton.ButtonDownEvent += ShowExpDescription;
		expButton.ButtonUpEvent += HideExpDescription;
	}

	void UpdateStamina (int now, int max)
	{
		string color = "^3";
		// Stamina above the maximum switches the colour code, e.g. 120 and 100 give "^4120/100".
		if (max < now) {
			color = "^4"; // 赤にする
		}
		staminaPerText.text = string.Format("{2}{0}/{1}",now, max, color);
	}

	void UpdateRank(int rank)
	{
		rankText.text = rank.ToString();
	}

	void UpdateExp(int expMin, int expMax)
	{
		expGauge.SetGaugeValue(expMin, expMax);
	}

	void UpdateName(string name)
	{
		playerNameText.text = name;
	}

	void UpdateJewel(int jewel)
	{
		jewelCountText.text = jewel.ToString();
	}

	void UpdateGold(int gold)
	{
		goldCountText.text = gold.ToString();
	}

	void UpdateAvatar(int monsterid)
	{
		monsterIconAndTribe.SetMonster(monsterid);
	}

    void UpdateMissionSegment(int segment)
    {
		var dict = AbstractManager<PlayerManager>.GetInstance().OtherMasters.MissionSegmentMasters;
		// A missing master table or an unknown segment falls back to the localized default text.
		if (dict != null && dict.ContainsKey(segment)) {
			segmentName.text = dict[segment].Text;
		} else {
			segmentName.text = LocalizedTextManager.GetLocalizedText("MISSION_SEGMENT_DEFAULT_TEXT");
		}
    }

	public void UpdatePlayerData()
	{
		PlayerManager manager = AbstractManager<PlayerManager>.GetInstance();
		if (manager != null && manager.PlayerModel != null) {
			playerNameText.text = manager.PlayerModel.Name;
			staminaGauge.SetGaugeValue(1, 1);	// ゲージはスピード優先でスキップ
			rankText.text = manager.PlayerModel.Rank.ToString();
			// Unlike UpdateStamina, this first fill writes no colour code.
			staminaPerText.text = string.Format("{0}/{1}", manager.PlayerModel.NowStamina, manager.PlayerModel.MaxStamina);
			jewelCountText.text = manager.PlayerModel.Jewel.ToString();
			goldCountText.text = manager.PlayerModel.Gold.ToString();
			UpdateAvatar(manager.PlayerModel.AvatarMonsterID);

			manager.PlayerModel.UpdatePlayerRank();
			manager.PlayerModel.UpdateMissionSegment(manager.PlayerModel.MissionSegment);
			if (invitedIcon != null) {
				// The invite icon shows only below rank 5 for an invited player, e.g. an invited
				// player at rank 4 sees it and one at rank 5 does not.
				if (manager.PlayerModel.Rank < 5 && manager.PlayerModel.IsInvited) {
					invitedIcon.SetActive(true);
				} else {
					invitedIcon.SetActive(false);
				}
			}
		}
	}

	void ShowExpDescription(tk2dButtonPhysics2D button)
	{
		var manager = AbstractManager<PlayerManager>.GetInstance();
		manager.PlayerModel.UpdatePlayerRank();
		var nowRank = manager.PlayerModel.Rank;
		expRank.SetActive(true);
		var otherMaster = manager.OtherMasters;
		var nowRankExp = otherMaster.PlayerRankCalcMasters[nowRank].NeedExp;
		var nextRankExp = otherMaster.PlayerRankCalcMasters[nowRank + 1].NeedExp;
		// The remaining exp is the next rank's NeedExp minus the current Exp, e.g. 500 - 350 =
		// 150. The rank is recomputed first so that the lookup uses the current rank.
		expDescription.text = string.Format("現在経験値:{0}\nランクアップまで:{1}", manager.PlayerModel.Exp, nextRankExp - manager.PlayerModel.Exp);
	}

	void HideExpDescription(tk2dButtonPhysics2D button)
	{
		expRank.SetActive(false);
	}
}
