/*
 * Count-limited ticket from the server; Use decrements the remaining count, and the TicketMaster
 * is fetched lazily from PlayerManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ユーザーの回数制限付きチケット.
/// </summary>
public class UserLimitTicket 
{
	public UserLimitTicket(IDictionary dict)
	{
		TicketMastersId = WWWReceivedBaseModel.GetInteger( dict, "ticket_masters_id" );
		LimitCount = WWWReceivedBaseModel.GetInteger( dict, "limit_count" );
		LimitDateTime = WWWReceivedBaseModel.GetDateTime( dict, "limit_datetime" );
	}

	public void Use()
	{
		// The floor keeps a spent ticket at 0: from 1 Use gives 0, then Clamp(-1, 0, 0) = 0.
		LimitCount = Mathf.Clamp( LimitCount - 1, 0, LimitCount );
	}

	public bool IsLimitTypeCount()
	{
		return 0 < LimitCount;
	}

	public TicketMaster CurrentTicket
	{
		get
		{
			// A found ticket is cached, and a null result is retried on the next read.
			if( null == currentTicket ){
				currentTicket = AbstractManager< PlayerManager >.GetInstance().GetTicket( TicketMastersId );
			}
			return currentTicket;
		}
	}

	/// <summary>
	/// チケット識別Id
	/// </summary>
	public int TicketMastersId;
	/// <summary>
	/// 有効数量（回）
	/// </summary>
	public int LimitCount;
	/// <summary>
	/// 有効期限.
	/// </summary>
	public System.DateTime LimitDateTime;
	
	private TicketMaster currentTicket;
} //	CLASS
