/*
 * Holds one asset entry with an id, a version and a URL, filled from a response dictionary through
 * the static readers of WWWReceivedBaseModel.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Collections.Generic;

[System.Serializable]
public class AssetListModel
{
	private int id;
	private int version;
	private string asset_url;
	
	public AssetListModel()
	{
		
	}
	
	public int ID
	{
		get{ return this.id; }
		set{ this.id = value; }
	}
	
	public int Version
	{
		get{ return this.version; }
		set{ this.version = value; }
	}
	
	public string Url
	{
		get{ return this.asset_url; }
		set{ this.asset_url = value; }
	}
	
	public void ConvertToModel( IDictionary dict )
	{
		// ID is read from the "monster_id" key.
		this.id = WWWReceivedBaseModel.GetInteger( dict, "monster_id" );
		this.version = WWWReceivedBaseModel.GetInteger( dict, "version" );
		this.asset_url = WWWReceivedBaseModel.GetString( dict, "asset_url" );
	}
}
