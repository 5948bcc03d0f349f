/*
 * Reads nothing from the reply; only the transaction state reports success.
 */
using UnityEngine;
using System.Collections;

public class RequestFriendReceived : WWWReceivedBaseModel 
{
	public RequestFriendReceived()
	{
	}
	
	/* WWWReceivedBaseModelのオーバーライド *******************/
	protected override void ConvertToModel(IDictionary body)
	{
	}
}
