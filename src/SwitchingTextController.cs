/*
 * Cycles a text mesh through a list of strings, holding each for 2.5 s and fading out and back in
 * over 0.2 s between them. Push adds texts and Clear removes them all. The loop starts when the
 * object is enabled and stops on disable, and Restart starts it again to pick up changes. A single
 * text is shown once without cycling, and with no texts the mesh is left as it is.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// チーム長などの説明付けられる文字たちを切り替えながら流す機能を提供する
/// </summary>
[RequireComponent(typeof(tk2dTextMesh) )]
public class SwitchingTextController : MonoBehaviour 
{
    /// <summary>
    /// メインで切り替えが行われるテキスト
    /// </summary>
    private tk2dTextMesh mainText;

    /// <summary>
    /// 切り替えを行うテキストのリスト
    /// </summary>
    private List<string> switchingTexts = new List<string>();

    /// <summary>
    /// ループのインデックス
    /// </summary>
    private int loopIndex;

    // ===== CONST ===== //

    /// <summary>
    /// テキストを持続させる時間
    /// </summary>
    private const float SleepTime = 2.5f;

    /// <summary>
    /// テキストを切り替えるときにフェードする時間
    /// </summary>
    private const float FadeTime = 0.2f;

    /// <summary>
    /// 表示色
    /// </summary>
    private static Color mainColor = Color.white;

    /// <summary>
    /// 実行中のメソッド
    /// </summary>
    private Coroutine switchTask;

    /// <summary>
    /// 初期化
    /// </summary>
    private void Awake()
    {
        this.mainText = GetComponent<tk2dTextMesh>();   
    }

    /// <summary>
    /// 表示テキストをクリアする
    /// </summary>
    public void Clear()
    {
        this.switchingTexts.Clear();
        // Resets the index so that a following Push and Restart begin at the first text; the
        // running loop is not stopped.
        this.loopIndex = 0;
    }

    /// <summary>
    /// 表示テキストを追加する
    /// </summary>
    public void Push(string text)
    {
        this.switchingTexts.Add(text);
    }
    
    /// <summary>
    /// 切り替えタスクを開始する
    /// </summary>
    private void OnEnable()
    {
        // Starts only when no loop is active; switchTask is cleared by OnDisable and when the loop
        // ends.
        if (this.switchTask == null)
        {
            this.StartSwitchTask();
        }
    }

    /// <summary>
    /// 切り替えタスクを開始する
    /// </summary>
    private void StartSwitchTask()
    {
        if (this.gameObject.activeInHierarchy)
        {
            this.switchTask = this.StartCoroutine(this.SwitchTask());
        }
    }

    /// <summary>
    /// OnDisable
    /// </summary>
    private void OnDisable()
    {
        // Also stops any fade in progress, which can leave the text partly faded until the next
        // loop sets the colour back to white.
        this.StopAllCoroutines();
        this.switchTask = null;
    }

    /// <summary>
    /// 再び実行させる
    /// </summary>
    public void Restart()
    {
        if (this.gameObject.activeInHierarchy)
        {
            // The loop resumes at loopIndex, not at the first text, unless Clear was called.
            this.StopAllCoroutines();
            this.StartSwitchTask();
        }
    }

    /// <summary>
    /// 切り替えタスク
    /// </summary>
    /// <returns>The task.</returns>
    private IEnumerator SwitchTask()
    {
        if (0 < this.switchingTexts.Count)
        {
            // loopIndex must be inside the list here; Clear resets it to 0.
            this.mainText.text = this.switchingTexts[this.loopIndex];
            this.mainText.color = Color.white;

            // The count is checked on each pass, so a Clear during the loop ends it after the
            // current fade-in.
            while (1 < this.switchingTexts.Count)
            {
                yield return new WaitForSeconds(SleepTime);

                yield return this.StartCoroutine(this.FadeOutTask());

                // Skips the advance when the list no longer covers loopIndex, for example after
                // Clear, so the old text fades back in.
                if (this.switchingTexts != null && this.loopIndex < this.switchingTexts.Count)
                {
                    // Wraps around: with 3 texts, index 2 advances to 0.
                    this.loopIndex = (++this.loopIndex) % this.switchingTexts.Count;
                    this.mainText.text = this.switchingTexts[this.loopIndex];
                }

                yield return this.StartCoroutine(this.FadeInTask());
            }
        }

        this.switchTask = null;
    }

    /// <summary>
    /// フェードアウトタスク
    /// </summary>
    private IEnumerator FadeOutTask()
    {
        float alpha = 1.0f;
        float remainingTime = FadeTime;

        while (0 < remainingTime)
        {
            remainingTime -= Time.deltaTime;

            // Alpha falls from 1 toward 0: 0.05 s into the fade it is 0.15 / 0.2 = 0.75. The last
            // frame can take it just below 0.
            alpha = remainingTime / FadeTime;

            mainColor.a = alpha;
            this.mainText.color = mainColor;
            yield return 0;
        }
    }

    /// <summary>
    /// フェードインタスク
    /// </summary>
    private IEnumerator FadeInTask()
    {
        float alpha = 1.0f;
        float remainingTime = FadeTime;

        while (0 < remainingTime)
        {
            remainingTime -= Time.deltaTime;

            // Mirrors the fade-out: alpha rises from 0 to 1, and the last frame can overshoot 1
            // slightly.
            alpha = 1.0f - (remainingTime / FadeTime);

            mainColor.a = alpha;
            this.mainText.color = mainColor;
            yield return 0;
        }
    }
}
