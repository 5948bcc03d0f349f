using UnityEngine;

/// <summary>
/// タイトルシーンのコントローラー.
/// Joins the title scene's views: the title, the first play's agreement and name input, and the home.
/// It is the scene's ISceneController: the title's gift leaves with it, and a gift from the game goes to
/// the home.
/// </summary>
public class TitleSceneController : MonoBehaviour, ISceneController
{
	[SerializeField]
	private TitleController titleController;
	[SerializeField]
	private AgreementViewController agreementViewController;
	[SerializeField]
	private InputNameViewController inputNameViewController;
	[SerializeField]
	private HomeController homeController;

	/// <summary>
	/// 受け取ったギフト.
	/// </summary>
	private ISceneGift receivedGift;

	#region ISceneController
	public ISceneGift SendGift() {
		return this.titleController.SendGift();
	}

	public void ReceiveGift(ISceneGift gift) {
		this.receivedGift = gift;
		this.homeController.ReceiveGift(gift);
	}
	#endregion

	private void Awake() {
		this.titleController.OnFinishedLogin = this.OnFinishedLogin;
		this.titleController.ShowFirstPlayView = this.ShowFirstPlayView;
		this.agreementViewController.OnSelectAgreement = this.OnSelectAgreement;
		this.inputNameViewController.OnEnterEvent = this.OnEnterName;

		AbstractManager<SceneManager>.GetInstance().SetupNextScene(this);
	}

	private void Start() {
		// The masters saved by the last download are read before the title takes a press.
		AbstractManager<PlayerManager>.GetInstance().LoadMasters();

		// Back from a dungeon the player is logged in already, so the home shows the gift at once.
		if (this.receivedGift != null) {
			// The game left the screen faded out; the result waits for it to fade in.
			AbstractManager<FadeManager>.GetInstance().FadeIn(Color.black, 0.125f);
			this.homeController.Show(null);
		} else {
			this.titleController.Show(null);
		}
	}

	private void OnFinishedLogin() {
		// Until the tutorial's epilogue has played, login goes on with the tutorial from the step saved.
		if (!AbstractManager<TutorialManager>.GetInstance().IsAchieve(TutorialManager.eTutorialFlag.Epilogue)) {
			AbstractManager<SceneManager>.GetInstance().ChangeScene(SceneManager.eSceneType.Tutorial);
			return;
		}
		this.titleController.Hide(delegate() {
			this.homeController.Show(null);
		});
	}

	private void ShowFirstPlayView() {
		this.titleController.Hide(delegate() {
			this.agreementViewController.Show(null);
		});
	}

	private void OnSelectAgreement(bool isAgree) {
		this.agreementViewController.Hide(delegate() {
			if (isAgree) {
				this.inputNameViewController.Show(null);
			} else {
				this.titleController.Show(null);
			}
		});
	}

	/// <summary>
	/// 入力した名前でユーザーを作り、タイトルに戻る.
	/// </summary>
	private void OnEnterName(string name) {
		CreateUserPost post = new CreateUserPost();
		post.SetUserName(name);
		post.SetPushToken(AbstractManager<PlayerManager>.GetInstance().PlayerModel.PushToken);

		ConnectionClient client = new ConnectionClient();
		client.DontCheckMasterVersion = true;
		client.OnSuccessEvent = this.OnCreatedUser;
		post.OnReceivedResponseEvent = client.OnReceivedPostResult;
		client.WWWPost(post, post);
	}

	private void OnCreatedUser(WWWReceivedBaseModel received) {
		CreateuserReceived created = received as CreateuserReceived;
		PlayerManager playerManager = AbstractManager<PlayerManager>.GetInstance();
		playerManager.CreateUser(created.UserID, created.AuthKey);
		playerManager.Save();

		// The title shows the new user's ID; its button then logs in and downloads the masters the tutorial needs.
		this.inputNameViewController.Hide(delegate() {
			this.titleController.Show(null);
		});
	}
}
