/*
 * Holds the asset URL and version from an area asset download reply, read from the body's
 * asset_url and version keys and exposed read-only; until ConvertToModel runs they stay null and
 * 0.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AreaAssetDownloadReceived : WWWReceivedBaseModel
{
	/// <summary>
	/// ゲットアセットURL
	/// </summary>
	/// <value>The URL.</value>
	public string Url{ get{ return asset_url; } }

	/// <summary>
	/// ゲット版数
	/// </summary>
	/// <value>The version.</value>
	public int Version{ get{ return version; } }

	protected override void ConvertToModel(IDictionary body)
	{
		asset_url = GetString( body, "asset_url" );
		version = GetInteger( body, "version" );
	}

	private string asset_url;
	private int version;
}
