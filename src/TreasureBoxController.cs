/*
 * Plays a treasure-box drop with sound. Drop runs box clip 0. The reveal methods run box clip 1
 * together with drop-object clip 0 for gold, 1 for a monster and 2 for a soul.
 */
using UnityEngine;

public class TreasureBoxController : MonoBehaviour {
	
	[SerializeField]
	private AnimationPlayer treasureBoxPlayer;

	[SerializeField]
	private AnimationPlayer dropObjectPlayer;

	[SerializeField]
	private tk2dTextMesh goldText;

	[SerializeField]
	private MonsterRareIconController rareIcon;

	public void Drop()
	{
		AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE1313);
		treasureBoxPlayer.Play(0);
	}

	public void ShowGold(int gold)
	{
		AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE1236);
		treasureBoxPlayer.Play(1);
		dropObjectPlayer.Play(0);
		// 300 gold shows as "300G".
		this.goldText.text = gold.ToString() + "G";
	}

	public void ShowMonster()
	{
		AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE1236);
		treasureBoxPlayer.Play(1);
		dropObjectPlayer.Play(1);
	}

	public void ShowSoul(int rare)
	{
		AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE1236);
		// The rarity icon is set before the clips start.
		this.rareIcon.SetRare(rare);
		treasureBoxPlayer.Play(1);
		dropObjectPlayer.Play(2);
	}
}
