/*
 * Requests the asset download path and version for an area. Callers set the area ID, dungeon type
 * and version as POST parameters to asset/area_asset_download.php, and Response turns the reply
 * into an AreaAssetDownloadReceived for OnReceivedResponseEvent.
 */
using UnityEngine;
using System;

/// <summary>
/// イベントまたはクエスト開始時のアセットダウンロードパス、バージョン情報を返却する
/// </summary>
public class AreaAssetDownloadPost : WWWPostBaseModel , IWWWOperator
{
	public override string ApiName { get{ return "asset/area_asset_download.php"; } }

	public string RequestURL { get{ return ApiName; } }

	public ResponseHandler OnReceivedResponseEvent;

	/// <summary>
	/// エリア情報をセットする(エリアID)
	/// </summary>
	/// <param name="araeId"> エリアID</param>
	public void SetAreaId( int araeId )
	{
		AddParam( "area_id", araeId );
	}

	/// <summary>
	/// ダンジョンタイプをセット
	/// </summary>
	/// <param name="type"></param>
	public void SetDungeonType( int type )
	{
		AddParam( "dungeon_type", type );
	}

	/// <summary>
	/// バージョン
	/// </summary>
	/// <param name="version"></param>
	public void SetVersion( int version )
	{
		AddParam( "version", version );
	}

	public void Response(HttpTransaction transaction, WWW www)
	{
		var receivedModel = new AreaAssetDownloadReceived();

		// Only a successful transaction fills the model; on failure the handler still receives an
		// unfilled model, so it must check transaction.State itself.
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
