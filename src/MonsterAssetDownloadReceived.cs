/*
 * Turns the reply's asset_lists array into a list of AssetListModel, one per element, each element
 * converted from its own dictionary.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MonsterAssetDownloadReceived : WWWReceivedBaseModel
{
	public List<AssetListModel> AssetList{ get{ return asset_list; } }

	protected override void ConvertToModel( IDictionary body )
	{
		// A new list is made per conversion, so a repeated call replaces the list rather than
		// appending to it.
		asset_list = new List<AssetListModel>();

		IList assetList = GetList( body, "asset_lists" );
		foreach ( IDictionary data in assetList )
		{
			var  model = new AssetListModel();
			model.ConvertToModel( data );
			asset_list.Add( model );
		}
	}

	private List<AssetListModel> asset_list;
}
