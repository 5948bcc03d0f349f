/*
 * Fades the screen by driving the alpha of one full-screen sprite from a coroutine timed with
 * RealTimeManager.DeltaTime. A fade-out shows the mesh, enables fadeCollider and leaves both on;
 * only a completed fade-in hides the mesh and disables the collider again. isFading blocks
 * overlapping fades: a request made during a fade skips its fade and just runs its callback.
 */
using UnityEngine;
using System.Collections;
using System;

public class FadeController : MonoBehaviour
{
    #region Constants

    public const float DefaultFadeTime = 0.125f;
    /// <summary>
    /// Used by ResetFadeDepth; a camera with a higher depth renders over cameras with a lower one.
    /// </summary>
    public const float DefaultDepth = 50f;

	#endregion
	

	#region Variables

    public GameObject SpriteObject;
    public Camera FadeCamera;
    private tk2dSpriteColor color;
    public BoxCollider2D fadeCollider;
    private bool isFading;
    private bool isFadeOut;

    private MeshRenderer meshRenderer;

	#endregion
	

	#region Functions

    public bool IsFading { get { return isFading; } }
    public bool IsFadeOut { get { return isFadeOut; } }

    /// <summary>
    /// Caches the sprite's color component and renderer, which both fade methods use.
    /// </summary>
    private void Awake()
    {
        color = SpriteObject.GetComponent<tk2dSpriteColor>();
        meshRenderer = SpriteObject.GetComponent<MeshRenderer>();
        this.isFading = false;
        this.isFadeOut = false;
    }

    /// <summary>
    /// Fadeの深度を設定する.
    /// </summary>
    /// <param name="depth"></param>
    public void SetFadeDepth(float depth)
    {
        FadeCamera.depth = depth;
    }
    /// <summary>
    /// Fadeの深度を初期に戻す.
    /// </summary>
    public void ResetFadeDepth()
    {
        FadeCamera.depth = DefaultDepth;
    }

    /// <summary>
    /// フェードアウトする.
    /// </summary>
    /// <param name="fadeTime"></param>
    /// <param name="onFinishedEvent"></param>
    public void FadeOut(Color fadeColor, float fadeTime, Action onFinishedEvent)
    {
        FadeOut(fadeColor, fadeTime, 0f, 1f, onFinishedEvent);
    }
    /// <summary>
    /// 段階的にフェードアウトする.
    /// </summary>
    /// <param name="fadeColor"></param>
    /// <param name="fadeTime"></param>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="onFinishedEvent"></param>
    public void FadeOut(Color fadeColor, float fadeTime, float start, float end, Action onFinishedEvent)
    {
        // A second fade while one is running is dropped, but its callback still fires at once, so
        // the caller's sequence continues without that fade.
        if (isFading)
        {
            if (onFinishedEvent != null)
            {
                onFinishedEvent();
            }
            return;
        }

        this.meshRenderer.enabled = true;
        this.fadeCollider.enabled = true;
        this.isFading = true;
        this.isFadeOut = true;
        this.color.color = fadeColor;
        // The full fade color is set first and its alpha is then overwritten with start, so the
        // fade opens at the requested partial opacity.
        this.color.color.a = start; // color初回起動.
        StartCoroutine(FadeOutTask(fadeTime, start, end, onFinishedEvent));
    }

    /// <summary>
    /// フェードアウトの処理.
    /// </summary>
    /// <param name="fadeTime"></param>
    /// <param name="onFinishedEvent"></param>
    /// <returns></returns>
    private IEnumerator FadeOutTask(float fadeTime, float start, float end, Action onFinishedEvent)
    {
        // start and end are fractions of fadeTime. With fadeTime 1, start 0.25 and end 0.75, alpha
        // climbs from 0.25 to about 0.75 over half a second. With fadeTime 0 the loop never runs
        // and alpha jumps straight to end.
        float elapsedTime = fadeTime * start;
        float animationTime = fadeTime * end;
        while (elapsedTime < animationTime)
        {
            elapsedTime += RealTimeManager.DeltaTime;
            var rate = elapsedTime / fadeTime;
            this.color.color.a = rate;
            yield return 0;
        }
        // The last loop frame can overshoot, so alpha is pinned to end. One more frame then passes
        // before isFading clears and the callback runs.
        this.color.color.a = end;
        yield return 0;

        // isFadeOut stays true and the collider stays enabled, so input remains blocked until a
        // fade-in completes.
        this.isFading = false;

        if (onFinishedEvent != null)
        {
            onFinishedEvent();
        }
        onFinishedEvent = null;
    }

    /// <summary>
    /// フェードインする.
    /// </summary>
    /// <param name="fadeTime"></param>
    /// <param name="onFinishedEvent"></param>
    public void FadeIn(Color fadeColor, float fadeTime, Action onFinishedEvent = null)
    {
        FadeIn(fadeColor, fadeTime, 0f, 1f, onFinishedEvent);
    }
    /// <summary>
    /// 段階的にフェードインする.
    /// </summary>
    /// <param name="fadeColor"></param>
    /// <param name="fadeTime"></param>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="onFinishedEvent"></param>
    public void FadeIn(Color fadeColor, float fadeTime, float start, float end, Action onFinishedEvent)
    {
        if (isFading)
        {
            if (onFinishedEvent != null)
            {
                onFinishedEvent();
            }
            return;
        }

        this.isFading = true;
        this.meshRenderer.enabled = true;
        this.color.color = fadeColor;   // フェードで使う色を最初にセットする.
        this.color.color.a = start;     // 初回色セット.
        StartCoroutine(FadeInTask(fadeTime, start, end, onFinishedEvent));
    }

    /// <summary>
    /// フェードインの処理.
    /// </summary>
    /// <param name="fadeTime"></param>
    /// <param name="onFinishedEvent"></param>
    /// <returns></returns>
    private IEnumerator FadeInTask(float fadeTime, float start, float end, Action onFinishedEvent)
    {
        float elapsedTime = fadeTime * start;
        float animationTime = fadeTime * end;
        while (elapsedTime < animationTime)
        {
            elapsedTime += RealTimeManager.DeltaTime;
            // Alpha is the complement of the fade-out rate. A full fade-in (start 0, end 1) takes
            // alpha from about 1 down to 0; with start 0.5 it begins near half opacity.
            var rate = 1f - (elapsedTime / fadeTime);
            this.color.color.a = rate;
            yield return 0;
        }
        // Pinned to 1 - end, so a full fade-in ends fully transparent.
        this.color.color.a = 1f - end;
        yield return 0;

        this.isFading = false;
        this.isFadeOut = false;

        // フェードインが完了したら、画面を操作出来るようにする.
        this.fadeCollider.enabled = false;
        this.meshRenderer.enabled = false;  // フェード完了後、メッシュを消しておかないと、スクロールや何かをするのに支障がある.

        if (onFinishedEvent != null)
        {
            onFinishedEvent();
        }
        onFinishedEvent = null;
    }

	#endregion
}
