using UnityEngine;

/// <summary>
/// シーン遷移を管理するマネージャー.
/// A scene's controller registers through SetupNextScene and receives the gift that the controller of
/// the scene left behind sent (ISceneController.SendGift) when ChangeScene was called.
/// </summary>
public class SceneManager : AbstractManager<SceneManager>
{
	/// <summary>
	/// シーンの種類. The name of each value is the name of its scene.
	/// </summary>
	public enum eSceneType
	{
		Boot,
		Title,
		Game,
		Tutorial,
	}

	/// <summary>
	/// 次のシーンに渡すギフト. Static, so it is kept across the scene load whichever object holds the manager.
	/// </summary>
	private static ISceneGift nextGift;

	/// <summary>
	/// 現在のシーンのコントローラー.
	/// </summary>
	private ISceneController currentScene;

	/// <summary>
	/// The boot scene brings up the managers, this one among them; from there the game goes on to the title.
	/// </summary>
	private void Start()
	{
		this.ChangeScene(eSceneType.Title);
	}

	/// <summary>
	/// シーンを切り替える.
	/// </summary>
	public void ChangeScene(eSceneType sceneType)
	{
		nextGift = (this.currentScene != null) ? this.currentScene.SendGift() : null;
		this.currentScene = null;

		Application.LoadLevel(sceneType.ToString());
	}

	/// <summary>
	/// 新しいシーンのコントローラーを登録し、前のシーンからのギフトを渡す.
	/// </summary>
	public void SetupNextScene(ISceneController sceneController)
	{
		this.currentScene = sceneController;

		ISceneGift gift = nextGift;
		nextGift = null;
		sceneController.ReceiveGift(gift);

		// A scene whose controller is itself a view (the tutorial's) is shown once it is registered.
		UIViewController view = sceneController as UIViewController;
		if (view != null) {
			view.Show(null);
		}
	}
}
