/*
 * Displays a bonus key made of up to eight stones and one of three word objects, restores it from
 * the saved player model on Start, and animates stone additions and word changes in Show. Update
 * compares game time with limitDate, which UpdateKey takes from the active bonus; once the limit
 * has passed, it hides the key, zeroes the saved stone count and key type, and saves. A word value
 * maps to words[value-1], so None shows no word.
 */
using UnityEngine;
using System;
using System.Collections;

public class BonusKeyController : MonoBehaviour
{	
	public enum eWordType {
        None = 0,
        C,
        B,
        A,
	}

	public const int StoneCount = 8;

    private const string ShowTriggerName = "Show";
    private const string WaitTriggerName = "Wait";
    private const string GetGemTriggerName = "Gem1";

    private const string WordChangeTriggerName = "WordChange";

    [SerializeField]
	private GameObject[] stones;

	[SerializeField]
	private GameObject[] words;

	[SerializeField]
	private GameObject[] stoneEffects;

	[SerializeField]
	private Animator bonusAnimator;

	[SerializeField]
	private DamageTrailer trailer;

	[SerializeField]
	private GameObject effectPrefab;

	private PlayerManager playerManager;

	/// <summary>
	/// A far-future default means Update never expires the key until UpdateKey supplies a real
	/// reset time.
	/// </summary>
	private DateTime limitDate = new DateTime(3000, 1, 1);

	void Awake() {
		foreach (GameObject stone in stones) {
			stone.SetActive(false);
		}

		foreach (GameObject word in words) {
			word.SetActive(false);
		}

		playerManager = AbstractManager<PlayerManager>.GetInstance();
	}

	void Start () {
		var playerModel = AbstractManager<PlayerManager>.GetInstance().PlayerModel;
		Reset(playerModel.BonusKeyType, playerModel.BonusStone);
	}

	public void Reset(int defaultWord, int defaultStone) {
		Hide ();

		// A value of 10 shows 8 stones and a negative value shows none; stones needs at least
		// StoneCount entries for this to stay in range.
		int maxStoneCount = Mathf.Clamp(defaultStone, 0, StoneCount);
		for (int i = 0; i < maxStoneCount; ++i) {
			stones[i].SetActive(true);
		}

		// B (2) activates words[1], and values above 3 fall back to A.
		defaultWord = Mathf.Clamp(defaultWord, 0, (int)eWordType.A);
		if (0 < defaultWord) {
			words[defaultWord-1].SetActive(true);
		}
	}

	public void Hide() {
		foreach (GameObject stone in stones) {
			stone.SetActive(false);
		}

		foreach (GameObject word in words) {
			word.SetActive(false);
		}
	}

	/// <summary>
	/// maxStoneIndex is one-based: with isAdd it reveals stones[maxStoneIndex-1], so it must lie
	/// between 1 and the array length.
	/// </summary>
	public IEnumerator Show(bool isChanged, int resultWord, bool isAdd, int maxStoneIndex) {
		bonusAnimator.SetTrigger(ShowTriggerName);
		trailer.StartSimulate();
		yield return new WaitForSeconds(0.5f);
		if (isAdd) {
			yield return StartCoroutine(AddStoneTask(maxStoneIndex));
		}
		if (isChanged) {
			yield return StartCoroutine(ChangeWordTask(resultWord));
		}
		bonusAnimator.SetTrigger(WaitTriggerName);

		// Swapping the trailer's endpoints makes the second simulation run back the other way; the
		// swap is kept, so the next Show starts from the reversed direction.
		GameObject temp = trailer.TargetPosition;
		trailer.TargetPosition = trailer.SourcePosition;
		trailer.SourcePosition = temp;
		trailer.StartSimulate();
		yield return new WaitForSeconds(0.5f);
	}

	private IEnumerator AddStoneTask(int maxStoneIndex) {
		// The effect instance is parented under the stone's effect slot and destroyed about two
		// seconds later, but the slot object itself stays active.
		var instance = Instantiate(effectPrefab) as GameObject;
		stoneEffects[maxStoneIndex-1].SetActive(true);
		instance.AdoptedChild(stoneEffects[maxStoneIndex-1]);
		yield return new WaitForSeconds(0.5f);

		AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE1213, false);
		stones[maxStoneIndex-1].SetActive(true);

		yield return new WaitForSeconds(1.5f);
		Destroy(instance);
	}

	private IEnumerator ChangeWordTask(int resultWord) {
		bonusAnimator.SetTrigger(WordChangeTriggerName);
		// Words are swapped only after the change animation has run for 1.2 seconds, so the switch
		// happens in the middle of it.
		yield return new WaitForSeconds(1.2f);

		foreach (GameObject word in words) {
			word.SetActive(false);
		}

		resultWord = Mathf.Clamp(resultWord, 0, (int)eWordType.A);
		if (0 < resultWord) {
			words[resultWord-1].SetActive(true);
		}
		yield return new WaitForSeconds(2.0f);
	}

	public void UpdateKey () {
		Reset(
			AbstractManager<PlayerManager>.GetInstance().ActiveBonus.State,
			AbstractManager<PlayerManager>.GetInstance().ActiveBonus.Stone);
		limitDate = AbstractManager<PlayerManager>.GetInstance().ActiveBonus.ResetTime;
	}

	void Update() {
		// Skips the time check when no key is held, which also keeps an already cleared key from
		// being saved again every frame.
		if (playerManager.PlayerModel.BonusStone == 0 && playerManager.PlayerModel.BonusKeyType == 0) {
			return;
		}

		// Game time is stored as Unix time and converted here so it can be compared with the
		// DateTime limit.
		DateTime currenDateTime = Eclair.UnixTime.UnixTimeToDateTime(AbstractManager<PlayerManager>.GetInstance().PlayerModel.GameTimeFromUnixTime);
		if(limitDate < currenDateTime) {
			Hide();
			AbstractManager<PlayerManager>.GetInstance().PlayerModel.BonusStone = 0;
			AbstractManager<PlayerManager>.GetInstance().PlayerModel.BonusKeyType = 0;
			AbstractManager<PlayerManager>.GetInstance().Save();
		}
	}
}
