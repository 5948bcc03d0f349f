using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 新規モンスター取得演出。ガチャの種類を選んでからモンスターを渡して Push する。
/// Each monster drawn is loaded and unveiled in turn, one tap each; after the last tap the view
/// fades out and pops, and the finish callback runs once the view has hidden.
/// </summary>
public class GachaEffectViewController : UIViewController
{
	/// <summary>
	/// Animator triggers that start the opening of each kind of gacha.
	/// </summary>
	private const string MissionTrigger = "Mission";
	private const string FriendTrigger = "Friend";
	private const string RareTrigger = "Rare";

	[SerializeField]
	private Animator rootAnimator;

	[SerializeField]
	private GameObject monsterParent;

	[SerializeField]
	private UISubViewPrefab unveiling;

	private UnveilingController unveilingController;

	private string trigger = MissionTrigger;
	private bool isRare;

	private List<int> monsterIds;
	private Action finishedEffect;

	private GameObject monsterInstance;

	/// <summary>
	/// レアガチャ(チケットガチャを含む)の演出か
	/// </summary>
	public bool IsRare
	{
		get { return isRare; }
	}

	protected override void Awake()
	{
		unveilingController = unveiling.Instance.GetComponent<UnveilingController>();
		base.Awake();
	}

	public void SetMissionGacha()
	{
		trigger = MissionTrigger;
		isRare = false;
	}

	public void SetFriendGacha()
	{
		trigger = FriendTrigger;
		isRare = false;
	}

	public void SetRareGacha()
	{
		trigger = RareTrigger;
		isRare = true;
	}

	/// <summary>
	/// 演出するモンスターと、演出が終わって画面が戻ったときの処理を設定する
	/// </summary>
	public void SetMonsterList(List<int> monsterIds, Action finishedEffect)
	{
		this.monsterIds = monsterIds;
		this.finishedEffect = finishedEffect;
	}

	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);

		unveiling.Instance.SetActive(false);
		rootAnimator.enabled = true;
		rootAnimator.SetTrigger(trigger);

		StartCoroutine(EffectTask());
	}

	protected override void ShowUpdate(float deltaTime)
	{
		ShowFinish();
	}

	private IEnumerator EffectTask()
	{
		foreach (int monsterId in monsterIds)
		{
			GameObject loaded = null;
			yield return StartCoroutine(MonsterAssetFactory.LoadMonsterAssetTask(monsterId, (GameObject obj) => loaded = obj));

			DestroyMonsterInstance();
			monsterInstance = loaded;
			if (monsterInstance != null)
			{
				monsterInstance.AdoptedChild(monsterParent);
				monsterInstance.transform.localScale = Vector3.one;
				monsterInstance.SetActive(true);
			}

			MonsterModelMaster master = PlayerManager.GetMonsterMaster(monsterId);
			unveiling.Instance.SetActive(true);
			unveilingController.SetMonster(master.Rare, master.Name);
			SoundManager.GetInstance().PlaySE(SoundManager.eSETable.SE1247, false);

			// The tap that ended the previous monster is not counted again.
			yield return null;
			while (!Input.GetMouseButtonDown(0))
			{
				yield return null;
			}
		}

		FadeManager.GetInstance().FadeOut(Color.black, 0.1f, () => navigationController.Pop());
	}

	private void DestroyMonsterInstance()
	{
		if (monsterInstance != null)
		{
			Destroy(monsterInstance);
			monsterInstance = null;
		}
	}

	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		StopAllCoroutines();
		DestroyMonsterInstance();

		base.Hide(finishedEvent, hashTag);
	}

	protected override void HideUpdate(float deltaTime)
	{
		// Fades back in from the black left by the fade-out before the pop.
		FadeManager.GetInstance().FadeIn(Color.black, 0.1f, null);
		HideFinish();

		// Called once, after the gacha list is back.
		if (finishedEffect != null)
		{
			Action finished = finishedEffect;
			finishedEffect = null;
			finished();
		}
	}
}
