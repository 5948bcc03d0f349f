/*
 * Requests the monster asset list with no parameters, parses the reply into a
 * MonsterAssetDownloadReceived, passes it to OnReceivedResponseEvent and then disposes the
 * response.
 */
using UnityEngine;
using System;

public class MonsterAssetDownloadPost : WWWPostBaseModel , IWWWOperator
{
	public override string ApiName { get{ return "asset/monster_asset_download.php"; } }
	
	public string RequestURL { get{ return ApiName; } }
	
	public ResponseHandler OnReceivedResponseEvent;

	public void Response(HttpTransaction transaction, WWW www)
	{
		var  receivedModel = new MonsterAssetDownloadReceived();
		
		// On failure the handler still gets a model, but an unfilled one.
		if ( transaction.State == HttpTransaction.eTransactionState.Success )
		{
			receivedModel.ConvertToModel( www.text );
		}
		
		if( OnReceivedResponseEvent != null )
		{
			OnReceivedResponseEvent( transaction, receivedModel );
		}

		www.Dispose();
	}

	public void Progress( float p ){}
}
