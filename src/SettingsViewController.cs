/*
 * Settings screen for BGM, sound effects, push notifications (on Android only) and message speed.
 * Each show update reads the BGM and SE flags from SoundManager into local fields, then repaints
 * every option group so the chosen option is white and the others gray. BGM and SE presses apply
 * to SoundManager at once. Message speed presses are saved to GameSettings. Push presses register
 * or unregister through a PushNotification component on a temporary GameObject, and isConnect
 * blocks Hide until the callback returns. Hide destroys that object, copies the BGM and SE flags
 * into the player model and saves it.
 */
using System;

using UnityEngine;

/// <summary>
/// 設定画面のコントローラー.
/// </summary>
public class SettingsViewController : UIViewController {
	/// <summary>
	/// ONOFF.
	/// </summary>
	[Serializable]
	public class ToggleButton {
		/// <summary>
		/// ON.
		/// </summary>
		public tk2dButtonPhysics2D	positive;
		/// <summary>
		/// OFF.
		/// </summary>
		public tk2dButtonPhysics2D	negative;

		/// <summary>
		/// These sprites are tinted to mark which side of the toggle is active; the buttons only
		/// receive presses.
		/// </summary>
		public tk2dBaseSprite	positiveSprite;
		public tk2dBaseSprite	negativeSprite;
	}

	/// <summary>
	/// Three-choice group. For message speed, the negative, natural and positive entries match
	/// Slow, Normal and High in UpdateSettingsColor.
	/// </summary>
	[Serializable]
	public class TripleButton {
		public tk2dBaseSprite positiveSprite;
		public tk2dBaseSprite naturalSprite;
		public tk2dBaseSprite negativeSprite;
		
		public tk2dButtonPhysics2D positiveButton;
		public tk2dButtonPhysics2D naturalButton;
		public tk2dButtonPhysics2D negativeButton;
	}

	/// <summary>
	/// BGMのON&OFFボタン.
	/// </summary>
	[SerializeField]
	private SettingsViewController.ToggleButton		bgmButton;
	/// <summary>
	/// SEのON&OFFボタン.
	/// </summary>
	[SerializeField]
	private SettingsViewController.ToggleButton 	seButton;
	/// <summary>
	/// 通知のON&OFFボタン.
	/// </summary>
	[SerializeField]
	private SettingsViewController.ToggleButton		notificationButton;
	/// <summary>
	/// メッセージ進行速度
	/// </summary>
	[SerializeField]
	private SettingsViewController.TripleButton		msgSpeed;
	/// <summary>
	/// プッシュ通知のルート.
	/// </summary>
	[SerializeField]
	private GameObject		pushRoot;
	/// <summary>
	/// BGMが有効かどうか.
	/// </summary>
	private bool	bgmEnabled;
	/// <summary>
	/// SEが有効かどうか.
	/// </summary>
	private bool	seEnabled;
	/// <summary>
	/// プッシュ通知のインスタンス.
	/// </summary>
	private GameObject		pushInstance;
	/// <summary>
	/// プッシュ通知.
	/// </summary>
	private PushNotification	pushNotification;
	/// <summary>
	/// 通信中かどうか.
	/// </summary>
	private bool	isConnect = false;

	protected override void Awake() {
		// Push handlers are wired only on Android. On other platforms the whole push row is
		// hidden, so those presses cannot happen.
		if(Application.platform == RuntimePlatform.Android) {
			this.notificationButton.positive.ButtonPressedEvent += this.OnPressedPushPositive;
			this.notificationButton.negative.ButtonPressedEvent += this.OnPressedPushNegative;
		} else {
			this.pushRoot.SetActive(false);
		}

		// These TagIDs are the values written into GameSettings.MessageSpeed on press and compared
		// against it in OnPressedMsgButton.
		this.msgSpeed.positiveButton.TagID = 2;
		this.msgSpeed.naturalButton.TagID = 1;
		this.msgSpeed.negativeButton.TagID = 0;

		base.Awake();
	}

	/// <summary>
	/// Handlers are added here and removed in OnDisable, so re-enabling the object does not
	/// subscribe them twice.
	/// </summary>
	private void OnEnable() {
		this.msgSpeed.positiveButton.ButtonPressedEvent += this.OnPressedMsgButton;
		this.msgSpeed.negativeButton.ButtonPressedEvent += this.OnPressedMsgButton;
		this.msgSpeed.naturalButton.ButtonPressedEvent += this.OnPressedMsgButton;


		this.bgmButton.positive.ButtonPressedEvent += this.OnPressedBGMPositive;
		this.bgmButton.negative.ButtonPressedEvent += this.OnPressedBGMNegative;
		
		this.seButton.positive.ButtonPressedEvent += this.OnPressedSEPositive;
		this.seButton.negative.ButtonPressedEvent += this.OnPressedSENegative;
	}
	private void OnDisable() {
		this.msgSpeed.positiveButton.ButtonPressedEvent -= this.OnPressedMsgButton;
		this.msgSpeed.negativeButton.ButtonPressedEvent -= this.OnPressedMsgButton;
		this.msgSpeed.naturalButton.ButtonPressedEvent -= this.OnPressedMsgButton;
		
		
		this.bgmButton.positive.ButtonPressedEvent -= this.OnPressedBGMPositive;
		this.bgmButton.negative.ButtonPressedEvent -= this.OnPressedBGMNegative;
		
		this.seButton.positive.ButtonPressedEvent -= this.OnPressedSEPositive;
		this.seButton.negative.ButtonPressedEvent -= this.OnPressedSENegative;
	}

	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0) {
		base.Show(finishedEvent, hashTag);
	}
	protected override void ShowUpdate(float deltaTime) {
		// The local flags are refreshed from SoundManager each time the screen shows, so the
		// sprites match the current sound state.
		this.bgmEnabled = AbstractManager<SoundManager>.GetInstance().BGMEnabled;
		this.seEnabled  = AbstractManager<SoundManager>.GetInstance().SEEnabled;
		this.UpdateBGMSprites();
		this.UpdateSESprites();
		this.UpdatePushSprites();
		this.UpdateSettingsColor();
		this.ShowFinish();
	}

	/// <summary>
	/// BGMをONにした際の処理.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnPressedBGMPositive(tk2dButtonPhysics2D button) {
		this.bgmEnabled = true;
		// SoundManager takes the change immediately; the player model gets it only when the screen
		// hides.
		AbstractManager<SoundManager>.GetInstance().BGMEnabled = this.bgmEnabled;

		this.UpdateBGMSprites();
	}
	/// <summary>
	/// BGMをOFFにした際の処理.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnPressedBGMNegative(tk2dButtonPhysics2D button) {
		this.bgmEnabled = false;
		AbstractManager<SoundManager>.GetInstance().BGMEnabled = this.bgmEnabled;

		this.UpdateBGMSprites();
	}
	private void UpdatePushSprites() {
		// Push state is read straight from the player model, because this class keeps no local
		// copy of it.
		if(AbstractManager<PlayerManager>.GetInstance().PlayerModel.PushEnable) {
			this.notificationButton.positiveSprite.color = Color.white;
			this.notificationButton.negativeSprite.color = Color.gray;
		} else {
			this.notificationButton.positiveSprite.color = Color.gray;
			this.notificationButton.negativeSprite.color = Color.white;
		}
	}
	/// <summary>
	/// 通知をOnにした際の処理.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnPressedPushPositive(tk2dButtonPhysics2D button) {
		// If push is already enabled, nothing is sent.
		if(AbstractManager<PlayerManager>.GetInstance().PlayerModel.PushEnable) {
			return;
		}

		// The push component is created on first use and reused until Hide destroys it.
		if(null == this.pushNotification) {
			this.pushInstance = new GameObject("Push");
			this.pushNotification = this.pushInstance.AddComponent<PushNotification>();
		}

		// While isConnect is true, Hide returns without hiding; the callback clears it on both
		// outcomes.
		this.isConnect = true;
		this.pushNotification.RequestRegisterPushNotification((token) => {
			this.isConnect = false;
			// A "dummy" token counts as failure and shows the retry message. Any other token is
			// stored, enabled and saved.
			if(token == "dummy") {
				DialogBuilder builder = new DialogBuilder();
				builder.SetMessage("通知の登録に失敗しました<br>通信状態を確認してから再度<br>お試し下さい");
				builder.SetPositiveButton("OK", null);
				AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
			} else {
				AbstractManager<PlayerManager>.GetInstance().PlayerModel.PushToken = token;
				AbstractManager<PlayerManager>.GetInstance().PlayerModel.PushEnable = true;
				AbstractManager<PlayerManager>.GetInstance().Save();
				this.UpdatePushSprites();
			}
		});
	}

	/// <summary>
	/// 通知をOFFにした際の処理.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnPressedPushNegative(tk2dButtonPhysics2D button) {
		// If push is already disabled, nothing is sent.
		if(!AbstractManager<PlayerManager>.GetInstance().PlayerModel.PushEnable) {
			return;
		}

		if(null == this.pushNotification) {
			this.pushInstance = new GameObject("Push");
			this.pushNotification = this.pushInstance.AddComponent<PushNotification>();
		}
		
		this.isConnect = true;
		this.pushNotification.Unregister((result) => {
			this.isConnect = false;

			// Only a true result turns push off; a false result leaves the setting as it was and
			// shows a retry message.
			if(result) {
				AbstractManager<PlayerManager>.GetInstance().PlayerModel.PushEnable = false;
				AbstractManager<PlayerManager>.GetInstance().Save();
				this.UpdatePushSprites();
			} else {
				DialogBuilder builder = new DialogBuilder();
				builder.SetMessage("通知の解除に失敗しました<br>通信状態を確認してから再度<br>お試し下さい");
				builder.SetPositiveButton("OK", null);
				AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
			}
		});
	}
	/// <summary>
	/// BGM設定を更新する.
	/// </summary>
	private void UpdateBGMSprites() {
		if(this.bgmEnabled) {
			this.bgmButton.positiveSprite.color = Color.white;
			this.bgmButton.negativeSprite.color = Color.gray;
		} else {
			this.bgmButton.positiveSprite.color = Color.gray;
			this.bgmButton.negativeSprite.color = Color.white;
		}
	}
	/// <summary>
	/// SEをONにした際の処理.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnPressedSEPositive(tk2dButtonPhysics2D button) {
		this.seEnabled = true;
		AbstractManager<SoundManager>.GetInstance().SEEnabled = this.seEnabled;
		
		this.UpdateSESprites();
	}
	/// <summary>
	/// SEをOFFにした際の処理.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnPressedSENegative(tk2dButtonPhysics2D button) {
		this.seEnabled = false;
		AbstractManager<SoundManager>.GetInstance().SEEnabled = this.seEnabled;
		
		this.UpdateSESprites();
	}
	/// <summary>
	/// SE設定を更新する.
	/// </summary>
	private void UpdateSESprites() {
		if(this.seEnabled) {
			this.seButton.positiveSprite.color = Color.white;
			this.seButton.negativeSprite.color = Color.gray;

		} else {
			this.seButton.positiveSprite.color = Color.gray;
			this.seButton.negativeSprite.color = Color.white;
		}
	}

	/// <summary>
	/// メッセージ速度を変更した際の処理.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnPressedMsgButton(tk2dButtonPhysics2D button) {
		// Pressing the speed that is already selected returns early, so nothing is repainted or
		// saved.
		if(button.TagID == GameSettings.Instance.MessageSpeed) {
			return;
		}

		GameSettings.Instance.MessageSpeed = button.TagID;
		this.UpdateSettingsColor();
		GameSettings.Save();
	}

	/// <summary>
	/// Settings の色を更新する.
	/// </summary>
	private void UpdateSettingsColor() {
		// A MessageSpeed that matches none of the three cases leaves all three sprite colors
		// unchanged.
		switch((GameSettings.eGameMessageSpeed)GameSettings.Instance.MessageSpeed) {
		case GameSettings.eGameMessageSpeed.Slow:
			this.SetColor(this.msgSpeed.negativeSprite, true);
			this.SetColor(this.msgSpeed.naturalSprite, false);
			this.SetColor(this.msgSpeed.positiveSprite, false);
			break;
		case GameSettings.eGameMessageSpeed.Normal:
			this.SetColor(this.msgSpeed.negativeSprite, false);
			this.SetColor(this.msgSpeed.naturalSprite, true);
			this.SetColor(this.msgSpeed.positiveSprite, false);
			break;
		case GameSettings.eGameMessageSpeed.High:
			this.SetColor(this.msgSpeed.negativeSprite, false);
			this.SetColor(this.msgSpeed.naturalSprite, false);
			this.SetColor(this.msgSpeed.positiveSprite, true);
			break;
		default :
			break;
		}
	}
	/// <summary>
	/// White marks the selected option and gray the unselected ones, the same colors used by the
	/// toggle groups.
	/// </summary>
	private void SetColor(tk2dBaseSprite _sprite, bool _enable) {
		if(_enable) {
			_sprite.color = Color.white;
		} else {
			_sprite.color = Color.gray;
		}
	}

	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0) {
		// A hide requested during a push request is dropped: finishedEvent is not called and the
		// screen stays up.
		if(this.isConnect) {
			return;
		}

		// The temporary push object is destroyed, and the next push press creates a fresh one.
		if(null != this.pushInstance) {
			UnityEngine.Object.Destroy(this.pushInstance);
			this.pushInstance = null;
			this.pushNotification = null;
		}

		base.Hide(finishedEvent, hashTag);

		// BGM and SE flags reach the player model and its save only here.
		AbstractManager<PlayerManager>.GetInstance().PlayerModel.BGMEnabled = this.bgmEnabled;
		AbstractManager<PlayerManager>.GetInstance().PlayerModel.SEEnabled = this.seEnabled;
		AbstractManager<PlayerManager>.GetInstance().Save();

		this.HideFinish();
	}
}
