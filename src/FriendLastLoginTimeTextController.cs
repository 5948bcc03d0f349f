/*
 * Shows how long ago a friend last logged in by subtracting the standard time from the current
 * time and formatting the span in days, hours or minutes.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(tk2dTextMesh))]
public class FriendLastLoginTimeTextController : TimeTextController
{

    // ======================================== Function ====================================


    /// <summary>
    /// 経過時間を取得する
    /// </summary>
    /// <param name="nowTime"></param>
    /// <param name="standardTime"></param>
    /// <returns></returns>
    protected override TimeSpan CalcurateRemainTime(DateTime nowTime, DateTime standardTime)
    {
        // A standard time later than now gives a negative span, which fails every check below and
        // shows "0分前", as 40 seconds also does.
        return nowTime - standardTime;
    }

    
    /// <summary>
    /// ゲーム内内の時刻を設定する
    /// </summary>
    protected override void SetTimeText(TimeSpan remainingTime)
    {
        //日数が分かるならば日数表示
        if (0 < remainingTime.Days)
        {
            // A span of 45 days gives "30日以上" and 2 days 5 hours gives "2日前"; unlike the hour and
            // minute texts, the day texts do not use suffix.
            if (30 <= remainingTime.Days)
            {
                //３０日以上は日数を更新しない
                timeText.text = string.Format("{0}日以上", 30);
            }
            else
            {
                timeText.text = string.Format("{0}日前", remainingTime.Days);
            }
        }
        else if (0 < remainingTime.Hours)
        {
            //時間が分かるならば時間表示
            timeText.text = string.Format("{0}{1}時間前", suffix, remainingTime.Hours);
        }
        else if (0 < remainingTime.Minutes)
        {
            //分が分かるならば分表示
            timeText.text = string.Format("{0}{1}分前", suffix, remainingTime.Minutes);
        }
        else
        {
            //分未満は0分表示
            timeText.text = "0分前";
        }

    }
}
