using UnityEngine;

/// <summary>
/// ゲームシーンのコントローラー.
/// It is the game scene's ISceneController: the gift the scene's GameController fills as the game ends (why it
/// ended) leaves with it for the title's home.
/// </summary>
public class GameSceneController : MonoBehaviour, ISceneController
{
	#region ISceneController
	public ISceneGift SendGift() {
		return FindObjectOfType<GameController>().GetGameGift;
	}

	public void ReceiveGift(ISceneGift gift) {
	}
	#endregion

	private void Awake() {
		AbstractManager<SceneManager>.GetInstance().SetupNextScene(this);
	}
}
