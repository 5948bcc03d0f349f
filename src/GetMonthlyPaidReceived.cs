/*
 * Keeps the integer "monthly_payments" value from the response. Payments returns it unchanged, and
 * it is 0 when the body was never parsed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GetMonthlyPaidReceived : WWWReceivedBaseModel
{    
	private int monthly_payments;


	/// <summary>
	/// 月額課金を申し込んでいるかどうか
	/// </summary>
	public int Payments{ get{ return monthly_payments; } }

	protected override void ConvertToModel(IDictionary body)
	{
		monthly_payments = GetInteger( body , "monthly_payments");
	}
	
}
