/*
 * Scene controller for the story tutorial: it registers itself with the SceneManager on Awake, and
 * when shown it creates either the prologue or the epilogue prefab under itself. The epilogue runs
 * once the Prologue flag is achieved; otherwise the prologue plays. The prologue's end moves on to
 * the game tutorial, and the epilogue's end changes to the Boot scene.
 */
using UnityEngine;
using System.Collections;

public class TutorialEventController : UIViewController, ISceneController
{
	[SerializeField] private GameObject prologuePrefab;
	[SerializeField] private GameObject epiloguePrefab;


	//////////////////////////////////////////////////////////////
	// Implements ISceneController interface
	//////////////////////////////////////////////////////////////
	public ISceneGift SendGift() { return null; }
	/// <summary>
	/// No data passes between scenes: SendGift returns null and any received gift is ignored.
	/// </summary>
	public void ReceiveGift(ISceneGift gift) {
	}

	protected override void Awake()
	{
		base.Awake();
		AbstractManager<SceneManager>.GetInstance().SetupNextScene(this);
	}

	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show (finishedEvent, hashTag);
		// ShowFinish is called at once, so the show is reported complete before the prologue or
		// epilogue begins playing.
		ShowFinish();
		
		
		if(AbstractManager<TutorialManager>.GetInstance().IsAchieve(TutorialManager.eTutorialFlag.Prologue))
		{
			// The Epilogue flag is set when the epilogue starts, not when it ends.
			AbstractManager<TutorialManager>.GetInstance().SetPlayedFlag(TutorialManager.eTutorialFlag.Epilogue);
			StartCoroutine(StartEpilogue());
		}
		else
		{
			StartCoroutine(StartPrologue());	
		}
	}

	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide(finishedEvent, hashTag);
		HideFinish();
	}

	private IEnumerator StartPrologue()
	{
		GameObject prologue = Instantiate(prologuePrefab) as GameObject;
		prologue.AdoptedChild(this.gameObject);
		
		// The prologue fades in only if the screen is faded out, while the epilogue always fades
		// in.
		if(AbstractManager<FadeManager>.GetInstance().IsFadeOut())
		{
			AbstractManager<FadeManager>.GetInstance().FadeIn(Color.black, 0.1f);
		}
		
		var p = prologue.GetComponent<TutorialPrologueController>();
		p.OnFinishedPrologue = OnFinishedPrologue;
		yield return 0;
	}
	
	private void OnFinishedPrologue()
	{
		AbstractManager<TutorialManager>.GetInstance().ToGameTutorial();
	}
	
	private IEnumerator StartEpilogue()
	{
		// Clearing the cache stops the epilogue's LoadFromCacheOrDownload from reusing a
		// previously cached child monster bundle.
		Caching.CleanCache();
		GameObject epilogue = Instantiate(epiloguePrefab) as GameObject;
		epilogue.AdoptedChild(this.gameObject);
		AbstractManager<FadeManager>.GetInstance().FadeIn(Color.black, 0.1f);
		var p = epilogue.GetComponent<TutorialEpilogueController>();
		p.OnFinishedEpilogue = OnFinishedEpilogue;
		yield return 0;
	}
	
	private void OnFinishedEpilogue()
	{
		AbstractManager<SceneManager>.GetInstance().ChangeScene(SceneManager.eSceneType.Boot);
	}
	
}
