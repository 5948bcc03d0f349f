using UnityEngine;
using System;

/// <summary>
/// This is a pass-through to one FadeController in the scene, so it carries the same rule that
/// requests made mid-fade are skipped.
/// </summary>
public class FadeManager : AbstractManager<FadeManager>
{
    #region Variables

    [SerializeField]
    private FadeController fadeController;

	#endregion
	

	#region Functions

    /// <summary>
    /// フェードインする.
    /// フェードイン完了後に、感知領域を有効化する.
    /// </summary>
    /// <param name="fadeTime"></param>
    /// <param name="onFinishedEvent">終了時のイベント.</param>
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
        // During a running fade, this request is ignored and onFinishedEvent is called at once.
        fadeController.FadeIn(fadeColor, fadeTime, start, end, onFinishedEvent);
    }

    /// <summary>
    /// フェードアウトする.
    /// </summary>
    /// <param name="fadeColor"></param>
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
        fadeController.FadeOut(fadeColor, fadeTime, start, end, onFinishedEvent);
    }

    /// <summary>
    /// Fadeの深度を設定する.
    /// </summary>
    /// <param name="depth"></param>
    public void SetFadeDepth(float depth)
    {
        // The camera depth decides whether the fade draws above the dialog camera, whose depth is
        // 45. The default depth of 50 is above it.
        fadeController.FadeCamera.depth = depth;
    }
    /// <summary>
    /// Fadeの深度を初期に戻す.
    /// </summary>
    public void ResetFadeDepth()
    {
        fadeController.FadeCamera.depth = FadeController.DefaultDepth;
    }

    public bool IsFading()
    {
        return fadeController.IsFading;
    }
    public bool IsFadeOut()
    {
        return fadeController.IsFadeOut;
    }
	#endregion
}
