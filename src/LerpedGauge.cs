/*
 * Animates a GaugeController from a start value to a target over half a second, or sets it
 * directly. StartGaugeAnimation records the target and restarts the timer. GaugeAnimation
 * interpolates each frame, pushes the result to the gauge and raises OnUpdateGauge with the values
 * cut to integers. If the object is inactive, the animation stays pending and OnEnable starts it.
 * A new target given during a run starts from the value last shown.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The required GaugeController on the same object is the one Awake fetches and every update writes
/// to.
/// </summary>
[RequireComponent(typeof(GaugeController))]
public class LerpedGauge : MonoBehaviour 
{
    /// <summary>
    /// アニメーションの再生時間
    /// </summary>
    private const float AnimationTime = 0.5f;

    /// <summary>
    /// アニメーション経過時間
    /// </summary>
    private float animationElapsedTime;

    /// <summary>
    /// アニメーション予定値
    /// </summary>
    private float animatedValue;

    private float animatedStartValue;

    /// <summary>
    /// アニメーション予定の最大値
    /// </summary>
    private float animatedMaxValue;


    /// <summary>
    /// アニメーション中かどうか
    /// </summary>
    private bool isAnimated = false;

    private float calcedValue;

    /// <summary>
    /// Raised for direct sets and for each animation frame; animated values are truncated when
    /// cast, so 49.9 is reported as 49.
    /// </summary>
    public event Action<int, int> OnUpdateGauge;

    private GaugeController gauge;
    public GaugeController Gauge { get { return gauge; } }

    private void Awake()
    {
        gauge = gameObject.GetComponent<GaugeController>();
    }

    private void OnEnable()
    {
        // An animation asked for while inactive, or cut short by a disable, goes on here.
        if (this.isAnimated)
        {
            StartCoroutine(GaugeAnimation());
        }
    }

    public void SetGaugeValue(int now, int max)
    {
        // Does nothing before Awake has found the gauge; a direct value is overwritten on the next
        // frame of any running animation.
        if(gauge == null) return;
        gauge.SetGaugeValue(now, max);
        if (OnUpdateGauge != null) OnUpdateGauge(now, max);
    }

    /// <summary>
    /// ゲージアニメーションを開始する
    /// </summary>
    public void StartGaugeAnimation(float to, float from, float max)
    {
        this.animatedValue = to;
        this.animatedMaxValue = max;
        this.animatedStartValue = from;

        // Elapsed time is reset on every call, so a retarget always takes the full 0.5 s from its
        // new start.
        this.animationElapsedTime = 0f;
        if (!isAnimated)
        {
            this.isAnimated = true;
            // An inactive object cannot run coroutines, so isAnimated is still set and OnEnable
            // starts the run later.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(GaugeAnimation());
            }
        }
        else
        {
            // During an active run, the from argument is replaced with the value last shown, so
            // the gauge continues from where it is instead of jumping.
            this.animatedStartValue = calcedValue;
        }
    }

    /// <summary>
    /// ゲージアニメーションのコルーチン実装
    /// </summary>
    IEnumerator GaugeAnimation()
    {
        while (this.animationElapsedTime < AnimationTime)
        {
            this.animationElapsedTime += Time.deltaTime;
            // Mathf.Lerp clamps rate to 1, so the last frame lands on the target even when elapsed
            // time overshoots. Example: from 20 to 80 with 0.25 s elapsed gives a rate of 0.5 and
            // a value of 50.
            float rate = this.animationElapsedTime / AnimationTime;

            calcedValue = Mathf.Lerp(this.animatedStartValue, this.animatedValue, rate);

            this.gauge.SetGaugeValue(calcedValue, this.animatedMaxValue);
            if (OnUpdateGauge != null) OnUpdateGauge((int)calcedValue, (int)this.animatedMaxValue);
            yield return 0;
        }
        // Cleared only after a finished run; a run stopped by deactivation keeps it set, and
        // OnEnable checks it.
        this.isAnimated = false;
    }
}
