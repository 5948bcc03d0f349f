/*
 * Reveals the instances held by a UISubViewPrefabList one by one, with a wait between them. Both
 * public entry points refuse to start while a run is in progress, set the running flag and start
 * PlayTask. PlayTask hides every instance, then shows the first playCount instances in list order,
 * or fewer if the list is shorter, and clears the flag after the last wait. The entry points
 * differ only in the wait: scheduleTime for each item, or scheduleTime split evenly across the
 * items shown.
 */
using System.Collections;
using UnityEngine;

public class LayouterScheduller : MonoBehaviour
{
    /// <summary>
    /// レイアウト
    /// </summary>
    [SerializeField]
    private UISubViewPrefabList layouter;

    /// <summary>
    /// 実行中かどうか
    /// </summary>
    private bool isRunning = false;

    /// <summary>
    /// 表示する個数
    /// </summary>
    [SerializeField]
    private int playCount = 1;
    
    /// <summary>
    /// 表示に掛けるトータル時間
    /// </summary>
    [SerializeField]
    private float scheduleTime = 0.5f;

    /// <summary>
    /// インスタンスをすべて無効化する
    /// </summary>
    private void Disable()
    {
        if (this.layouter == null)
        {
            return;
        }

        foreach (var instance in this.layouter.InstanceList)
        {
            instance.SetActive(false);
        }
    }

    /// <summary>
    /// 各要素を一定時間（scheduleTime）ごとに順に表示する
    /// </summary>
    #region Edit機能
    [ContextMenu("Play as the partial time")]
    #endregion
    public void PlayAsThePartialTime()
    {
        if (this.layouter == null)
        {
            return;
        }

        if (this.isRunning)
        {
            return;
        }

        this.isRunning = true;

        // Each item waits the full scheduleTime, so with 4 items and 0.5 s the sequence takes
        // about 2 s.
        StartCoroutine(PlayTask(this.scheduleTime));
    }

    /// <summary>
    /// トータル時間（scheduleTime）を表示数で割った時間ごとに、要素を順に表示する
    /// </summary>
    #region Edit機能
    [ContextMenu("Play as the total time")]
    #endregion
    public void PlayAsTheTotalTime()
    {
        if (this.layouter == null)
        {
            return;
        }

        if (this.isRunning)
        {
            return;
        }

        this.isRunning = true;

        var list = this.layouter.InstanceList;

        // Example: playCount 5 with 3 instances gives a portion of 3, so each wait is 0.5 / 3,
        // about 0.17 s, and the whole run lasts scheduleTime.
        int portion = Mathf.Min(this.playCount, list.Count);


        float partialTime = (this.scheduleTime / portion);
        StartCoroutine(PlayTask(partialTime));
    }

    /// <summary>
    /// 再生タスク
    /// </summary>
    private IEnumerator PlayTask(float partialTime)
    {
        // Hiding everything first makes each run start from an empty view, and instances beyond
        // playCount stay hidden.
        this.Disable();

        var list = this.layouter.InstanceList;

        int count = Mathf.Min(this.playCount, list.Count);

        // One frame passes with everything hidden before the first item appears.
        yield return 0;

        for (int i = 0; i < count; i++)
        {
            list[i].SetActive(true);

            // The wait also follows the last item, so isRunning stays true until that wait ends.
            yield return new WaitForSeconds(partialTime);
        }

        yield return 0;

        this.isRunning = false;
    }
}
