/*
 * Chooses which slot of a registered team an attack hits. A manual choice is kept in slotIndex and
 * wins while valid; otherwise the flag given to SetTargetTeam decides between picking the living
 * member with the lowest HP and a random pick weighted by each member's priority. SetTargetIndex
 * toggles the manual choice and moves the SelectObject marker onto the chosen monster, and
 * SetTargetTeam clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class TargetSelector : MonoBehaviour
{
    public GameObject SelectObject;
    public Action<int> OnChangeTarget;

    /// <summary>
    /// 認識しているチーム
    /// </summary>
    private MonsterTeamController targetTeam;

    /// <summary>
    /// 相手側のを認識しているかどうか
    /// </summary>
    private bool isRegisterEnemyTeam;

    /// <summary>
    /// 指定しているターゲットがいるか
    /// </summary>
    public Optional<int> ActiveSlotIndex { get { return slotIndex; } }
    /// <summary>
    /// Starts invalid; SetTargetTeam and UnSelect invalidate it, and SetTargetIndex validates it.
    /// </summary>
    private Optional<int> slotIndex = new Optional<int>();

    /// <summary>
    /// ターゲットを認識するチームを登録する
    /// </summary>
    /// <param name="team">認識するチームコントローラ</param>
    /// <param name="isEnemy">敵味方かどうか</param>
    public void SetTargetTeam(MonsterTeamController team, bool isEnemy)
    {
        isRegisterEnemyTeam = isEnemy;
        slotIndex.Invalide();
        targetTeam = team;
    }

    /// <summary>
    /// Choosing the index that is already selected clears the selection. Otherwise the index is
    /// taken only when it is below the array length and that member's runtime status is alive; a
    /// rejected choice leaves the previous selection unchanged.
    /// </summary>
    public void SetTargetIndex(int index)
    {
        if (slotIndex.IsValid && slotIndex.Value == index)
        {
            UnSelect();
            return;
        }

        var memberControllers = targetTeam.GetControllers();
        if (memberControllers != null && index < memberControllers.Length)
        {
            var mc = memberControllers[index];
            if (mc.Status.RuntimeStatus.IsAlived())
            {
                slotIndex.Value = index;
                slotIndex.Valid();

                if (SelectObject != null)
                {
                    var position = mc.MonsterBasePosition.transform.position;
                    position.z -= 0.1f;
                    SelectObject.transform.position = position;
                    SelectObject.transform.SetZ(-0.1f);
                    SelectObject.SetActive(true);
                }
            }
        }
    }

    public void UnSelect()
    {
        if (SelectObject != null)
        {
            SelectObject.SetActive(false);
        }
        slotIndex.Invalide();
    }

    /// <summary>
    /// 次に攻撃するターゲットを計算して決定する
    /// </summary>
    /// <param name="attackedMonster">攻撃しているモンスター</param>
    /// <returns>ターゲット</returns>
    public int GetTargetIndex(MonsterController attackedMonster)
    {
        // A manual choice is returned without checking that the member is still alive.
        if (slotIndex.IsValid)
        {
            return slotIndex.Value;
        }

        if (isRegisterEnemyTeam)
        {
            /* こっちはプレイヤー側 */
            return PlayerTargetting(targetTeam.AlivedMonsterList);
        }
        else
        {
            /* 相手がプレイヤーで、こっちは敵側 */
            return EnemyTargetting(targetTeam.AlivedMonsterList);
        }
    }

    public int GetTargetIndexFromList(List<MonsterController> targetList)
    {
        // Unlike GetTargetIndex, the manual choice is honoured only if that team index appears in
        // targetList; otherwise the automatic rule runs on the given list.
        if (slotIndex.IsValid && targetList.Any(m => m.GetTeamIndex() == slotIndex.Value))
        {
            return slotIndex.Value;
        }

        if (isRegisterEnemyTeam)
        {
            return PlayerTargetting(targetList);
        }
        else
        {
            return EnemyTargetting(targetList);
        }
    }

    /// <summary>
    /// Same lowest-HP rule, but over members not already marked to die.
    /// </summary>
    public int PlayerTargettingWillAlived()
    {
      var alivedList = targetTeam.WillAlivedMonsterList;
      return PlayerTargetting(alivedList);
    }
    
    /// <summary>
    /// Strict less-than keeps the earliest member on ties: HPs 30, 10, 10 pick the second entry.
    /// Returns a team index, not a list position; an empty list gives 0.
    /// </summary>
    private int PlayerTargetting(List<MonsterController> alivedList)
    {
        if (alivedList.Count == 0)
        {
            /*             何だよ、ゲームオーバーになりやがった
                            
                            ここに来ることはないんですけどね。
                            
                            よっしゃ、防いでやんねん */
            return 0;
        }
        else if (alivedList.Count == 1)
        {
            /* おお、俺様の体力が残り一人なのか */
            return alivedList[0].GetTeamIndex();
        }

        /* 体力が最も低い人を指定する */
        int targetIndex = 0;
        for (var i = 1; i < alivedList.Count; i++)
        {
            if (alivedList[i].Status.RuntimeStatus.HP < alivedList[targetIndex].Status.RuntimeStatus.HP)
            {
                targetIndex = i;
            }
        }

        return alivedList[targetIndex].GetTeamIndex();
    }

    private int EnemyTargetting(List<MonsterController> alivedList)
    {
        if (alivedList.Count == 0)
        {
            /* 全滅してるんだよね、だから。
               怯えなくていいんだよ        */
            return 0;
        }
        else if (alivedList.Count == 1)
        {
            /* おっ、お前だけか  */
            return alivedList[0].GetTeamIndex();
        }

        /* 割合で選ぶプレイヤーを決める */
        /* 最小値は 1 */
        var sum = alivedList.Select(a => Mathf.Max(a.Priority + a.StatusFactor.TargetedPriority, 1)).Sum();
        var targetIndex = UnityEngine.Random.Range(0, sum);
        var tmpRnd = 0;
        foreach (var a in alivedList)
        {
            tmpRnd += Mathf.Max(a.Priority + a.StatusFactor.TargetedPriority, 1);
            if (targetIndex < tmpRnd)
            {
                return a.GetTeamIndex();
            }
        }
        // Reached only if no running total exceeds the roll; the first member is the fallback.
        return alivedList[0].GetTeamIndex();
    }

    /// <summary>
    /// Three-way random pick: 20 of 100 rolls take the height branch, 40% of the rest (32% overall)
    /// the lowest HP, and the remaining 48% a uniformly random living member.
    /// </summary>
    private int OldTarget()
    {
        var alivedList = targetTeam.AlivedMonsterList;
        if (alivedList.Count == 0)
        {
            /* ヴォイドはこないです */
            return 0;
        }
        else if (alivedList.Count == 1)
        {
            /* 俺がトップランカーだ */
            return alivedList[0].GetTeamIndex();
        }

        /* シャドウの影響を受けるかどうか */
        bool isShadow = (UnityEngine.Random.Range(0, 100) < 20) ? true : false;
        if (isShadow)
        {
            /* 一番高い身長の人を検索 */
            var maxIndex = alivedList[0].GetTeamIndex();
            // Each member is compared with the one before it in the list, and the later one is
            // taken whenever it is taller than its predecessor.
            for (var i = 1; i < alivedList.Count; i++)
            {
                var prec = targetTeam.GetController(alivedList[i - 1].GetTeamIndex());
                var next = targetTeam.GetController(alivedList[i].GetTeamIndex());
                if (prec.StatusFactor.TargetHeight < next.StatusFactor.TargetHeight)
                {
                    maxIndex = alivedList[i].GetTeamIndex();
                }
            }

            return maxIndex;
        }
        else
        {
            /* 挑発されるかどうか */
            bool isProkaption = (UnityEngine.Random.Range(0, 100) < 40) ? true : false;
            if (isProkaption)
            {
                /* 体力最小を検索  */
                var minIndex = alivedList[0].GetTeamIndex();
                // Running minimum over HP; ties keep the earlier member.
                for (var i = 1; i < alivedList.Count; i++)
                {
                    var curr = targetTeam.GetController(minIndex);
                    var next = targetTeam.GetController(alivedList[i].GetTeamIndex());
                    if (next.Status.RuntimeStatus.HP < curr.Status.RuntimeStatus.HP)
                    {
                        minIndex = alivedList[i].GetTeamIndex();
                    }
                }
                return minIndex;
            }
            else
            {
                /* 完全ランダム */
                return alivedList[UnityEngine.Random.Range(0, alivedList.Count)].GetTeamIndex();
            }
        }
    }
}
