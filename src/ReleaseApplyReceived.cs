/*
 * Ignores the reply body, so callers learn the outcome only from the transaction state.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// フレンド申請取り消しAPIの受信モデル
/// </summary>
public class ReleaseApplyReceived : WWWReceivedBaseModel
{
	public ReleaseApplyReceived()
	{
	}
	
	/* WWWReceivedBaseModelのオーバーライド *******************/
	protected override void ConvertToModel(IDictionary body)
	{
	}
}
