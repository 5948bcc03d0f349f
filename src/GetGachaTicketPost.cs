/*
 * Uses a gacha ticket. The caller sets the ticket master id and the lottery count as parameters
 * before sending. Response parses the reply into a GetGachaRareReceived and passes it to
 * OnReceivedResponse.
 */
using UnityEngine;
using System;

/// <summary>
/// ガチャチケット使用
/// </summary>
public class GetGachaTicketPost: WWWPostBaseModel, IWWWOperator
{
	public override string ApiName { get { return "ticket/get_gacha_ticket.php" ; }}
	public string RequestURL {  get { return ApiName; } }	
	
	public WWWPostBaseModel.ResponseHandler OnReceivedResponse;
	public void SetTicketMastersId(int ticketMastersId) {
		this.AddParam("ticket_masters_id", ticketMastersId);
	}
	public void SetLotteryCount(int lottery) {
		this.AddParam("lottery_num", lottery);
	}
			
	public void Response (HttpTransaction transaction, WWW www) {
		// The result shares the GetGachaRareReceived model type rather than having a
		// ticket-specific one.
		GetGachaRareReceived gacha = new GetGachaRareReceived();
		if (transaction.State == HttpTransaction.RequestResult.Success) {
			gacha.ConvertToModel( www.text, true);
		}
		if(this.OnReceivedResponse != null) this.OnReceivedResponse(transaction, gacha);
		
		www.Dispose ();
	}
	
	public void Progress (float p) {}
}
