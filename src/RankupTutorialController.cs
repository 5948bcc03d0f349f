using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ランクアップ成功時、ランクによってアドバイスを表示する.
/// </summary>
public class RankupTutorialController
{
    // チュートリアルアドバイスのフェーズ数
	private int[] isTutorialPhase = new int[] {
		0, // ランク 0
		0, // ランク 1
		4, // ランク 2
		4, // ランク 3
		4, // ランク 4
		4, // ランク 5
		3, // ランク 6
		5, // ランク 7
		4, // ランク 8
		0, // ランク 9
		4, // ランク 10
		0, // ランク 11
		4, // ランク 12
		0, // ランク 13
        0, // ランク 14
        6, // ランク 15
        0, // ランク 16
        0, // ランク 17
        4, // ランク 18
        0, // ランク 19
        7, // ランク 20
	};

    /// <summary>
    /// チュートリアルのアドバイスが存在するか.
    /// </summary>
    public bool IsExistsRankupTutorial(int rank)
    {
        if (rank >= 0 && rank < isTutorialPhase.Length)
        {
            return isTutorialPhase[rank] > 0;
        }
        return false;
    }

	/// <summary>
	/// チュートリアルメッセージを読むタスク.
	/// </summary>
	/// <param name="rank">Rank.</param>
    public IEnumerator ShowTutorialTask(int rank)
	{
        // 全メッセージを取ってくる
        var msgs = new List<string>();
        // Ranks outside the table throw here; call IsExistsRankupTutorial first. Tags are numbered
        // from 01, so rank 7 reads RANKUP_TUTORIAL_07_01 to RANKUP_TUTORIAL_07_05.
        for (int i = 0; i < isTutorialPhase[rank]; i++)
        {
            string tag = string.Format("RANKUP_TUTORIAL_{0:00}_{1:00}", rank, i+1);
            string msg = LocalizedTextManager.GetLocalizedText(tag);
            msgs.Add(msg);
        }

        // ダイアログを出す
        for (int i = 0; i < msgs.Count; i++)
        {
            // Each dialog waits for OK before the next one opens, so the messages appear in order.
            bool isWait = true;
            DialogBuilder builder = new DialogBuilder();
            builder.SetTitle("アドバイス");
            builder.SetMessage(msgs[i]);
            builder.SetPositiveButton("OK", () => { isWait = false; });
            AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, true);
			while (isWait)
			{
				yield return 0;
			}
		}
	}
}
