/*
 * Restarts its animation at clip index 0 on request, and also deactivates its own GameObject
 * whenever it is disabled.
 */
using UnityEngine;

public class ChuckerEffectController : MonoBehaviour
{
	#region field 
	[SerializeField]
	private AnimationPlayer animationPlayer;
	#endregion

    #region method
	public void ResetAnimation()
	{
		animationPlayer.RePlay (0);
	}

	void OnDisable()
	{
		gameObject.SetActive(false);
	}

	public void FinishedCharging(System.Action<string> trigger)
	{
	}
	#endregion
}
