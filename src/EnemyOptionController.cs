/*
 * Enemy overlay UI. Awake caches the PlusEffectController from the plusEffect sub-view, and
 * SetRareColor depends on that cache. The other methods set the turn text and the tribe sprite, or
 * hide the whole object.
 */
using UnityEngine;

public class EnemyOptionController : MonoBehaviour
{
	[SerializeField]
	private tk2dTextMesh turnText;
	[SerializeField]
	private UISubViewPrefab plusEffect;
	[SerializeField]
	private tk2dBaseSprite tribeSprite;
	[SerializeField]
	private GameObject conditionIconsRoot;

	private PlusEffectController plusEffectController;

	public GameObject ConditionIconsRoot
	{
		get {return this.conditionIconsRoot; }
	}


	private void Awake()
	{
		this.plusEffectController = this.plusEffect.Instance.GetComponent<PlusEffectController>();
	}


	public void SetTurnCount(int turnCount)
	{
		this.turnText.text = turnCount.ToString();
	}

	public void SetRareColor( int rare, bool visibility )
	{
		this.plusEffectController.SetRareColor(rare, visibility);
	}

	public void SetTribe(int tribe)
	{
		// The {0:00} format pads to two digits, e.g. tribe 3 gives "dui_ehp_tribe_03" and tribe 12
		// gives "dui_ehp_tribe_12".
		string tribeSpriteName = string.Format("dui_ehp_tribe_{0:00}", tribe);

		this.tribeSprite.SetSprite(this.tribeSprite.GetSpriteIdByName(tribeSpriteName));
	}

	public void Disable()
	{
		this.gameObject.SetActive(false);
	}
}
