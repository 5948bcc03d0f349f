/*
 * Shows or hides a help panel with a monster icon; Show activates the object, replays its first
 * animation and sets the icon, using the icon controller that Awake takes from the sub-view's
 * instance.
 */
using UnityEngine;

public class GimmickHelpController : MonoBehaviour
{
	[SerializeField] private UISubViewPrefab monsterIconSubView;
	[SerializeField] private AnimationPlayer animationPlayer;
	private MonsterIconController monsterIcon;

	private void Awake()
	{
		monsterIcon = monsterIconSubView.Instance.GetComponent<MonsterIconController>();
	}

	public void Show(int monsterId)
	{
		gameObject.SetActive(true);
		animationPlayer.RePlay(0);
		monsterIcon.SetIcon(monsterId);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
