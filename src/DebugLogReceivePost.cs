/*
 * Posts a tagged log to other/log_receive.php, with SetTag and SetLog adding the tag and data
 * parameters before sending.
 */
using System;
using UnityEngine;

/// <summary>
/// エラーログ送信
/// </summary>
public class DebugLogReceivePost : WWWPostBaseModel, IWWWOperator
{
	public override string ApiName { get { return "other/log_receive.php"; } }
	public string RequestURL { get { return ApiName; } }

	public WWWPostBaseModel.ResponseHandler handler;


	/// <summary>
	/// タグを設定
	/// </summary>
	/// <param name="_tag">Tag.</param>
	public void SetTag(string _tag)
	{
		AddParam ("tag", _tag);
	}

	/// <summary>
	/// ログ内容を設定
	/// </summary>
	/// <param name="_log">Log.</param>
	public void SetLog(string _log)
	{
		// The log is sent as Base64 of its UTF-8 bytes, so any characters travel as plain ASCII;
		// for example "ab" becomes "YWI=".
		string _data = System.Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (_log));
		AddParam ("data", _data);
	}

	public void Response(HttpTransaction transaction, WWW www)
	{
		// The reply is never read; the WWW is only disposed.
		www.Dispose();
	}

	public void Progress(float p) { }
}
