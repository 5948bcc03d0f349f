/*
 * The override reads nothing, so the reply carries no data beyond the transaction state.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// フレンド解除APIの受信モデル
/// </summary>
public class ReleaseFriendReceived : WWWReceivedBaseModel
{
	public ReleaseFriendReceived()
	{
	}
	
	/* WWWReceivedBaseModelのオーバーライド *******************/
	protected override void ConvertToModel(IDictionary body)
	{
	}
}
