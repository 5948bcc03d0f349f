/*
 * Parses the server's JSON text into a dictionary and fills the common header. Only when the
 * result is zero is the dictionary handed to the subclass's ConvertToModel overload. The static
 * Get helpers read typed values from the parsed dictionary and return defaults instead of throwing
 * on missing, null or unparseable entries.
 */
using UnityEngine;
using MiniJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Eclair;

[System.Serializable]
public abstract class WWWReceivedBaseModel : IWWWModel
{
	/// <summary>
	/// ReceivedHeader is a struct, so every header field reads as zero until ConvertToModel fills
	/// it.
	/// </summary>
	protected ReceivedHeader header;

	public string Code { get; set; }
	public readonly int DefaultErrorCode = -66666;
	public readonly string ParseErrorCode = "999999";

    private string masterJson = null;

		public ReceivedHeader Header { get { return this.header; } }
		public string MasterJson { get { return this.masterJson; } }

	protected WWWReceivedBaseModel()
	{

	}

	public struct ReceivedHeader
	{
		public int res; 
		public int resCode;
		public long servertime; 
		public string msg; 
        public int data_update;
	}

	protected abstract void ConvertToModel(IDictionary body);

	public void ConvertToModel(string cryptData, bool showLog = true)
	{
        // The raw text is kept even when parsing fails, so MasterJson always holds the last input.
        this.masterJson = cryptData;

		// Null or empty input marks the header with the default error codes and skips parsing.
		if (string.IsNullOrEmpty(cryptData) == true)
		{
			this.header.res = DefaultErrorCode;
			this.header.resCode = 66;
			this.header.msg = string.Empty;
			return;
		}
		byte[] bytes = Encoding.UTF8.GetBytes(cryptData);
		if(bytes == null)
		{
			this.header.res = DefaultErrorCode;
			this.header.resCode = 66;
			return;
		}
		string data = Encoding.UTF8.GetString(bytes);

		IDictionary pairs = MiniJSON.Json.Deserialize(data) as IDictionary;
		
		// Input that does not deserialize to a JSON object, such as an array, a bare value or bad
		// syntax, gets the same error marking.
		if (pairs == null)
		{	
			this.header.res = DefaultErrorCode;
			this.header.resCode = 66;
			return;
		}
		
		if (showLog == true)
		{
		}
		
		this.header.res = GetInteger(pairs, "res");
		// resCode is the last two digits of res: a res of 40312 gives 12.
		this.header.resCode = this.header.res % 100;
		this.header.servertime = GetLong(pairs, "servertime"); 
		this.header.msg = GetString(pairs, "msg");
        this.header.data_update = GetInteger(pairs, "master_update");

	// Any nonzero res stops here, so subclass fields stay unset for error responses. Callers
	// should check Header.res before reading model data.
	if (IsError(this.header.res) == true)
		{
			return;
		}
		
		this.ConvertToModel(pairs);
	}
	/// <summary>
	/// Lists the top-level keys, one "Key:name" line each.
	/// </summary>
	protected string ReceivedData(IDictionary dict)
	{
		string keys = string.Empty;
		foreach(string key in dict.Keys)
		{
			keys += "Key:"+key + "\n";
		}
		return keys;
	}
	protected bool IsError(int resCode)
	{
		return (resCode == 0) ? false : true;
	}

	public string BaseLog()
	{
		return
			string.Format("Res:{0}" + "\n" +
			              "ServerTime:{1}" + "\n" +
			              "Msg:{2}" + "\n" +
			              "Update:{3}" + "\n" +
			              "ResCode{4}", 
                header.res,
                Eclair.UnixTime.UnixTimeToDateTime(header.servertime).ToString(),
                header.msg,
                header.data_update,
			              header.resCode
			);
	}

	public override string ToString()
	{
		return BaseLog ();
	}

	/// <summary>
	/// 中身はないはずだけど、パースに失敗してゲーム強制終了　になるよりはマシ
	/// </summary>
	/// <returns>The integer.</returns>
	/// <param name="pair">Pair.</param>
	/// <param name="key">Key.</param>
	public static int GetInteger(IDictionary pair, string key)
	{
		// Each value is turned into text with ToString and then parsed, so "12.5" and a missing
		// key both give 0. Callers cannot tell a real 0 from a failed read.
		if(pair.Contains(key))
		{
			if(pair[key] != null)
			{
				string str = pair[key].ToString();
				int i;
				if (int.TryParse(str, out i) == true){
					return i;
				}
			}
		}
		return 0;
	}
	public static long GetLong(IDictionary pair, string key)
	{
		if(pair.Contains(key))
		{
			if(pair[key] != null)
			{
				string str = pair[key].ToString();
				long i;
				if (long.TryParse(str, out i) == true){
					return i;
				}
			}
		}
		return 0;
	}
	public static string GetString(IDictionary pair, string key)
	{
		if(pair.Contains(key))
		{
			if(pair[key] != null)
			{
				return pair[key].ToString();	
			}
		}
		// A missing key or a null value both give an empty string.
		return string.Empty;
	}
	public static float GetFloat(IDictionary pair, string key)
	{
		if(pair.Contains(key))
		{
			if(pair[key] != null)
			{
				string str = pair[key].ToString();
				float i;
				if (float.TryParse(str, out i) == true){
					return i;
				}
			}
		}
		return 0;
	}
	public static double GetDouble(IDictionary pair, string key)
	{
		if(pair.Contains(key))
		{
			if(pair[key] != null)
			{
				string str = pair[key].ToString();
				double i;
				if (double.TryParse(str, out i) == true){
					return i;
				}
			}
		}
		return 0;
	}
	public static IList GetList(IDictionary pair, string key)
	{
		if(pair.Contains(key))
		{
			// Returns null when the key is missing or when its value is not a list.
			IList ret = pair[key]as IList;
			return ret;
		}
		return null;
	}
	public static IDictionary GetDictionary(IDictionary pair, string key)
	{
		if(pair.Contains(key))
		{
			IDictionary ret = pair[key] as IDictionary;
			return ret;
		}
		return null;
	}
	/// <summary>
	/// A missing or unparseable value gives the current local time, not an error.
	/// </summary>
	public static DateTime GetDateTime(IDictionary pair, string key)
	{
		if(pair.Contains(key))
		{
			
			DateTime time;
			string str = (pair[key] != null) ? pair[key].ToString() : string.Empty;
			if (DateTime.TryParse(str, out time) == true)
			{
				return time;
			}
			return DateTime.Now;
		}
		return DateTime.Now;
	}
}
