using UnityEngine;

/// <summary>
/// Time text controller.
/// </summary>
[RequireComponent( typeof( tk2dTextMesh ) )]
public abstract class TimeTextController : MonoBehaviour
{
	protected tk2dTextMesh timeText;

	protected System.DateTime standardTime;
	protected System.DateTime nowTime;

	private bool isActive;



	/// <summary>
	/// Calcs the remain time.
	/// </summary>
	/// <returns>The remain time.</returns>
	/// <param name="nowTime">Now time.</param>
	/// <param name="standardTime">Standard time.</param>
	protected abstract System.TimeSpan CalcurateRemainTime( System.DateTime nowTime, System.DateTime standardTime );

	/// <summary>
	/// 接尾文字.
	/// </summary>
	protected string suffix = string.Empty;

	/// <summary>
	/// 接頭文字.
	/// </summary>
	protected string prefix = string.Empty;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		// The standard time starts at the device clock, but Update does nothing until a Set call
		// turns the countdown on.
		standardTime = System.DateTime.Now;
		timeText = this.gameObject.GetComponent<tk2dTextMesh>();
	}

	/// <summary>
	/// Sets the standard time.
	/// </summary>
	/// <param name="unixTime">Unix time.</param>
	public void SetStandardTime( long unixTime )
	{
		isActive = true;
		standardTime = Eclair.UnixTime.UnixTimeToDateTime( unixTime );
	}

	/// <summary>
	/// Sets the standard date time.
	/// </summary>
	/// <param name="dateTime">Date time.</param>
	public void SetStandardDateTime( System.DateTime dateTime )
	{
		isActive = true;
		standardTime = dateTime;
	}

	/// <summary>
	/// Sets the diable text.
	/// </summary>
	/// <param name="disableText">Disable text.</param>
	public void SetDiableText( string disableText )
	{
		// A disabled text stops the per-frame updates, so the given text stays on screen.
		isActive = false;
		timeText.text = disableText;
	}

	/// <summary>
	/// Sets the suffix.
	/// </summary>
	/// <param name="_suffix">Suffix.</param>
	public void SetSuffix( string _suffix )
	{
		suffix = _suffix;
	}

	/// <summary>
	/// Sets the prefix.
	/// </summary>
	/// <param name="_prefix">Prefix.</param>
	public void SetPrefix( string _prefix )
	{
		prefix = _prefix;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update()
	{
		// Game time is used in place of the device clock, so the countdown follows the player's
		// game time.
		if( !isActive ){ return; }

		// 今
		long unixTime = AbstractManager< PlayerManager >.GetInstance().PlayerModel.GameTimeFromUnixTime;
		nowTime = Eclair.UnixTime.UnixTimeToDateTime( unixTime );

		var remainingTime = CalcurateRemainTime( nowTime, standardTime );

		SetTimeText( remainingTime );
	}

	/// <summary>
	/// Sets the time text.
	/// </summary>
	/// <param name="remainingTime">Remaining time.</param>
	protected virtual void SetTimeText( System.TimeSpan remainingTime )
	{
		int addDayToHourValue = 0;
		if( 0 < remainingTime.Days )
		{
			// Days are folded into hours. For example, 2 days and 5 hours shows "53時間".
			addDayToHourValue = remainingTime.Days * 24;
			string val = ( (int)( remainingTime.Hours + addDayToHourValue ) ).ToString();
			// Only the day part is checked: 5 days or more (120 hours or more) shows "+99", while
			// 4 days and 10 hours still shows "106".
			if( 99 < addDayToHourValue )
			{
				val = "+99";
			}
			timeText.text = string.Format( "{0}{1}時間", this.prefix, val );
		}
		else if( 0 < remainingTime.Hours )
		{
			timeText.text = string.Format( "{0}{1}時間", this.prefix, remainingTime.Hours );
		}
		else if( 0 < remainingTime.Minutes )
		{
			timeText.text = string.Format( "{0}{1}分", this.prefix, remainingTime.Minutes );
		}
		else
		{
			// Less than a minute, or a time already past, shows 0 minutes.
			timeText.text = string.Format( "{0}{1}分", this.prefix, 0 );
		}
	}
}
