/*
 * Holds the charged text object and animation player for a chucker. Awake attaches and enables the
 * ChuckerController that drives it.
 */
using UnityEngine;

public class ChuckerModel : GimmickBaseModel
{
    /// <summary>
    /// チャージャー時のテキスト
    /// </summary>
	public GameObject ChargedText;

    /// <summary>
    /// チャージャー時を再生するAnimationPlayer
    /// </summary>
	public AnimationPlayer ChuckerModePlayer;

    protected override void Awake()
    {
        DefaultEndurance = -1;
        base.Awake();

        ChuckerController controller = gameObject.AddComponent<ChuckerController>();
        controller.enabled = true;
    }
}
