using UnityEngine;

/// <summary>
/// Quest list of one delivered event area, as seen in a friend's dungeons: one prebuilt row per
/// dungeon of the area with its name and the stamina it takes through a friend.
/// </summary>
public class DungeonListController : UIViewController
{
	//各行のルート
	[SerializeField]
	private GameObject[] dungeonRows;
	//ダンジョン名
	[SerializeField]
	private tk2dTextMesh[] dungeonNameTexts;
	//フレンド経由のスタミナ
	[SerializeField]
	private tk2dTextMesh[] staminaTexts;

	/// <summary>
	/// Rows are filled in master order; dungeons beyond the number of prebuilt rows are dropped,
	/// and the rows left over are hidden. As on the sortie screen, a dungeon owned by another user
	/// shows "?????" instead of its name, and the owner's own guerrilla dungeon shows its name only
	/// once it is open.
	/// </summary>
	public void SetDungeonData(AreaModelMaster area, int ownerUserId)
	{
		PlayerManager playerManager = AbstractManager<PlayerManager>.GetInstance();
		eDungeonTypeMaster dungeonType = (eDungeonTypeMaster)area.DungeonType;
		DungeonModelMaster[] dungeons = playerManager.GetDungeons(dungeonType, area.ID);

		for (int i = 0; i < dungeonRows.Length; i++)
		{
			if (dungeons.Length <= i)
			{
				dungeonRows[i].SetActive(false);
				continue;
			}

			DungeonModelMaster dungeon = dungeons[i];
			bool isOpen = ownerUserId == playerManager.UserData.UID;
			if (isOpen && dungeonType == eDungeonTypeMaster.Guerrilla)
			{
				isOpen = playerManager.PlayerModel.GuerrillaOpenDungeonIDs.Contains(dungeon.MasterID);
			}

			dungeonRows[i].SetActive(true);
			dungeonNameTexts[i].text = isOpen ? dungeon.Name : "?????";
			staminaTexts[i].text = dungeon.FriendStamina.ToString();
		}
	}

	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);
	}

	protected override void ShowUpdate(float deltaTime)
	{
		ShowFinish();
	}

	/// <summary>
	/// Hides at once; the friend screen reads activeInHierarchy to know whether the list is open.
	/// </summary>
	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide(finishedEvent, hashTag);
		HideFinish();
	}
}
