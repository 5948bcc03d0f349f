/*
 * Builds a monster icon into one sprite and switches it between white and gray tint, or between
 * active and inactive.
 */
using UnityEngine;

public class MonsterIconController : MonoBehaviour
{
	[SerializeField]
	private tk2dBaseSprite sprite;

	/// <summary>
	/// Sheet 0 is used when no sheet is given.
	/// </summary>
	public void SetIcon(int monsterID, int sheetIndex = 0)
	{
		AbstractFactory<MonsterIconFactory>.GetInstance().BuildIcon(monsterID, sheetIndex, this.sprite);
	}

	public void On()
	{
		this.sprite.color = Color.white;
	}

	public void Off()
	{
		this.sprite.color = Color.gray;
	}

	public void Disable()
	{
		this.sprite.gameObject.SetActive(false);
	}

	public void Enable()
	{
		this.sprite.gameObject.SetActive(true);
	}
}
