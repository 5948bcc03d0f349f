/*
 * Runs the tutorial epilogue: an Animator plays the scene with background music and a button
 * switches its playback speed. OpenCoupling stops the music and starts LoadChildMonster, which
 * builds a CoupleMaster from fixed monster and text IDs, loads the child monster's asset bundle
 * and starts the coupling sequence on the sub-view's controller. When coupling finishes,
 * OnFinishedCoupling fades in, hides the view, changes the music and fires the animator's
 * EndCoupling trigger; ToTitle then hands control back through OnFinishedEpilogue.
 */
using UnityEngine;
using System.Collections;

public class TutorialEpilogueController : MonoBehaviour
{
	[SerializeField] private UISubViewPrefab couplingSubView;
	[SerializeField] private Animator animator;
	[SerializeField] private tk2dButtonPhysics2D doubleSpeed;
	[SerializeField] private tk2dTextMesh doubleText;

	
	public System.Action OnFinishedEpilogue;


	private MonsterCouplingDirectionViewController couplingController;
	private GameObject childAsset;
	private bool toggle;
	
	
	void Start () 
	{
		// Replaces any Animator assigned in the inspector with the one on this GameObject.
		animator = gameObject.GetComponent<Animator>();
		AbstractManager<SoundManager>.GetInstance().PlayBGM(SoundManager.eBGMTable.BGM_PM_01);
			
		couplingController = couplingSubView.Instance.GetComponent<MonsterCouplingDirectionViewController>();
		doubleSpeed.ButtonPressedEvent += DoubleSpeedButton;
	}
	
	/// <summary>
	/// toggle false means normal speed: the first press sets speed 3 and the label changes to the
	/// other mode's text, and the next press restores speed 1.
	/// </summary>
	void DoubleSpeedButton (tk2dButtonPhysics2D button)
	{
		if(!toggle)
		{
			animator.speed = 3f;
			doubleText.text = "等速";
		}
		else
		{
			animator.speed = 1f;
			doubleText.text = "倍速";
		}
		
		toggle = !toggle;
	}
	
	public void OpenCoupling()
	{
		AbstractManager<SoundManager>.GetInstance().StopBGM();
		StartCoroutine(LoadChildMonster());
	}

	/// <summary>
	/// The coupling view is shown first, so it stays visible while the child asset downloads.
	/// </summary>
	private IEnumerator LoadChildMonster()
	{
		couplingController.Show(null);
		
		var master = new CoupleMaster();
		master.LeftMonsterID = 100322;
		master.RightMonsterID = 101612;
		master.ChildMonsterID = 100310;
		master.LeftMonsterTextID = 1021;
		master.LeftFeelingID = 6;
		master.RightMonsterTextID = 2021;
		master.RightFeelingID = 10;
		master.RightPositiveTextID = 3021;
		master.RightPositiveFeelingID = 9;
		master.RightNegativeTextID = 4021;
		master.RightNegativeFeelingID = 3;
		
		var left = MonsterModel.Factory(PlayerManager.GetMonsterMaster(master.LeftMonsterID), 0, 0, 0, 0, 0);
		var right = MonsterModel.Factory(PlayerManager.GetMonsterMaster(master.RightMonsterID), 0, 0, 0, 0, 0);
		yield return 0;
		
		AssetListModel asset = AbstractManager<PlayerManager>.GetInstance().AssetVersion.GetMonsterAssetVersion(master.ChildMonsterID);
		string url = RequestURLTable.GetMonsterAssetLocalURL(master.ChildMonsterID);
		// The cached bundle is reused only when its version matches asset.Version from the
		// player's asset list.
		WWW www = WWW.LoadFromCacheOrDownload(url, asset.Version);
		yield return www;
		if(string.IsNullOrEmpty(www.error))
		{
			childAsset = Instantiate(www.assetBundle.mainAsset) as GameObject;
			// Unload(false) frees the bundle's data but keeps the instantiated object.
			www.assetBundle.Unload(false);
		}
		else
		{
			// On a download error an empty object named Child is used instead, so the coupling
			// sequence still starts without the child model.
			childAsset = new GameObject("Child");	
		}
		
		www.Dispose();
		
		couplingController.StartCouplingDirection(left, right, master, true, childAsset, 100);
		couplingController.OnFinishedCouplingFromTutorial = OnFinishedCoupling;
		couplingController.DiableTutorial();
	}
	
	void OnDestroy()
	{
		// childAsset comes from Instantiate or new GameObject and is destroyed together with this
		// controller.
		Destroy(childAsset);
		childAsset = null;
	}
	
	private void OnFinishedCoupling()
	{
		AbstractManager<FadeManager>.GetInstance().FadeIn(Color.black, 0.125f);
		// The callback is cleared before Hide, so a later finish on the shared coupling controller
		// does not call back into this epilogue.
		couplingController.OnFinishedCouplingFromTutorial = null;
		couplingController.Hide(null);
		AbstractManager<SoundManager>.GetInstance().PlayBGM(SoundManager.eBGMTable.BGM_PM_03);
		animator.SetTrigger ("EndCoupling");
	}
	
	public void ToTitle()
	{
		// OnFinishedEpilogue must be assigned before this runs; TutorialEventController assigns it
		// right after creating the epilogue.
		OnFinishedEpilogue();
	}
}
