/*
 * Shows the bonus door, turns a press of the push button into the door's success or failure
 * animation, and exposes coroutines that step the door through its later stages. Awake wires the
 * button and caches the door's components, then hides both objects. ShowDoor stores the finish
 * callback; when the door's animator checker finishes, OnPushedEvent reports the isOpen value that
 * SetIsOpen must have set beforehand. isRetry is shared by DummyClose and OnTouchPush, and
 * DummyClose waits until a press clears it.
 */
using UnityEngine;
using System.Collections;

public class BonusGameController : MonoBehaviour {
	[SerializeField]
	public GameObject PushButton;

	[SerializeField]
	public GameObject DoorObject;

    [SerializeField]
    public GameObject upperPrefab;

    [SerializeField]
    public GameObject lowerPrefab;

    [SerializeField]
    private GameObject[] bonusStones;

    BonusDoorController bonusDoorController;
	AnimatorStateChecker stateChecker;
	AnimatorPlayer animatorPlayer;

	System.Action<bool> pushedEvent;
	System.Action onFinishedShowDoor;

	private bool isOpen;
	private bool isRetry;
	private tk2dButtonPhysics2D button;

	void Awake () {
		button = PushButton.GetComponent<tk2dButtonPhysics2D>();
		button.ButtonPressedEvent += OnTouchPush;

		//ドアの管理	
		stateChecker = DoorObject.GetComponent<AnimatorStateChecker>();
		animatorPlayer = DoorObject.GetComponent<AnimatorPlayer>();
		bonusDoorController = DoorObject.GetComponent<BonusDoorController>();

		DoorObject.SetActive(false);
		PushButton.SetActive(false);
	}

	public void ShowDoor (System.Action<bool> onFinish) {
        for (int i = 0; i < bonusStones.Length; i++) {
            // Shows the first BonusEffectStone stones and hides the rest; a value of 2 with four
            // stones shows indices 0 and 1.
            if (i < AbstractManager<PlayerManager>.GetInstance().PlayerModel.BonusEffectStone) {
                bonusStones[i].SetActive(true);
            } else {
                bonusStones[i].SetActive(false);
            }
        }

		isRetry = false;

		pushedEvent = onFinish;


		//ドアを表示
		DoorObject.SetActive(true);
		// The checker's finish callback is replaced on every call, so only the latest onFinish
		// receives the result.
		stateChecker.OnFinishedEvent = OnPushedEvent;
		animatorPlayer.Play(0);

	}

	public void ShowOpen() {
		//ドアを表示
		isRetry = false;
		DoorObject.SetActive(true);

		bonusDoorController.Open();
	}

	void OnPushedEvent() {
		pushedEvent(isOpen);
	}

	public void DoorRestart() {
		DoorObject.SetActive(true);
		bonusDoorController.Restart();
	}

	public IEnumerator ReOpen() {
		bonusDoorController.ReOpen();
		yield return new WaitForSeconds(0.5f);
	}

	public void SetIsOpen(bool _isOpen) {
	  isOpen = _isOpen;
	}

	void OnTouchPush(tk2dButtonPhysics2D button) {
		// A press during a dummy-close wait only clears the flag, which releases the loop in
		// DummyClose.
		if (!isRetry) {
			if (isOpen) {
				bonusDoorController.BonusStart();
			} else {
				bonusDoorController.BonusFailed();
			}			
		} else { //Retry中の待機時にタッチされた場合は何も行わない
			isRetry = false;
		}
	}

	public void HalfClose () {
		bonusDoorController.StartClosing();
	}

	public void Shake(System.Action onFinish) {
		bonusDoorController.StartShake();
	}

	public IEnumerator Close() {
		// Waits 0.5 seconds, plays the closing sound, then waits another 0.5, so the coroutine
		// lasts about one second.
		bonusDoorController.BonusEnd();
		yield return new WaitForSeconds(0.5f);
		AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE0469, false);
		yield return new WaitForSeconds(0.5f);
	}

	public IEnumerator DummyClose() {
		isRetry = true;
		bonusDoorController.DummyClose ();
		yield return new WaitForSeconds(1f);
		// After the one-second wait this polls once per frame and never ends until a button press
		// clears isRetry; a press during that first second also clears it.
		while (isRetry) {
			yield return 0;
		}
	}

	public IEnumerator DummyOpen() { 
		bonusDoorController.ReChallengeSuccess();
		yield return new WaitForSeconds(1f);
	}
}
