/*
 * Holds one client version record read from a dictionary by CovertToModel: platform type, version
 * string, update URL, message and primary flag. All of these are exposed as read-only properties.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

public class ClientVersionMaster
{
	/// <summary>
	/// platform_type and version are public fields and can be written directly. The other three are
	/// set only by CovertToModel.
	/// </summary>
	public int platform_type;
	public string version;
	string url;
	string msg;
	int primary_flag;//1のとき必須、0のとき任意

	public string Version
	{
		get { return version; }
	}
	public string UpdateUrl
	{
		get { return url; }
	}
	public string Message
	{
		get { return msg; }
	}
	public int PrimaryFlag
	{
		get { return primary_flag; }
	}

	public void CovertToModel( IDictionary dict )
	{
		this.platform_type = WWWReceivedBaseModel.GetInteger( dict, "platform_type" );
		this.version = WWWReceivedBaseModel.GetString( dict, "version" );
		this.url = WWWReceivedBaseModel.GetString( dict, "url" );
		this.msg = WWWReceivedBaseModel.GetString( dict, "message" );
		this.primary_flag = WWWReceivedBaseModel.GetInteger( dict, "primary_flag" );
	}
}
