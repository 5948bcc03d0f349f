/*
 * Forwards sound-effect and BGM requests to the SoundManager instance.
 */
using UnityEngine;

/// <summary>
/// アニメーション中のサウンド再生クラス。
/// </summary>
public class AnimationSoundPlayer : MonoBehaviour
{
	public void PlaySE( SoundManager.eSETable se )
	{
		SoundManager.GetInstance().PlaySE( se, false );
	}

	public void PlayBGM( SoundManager.eBGMTable bgm )
	{
		SoundManager.GetInstance().PlayBGM( bgm );
	}
}
