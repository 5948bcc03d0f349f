using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the coupling sequence: the left monster's confession, the right monster's reaction, then
/// its answer by the result; on success the child is unveiled. Each step waits for a tap, and the
/// last tap fades out and pops the view, or hands back to the tutorial when it set a callback.
/// </summary>
public class MonsterCouplingDirectionViewController : UIViewController
{
	[SerializeField]
	private UISubViewPrefab leftMonsterIconPrefab;
	[SerializeField]
	private UISubViewPrefab rightMonsterIconPrefab;

	[SerializeField]
	private tk2dTextMesh leftMessageText;
	[SerializeField]
	private tk2dTextMesh rightMessageText;
	[SerializeField]
	private tk2dBaseSprite leftFeelingSprite;
	[SerializeField]
	private tk2dBaseSprite rightFeelingSprite;

	[SerializeField]
	private tk2dTextMesh probabilityText;

	[SerializeField]
	private GameObject childMonsterParent;

	[SerializeField]
	private UISubViewPrefab unveiling;

	/// <summary>
	/// Parts of the screen that the tutorial's coupling does not use; DiableTutorial hides them.
	/// </summary>
	[SerializeField]
	private GameObject[] disableListOnTutorial;

	/// <summary>
	/// Set by the tutorial; when set, the finishing tap calls it instead of fading out and popping.
	/// </summary>
	public System.Action OnFinishedCouplingFromTutorial;

	private MonsterIconAndTribeController leftMonsterIcon;
	private MonsterIconAndTribeController rightMonsterIcon;
	private UnveilingController unveilingController;

	private MonsterModel leftMonster;
	private MonsterModel rightMonster;
	private CoupleMaster coupleMaster;
	private bool isSuccess;
	private GameObject childInstance;
	private int successProbability;

	/// <summary>
	/// The sequence starts once the data is set and the view is shown, whichever comes last, and
	/// only once per data set.
	/// </summary>
	private bool isDataSet;
	private bool isDirectionStarted;

	protected override void Awake()
	{
		leftMonsterIcon = leftMonsterIconPrefab.Instance.GetComponent<MonsterIconAndTribeController>();
		rightMonsterIcon = rightMonsterIconPrefab.Instance.GetComponent<MonsterIconAndTribeController>();
		unveilingController = unveiling.Instance.GetComponent<UnveilingController>();

		base.Awake();
	}

	/// <summary>
	/// Takes over childInstance: it is reparented here and destroyed on Hide.
	/// </summary>
	public void StartCouplingDirection(MonsterModel left, MonsterModel right, CoupleMaster master, bool isSuccess, GameObject childInstance, int successProbability)
	{
		this.leftMonster = left;
		this.rightMonster = right;
		this.coupleMaster = master;
		this.isSuccess = isSuccess;
		this.successProbability = successProbability;

		this.childInstance = childInstance;
		if (this.childInstance != null)
		{
			this.childInstance.AdoptedChild(childMonsterParent);
			this.childInstance.transform.localScale = Vector3.one;
			this.childInstance.SetActive(false);
		}

		isDataSet = true;
		isDirectionStarted = false;

		// Already shown (the tutorial shows the view before the child is loaded).
		if (gameObject.activeInHierarchy)
		{
			StartDirection();
		}
	}

	public void DiableTutorial()
	{
		foreach (GameObject go in disableListOnTutorial)
		{
			go.SetActive(false);
		}
	}

	private void StartDirection()
	{
		if (!isDataSet || isDirectionStarted)
		{
			return;
		}
		isDirectionStarted = true;
		StartCoroutine(DirectionTask());
	}

	private IEnumerator DirectionTask()
	{
		MessageManager messageManager = AbstractManager<MessageManager>.GetInstance();

		leftMonsterIcon.SetMonster(leftMonster);
		rightMonsterIcon.SetMonster(rightMonster);
		probabilityText.text = successProbability + "%";
		unveiling.Instance.SetActive(false);

		// 告白
		SetMessage(leftMessageText, leftFeelingSprite, messageManager.GetCoupleConfessionText(coupleMaster.LeftMonsterTextID), coupleMaster.LeftFeelingID);
		SetMessage(rightMessageText, rightFeelingSprite, string.Empty, 0);
		yield return StartCoroutine(WaitTap());

		// 反応
		SetMessage(rightMessageText, rightFeelingSprite, messageManager.GetCoupleReactionText(coupleMaster.RightMonsterTextID), coupleMaster.RightFeelingID);
		yield return StartCoroutine(WaitTap());

		// 返事
		if (isSuccess)
		{
			SetMessage(rightMessageText, rightFeelingSprite, messageManager.GetCouplePositiveText(coupleMaster.RightPositiveTextID), coupleMaster.RightPositiveFeelingID);
		}
		else
		{
			SetMessage(rightMessageText, rightFeelingSprite, messageManager.GetCoupleNegativeText(coupleMaster.RightNegativeTextID), coupleMaster.RightNegativeFeelingID);
		}
		yield return StartCoroutine(WaitTap());

		// 子供のお披露目
		if (isSuccess)
		{
			if (childInstance != null)
			{
				childInstance.SetActive(true);
			}
			MonsterModelMaster child = PlayerManager.GetMonsterMaster(coupleMaster.ChildMonsterID);
			unveiling.Instance.SetActive(true);
			unveilingController.SetMonster(child.Rare, child.Name);
			SoundManager.GetInstance().PlaySE(SoundManager.eSETable.SE1247, false);
			yield return StartCoroutine(WaitTap());
		}

		if (OnFinishedCouplingFromTutorial != null)
		{
			OnFinishedCouplingFromTutorial();
		}
		else
		{
			FadeManager.GetInstance().FadeOut(Color.black, 0.1f, () => navigationController.Pop());
		}
	}

	private void SetMessage(tk2dTextMesh text, tk2dBaseSprite feeling, string message, int feelingId)
	{
		text.text = message;
		// A feeling ID of 0 means no face is shown.
		feeling.gameObject.SetActive(feelingId != 0);
		if (feelingId != 0)
		{
			feeling.spriteId = feeling.GetSpriteIdByName(string.Format("cp_feeling_{0:00}", feelingId));
		}
	}

	/// <summary>
	/// Waits one frame first, so the tap that ended the previous step is not counted again.
	/// </summary>
	private IEnumerator WaitTap()
	{
		yield return null;
		while (!Input.GetMouseButtonDown(0))
		{
			yield return null;
		}
	}

	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);
		StartDirection();
	}

	protected override void ShowUpdate(float deltaTime)
	{
		ShowFinish();
	}

	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		StopAllCoroutines();
		isDataSet = false;
		if (childInstance != null)
		{
			Destroy(childInstance);
			childInstance = null;
		}

		base.Hide(finishedEvent, hashTag);
	}

	protected override void HideUpdate(float deltaTime)
	{
		// Fades back in from the black left by the fade-out before the pop.
		FadeManager.GetInstance().FadeIn(Color.black, 0.1f, null);
		HideFinish();
	}
}
