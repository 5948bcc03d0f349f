using System.Collections;
using System.Security.Cryptography;

using UnityEngine;

/// <summary>
/// ダウンロード情報取得API からの返り値用モデル
/// </summary>
public class GetDataBaseReceived : WWWReceivedBaseModel
{
	/// <summary>
	/// Masterデータ最新バージョン
	/// </summary>
	private int master_var;
	
	/// <summary>
	/// Masterデータ更新URL
	/// </summary>
	private string master_url;
	
	/// <summary>
	/// デイリーデータ最新バージョン
	/// </summary>
	private int daily_var;
	
	/// <summary>
	/// デイリーデータ更新URL
	/// </summary>
	private string daily_url;
	
	public GetDataBaseReceived ()
	{
	}
	
	/// <summary>
	/// Masterデータ最新バージョン
	/// </summary>
	/// <value>The master version.</value>
	public int MasterVersion
    {
		get
        {
			return master_var;
		}
	}
	
	/// <summary>
	/// Masterデータ更新URL
	/// </summary>
	/// <value>The master U.</value>
	public string MasterUrl
    {
		get
        {
			return master_url;
		}
	}
	
	/// <summary>
	/// デイリーデータ最新バージョン
	/// </summary>
	/// <value>The daily version.</value>
	public int DailyVersion
    {
		get
        {
			return daily_var;
		}
	}
	
	/// <summary>
	/// デイリーデータ更新URL
	/// </summary>
	/// <value>The daily U.</value>
	public string DailyUrl
    {
		get
        {
			return daily_url;
		}
	}
    
	/// <summary>
	/// Keys master_var and daily_var carry the latest version numbers; comparing them against
	/// cached versions decides whether a master or daily download is needed.
	/// </summary>
	protected override void ConvertToModel (System.Collections.IDictionary body)
    {
		//Master バージョン情報
		this.master_var = GetInteger ( body, "master_var" );
		this.master_url = GetString ( body, "master_url" );
		this.daily_var = GetInteger ( body, "daily_var" );
		this.daily_url = GetString ( body, "daily_url" );
	}
	
	/// <summary>
	/// One line per field, for example
	/// "MasterVersion:3\nMasterURL:...\nDailyVersion:7\nDailyURL:...\n".
	/// </summary>
	public override string ToString()
    {
		string work = string.Empty;
		work += "MasterVersion:" + master_var + "\n";
		work += "MasterURL:" + master_url + "\n";
		work += "DailyVersion:" + daily_var + "\n";
		work += "DailyURL:" + daily_url + "\n";
		return work;
	}
}
