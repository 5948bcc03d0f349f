/*
 * Keeps the stone count, the current stamina and the last natural recovery time as read from the
 * stamina recovery response.
 */
using System.Collections;
using System.Collections.Generic;
using Eclair;

public class StaminaRecoveryReceived : WWWReceivedBaseModel
{
	private int stone_num;	//	所持daimaonseki
	private int now_stamina;	//	現在体力
	private long previous_recovery_time; // 直前の自然回復時間

	#region PublicMethod

	public int StoneNum { get { return this.stone_num; } }
	public int NowStamina { get { return this.now_stamina; } }
	public long PreviousRecoveryTime { get { return this.previous_recovery_time; } }
	
	/**
	 * pagoda responseの内容を変換する
	 * @param	response
	 */
	protected override void ConvertToModel (IDictionary body)
	{
		this.stone_num = GetInteger (body, "stone_num");
		this.now_stamina = GetInteger (body, "now_stamina");
		// Read as a long because the value is Unix time, which ToString converts with UnixTime.
		this.previous_recovery_time = GetLong (body, "previous_recovery_time");
	}
	
	public override string ToString ()
	{
		// The recovery time is shown as a converted date rather than as raw seconds.
		return string.Format("Stone:{0}  Stamina:{1} PrevRecoveryTime:{2}", stone_num, now_stamina, UnixTime.UnixTimeToDateTime(this.previous_recovery_time).ToString());
	}
	
	#endregion
}
