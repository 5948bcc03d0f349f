/*
 * Reads the current stamina and the last recovery Unix time from the ticket response.
 */
using System.Collections;
using System.Collections.Generic;
using Eclair;

public class StaminaRecoveryTicketReceived : WWWReceivedBaseModel
{
	private int now_stamina;	// 体力
	private long previous_recovery_time; // 直前の自然回復時間
	
	public int NowStamina { get { return this.now_stamina; } }
	
	public long PreviousRecoveryTime { get { return this.previous_recovery_time; } }
	
	override protected void ConvertToModel( IDictionary body ) {
		this.now_stamina = GetInteger( body, "now_stamina");
		// Read with GetLong because the value is a Unix time and needs 64 bits.
		this.previous_recovery_time = GetLong (body, "previous_recovery_time");
	}
}
