/*
 * Sets a tribe sprite and a monster icon together, from a monster model, its master record or a
 * monster ID.
 */
using UnityEngine;

public class MonsterIconAndTribeController : MonoBehaviour
{
	[SerializeField]
	private UISubViewPrefab monsterIcon;

	[SerializeField]
	private MonsterTribeController tribeSprite;

	private MonsterIconController iconController;

	private void Awake()
	{
		// Cached from the sub-view instance in Awake, so SetMonster works only after Awake has
		// run.
		this.iconController = this.monsterIcon.Instance.GetComponent<MonsterIconController>();
	}

	public void SetMonster(MonsterModel monster)
	{
		this.tribeSprite.SetTribeSprite(monster.Tribe.GetSpriteName());
		this.iconController.SetIcon(monster.ID, monster.SheetID);
	}

	public void SetMonster(MonsterModelMaster master)
	{
		this.tribeSprite.SetTribeSprite(MonsterTribe.GetSpriteByName(master.Tribe));
		this.iconController.SetIcon(master.ID, master.SheetID);
	}

	public void SetMonster(int monsterId)
	{
		// The ID form looks up the master record and reuses the master overload.
		MonsterModelMaster monsterMaster = PlayerManager.GetMonsterMaster(monsterId);
		this.SetMonster(monsterMaster);
	}
}
