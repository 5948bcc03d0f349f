using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ガチャ演出をスキップしたときに、引いたモンスターを一覧で見せるビュー。
/// Show finishes on the player's tap; Hide finishes at once.
/// </summary>
public class GachaMonsterListController : UIViewController
{
    /// <summary>モンスターアイコンのレイアウター</summary>
    [SerializeField] private UISubViewPrefabList monsterLayouter;

    /// <summary>
    /// 引いたモンスターのアイコンを並べる
    /// </summary>
    /// <param name="monsterIds">引いたモンスターのマスターID</param>
    public void SetGachaMonsters(List<int> monsterIds)
    {
        monsterLayouter.Clear();
        monsterLayouter.Create(monsterIds.Count);

        var layouts = monsterLayouter.InstanceList;
        for (int i = 0; i < monsterIds.Count; i++)
        {
            MonsterIconAndTribeController icon = layouts[i].GetComponent<MonsterIconAndTribeController>();
            icon.SetMonster(monsterIds[i]);
            layouts[i].SetActive(true);
        }
    }

    public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
    {
        base.Show(finishedEvent, hashTag);
        StartCoroutine(WaitTapTask());
    }

    /// <summary>
    /// Waits one frame first, so the tap that opened the list does not close it.
    /// </summary>
    private IEnumerator WaitTapTask()
    {
        yield return null;
        while (!Input.GetMouseButtonDown(0))
        {
            yield return null;
        }
        AbstractManager<SoundManager>.GetInstance().PlayDecide();
        ShowFinish();
    }

    public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
    {
        base.Hide(finishedEvent, hashTag);
        StopAllCoroutines();
        HideFinish();
    }
}
