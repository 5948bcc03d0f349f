using UnityEngine;

/// <summary>
/// Remainig time text controller.
/// </summary>
public class RemainingTimeTextController : TimeTextController
{
	/// <summary>
	/// Calcs the remain time.
	/// </summary>
	/// <returns>The remain time.</returns>
	/// <param name="nowTime">Now time.</param>
	/// <param name="standardTime">Standard time.</param>
	protected override System.TimeSpan CalcurateRemainTime( System.DateTime nowTime, System.DateTime standardTime )
	{
		// The result is negative once the standard time has passed.
		return standardTime - nowTime;
	}

	/// <summary>
	/// Sets the time text.
	/// </summary>
	/// <param name="remainingTime">Remaining time.</param>
	protected override void SetTimeText( System.TimeSpan remainingTime )
	{
		// Only the largest whole unit is shown. When less than a minute remains, or the time has
		// passed, "-" is shown in place of the number.
		if( 0 < remainingTime.Days )
		{
			timeText.text = string.Format( "{0}{1}日", prefix, remainingTime.Days );
		}
		else if( 0 < remainingTime.Hours )
		{
			timeText.text = string.Format( "{0}{1}時間", prefix, remainingTime.Hours );
		}
		else if( 0 < remainingTime.Minutes )
		{
			timeText.text = string.Format( "{0}{1}分", prefix, remainingTime.Minutes );
		}
		else
		{
			timeText.text = string.Format( "{0}{1}分", prefix, "-" );
		}
	}
}
