/*
 * Plays clips on the legacy Animation component by index into a name list that is cached once in
 * Awake.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class AnimationPlayer : MonoBehaviour
{
	private string[] clipNames;

	private void Awake()
	{
		// Removes only this script if no Animation is found, so later calls never run on this
		// component.
		if (animation == null)
		{
			Destroy(this);
			return;
		}

		// The order of these names defines the indexes that Play and RePlay accept.
		clipNames = animation.GetAnimationNames();
	}

	public void Play(int index = 0)
	{
		animation.animatePhysics = false;
		animation.Stop();
		// An out-of-range index, such as -1 or a value equal to or above the clip count, plays the
		// default clip instead.
		if( index < 0 || clipNames.Length <= index )
		{
			animation.Play();
		}
		else
		{
			animation.Play( clipNames[ index ] );
		}
	}

	public void Stop()
	{
		animation.Stop();
	}

	/// <summary>
	/// 再生済みのアニメーションをビギンから再生する。
	/// </summary>
	public void RePlay( int index = 0 )
	{
		// アニメーションが無効ならば、早期リターン。
		if (!enabled)
			return;
		
		// Returns when the names have not been cached yet.
		if (null == clipNames)
			return;

		// 再生済みの場合、無効に設定されているので有効に戻しておく。
		animation.enabled = true;

		// 再生済みのアニメーションをビギンから再生し直す。
		animation.animatePhysics = false;

		if (index < 0 || clipNames.Length <= index)
		{
			animation.Play();
		}
		else
		{
			// Rewinds the clip to time 0, so it restarts from the beginning without a Stop call.
			animation[clipNames[index]].time = 0f;
			animation.Play(clipNames[index]);
		}
	}

}
