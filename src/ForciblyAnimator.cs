using UnityEngine;

/// <summary>
/// Time.timeScaleが0の間もAnimatorを実時間で動かす.
/// </summary>
[RequireComponent(typeof(Animator))]
public class ForciblyAnimator : MonoBehaviour
{
	private Animator animator;

	private void Awake()
	{
		this.animator = this.GetComponent<Animator>();
	}

	private void Update()
	{
		// With the game paused the animator does not advance by itself, so it is stepped by real time.
		if (Time.timeScale == 0f)
		{
			this.animator.Update(RealTimeManager.DeltaTime);
		}
	}
}
