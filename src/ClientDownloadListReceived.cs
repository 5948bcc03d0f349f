/*
 * Holds the download URL and message read from a response body; the sending post converts only on
 * success, so after a failed transaction both stay null.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;

public class ClientDownloadListReceived : WWWReceivedBaseModel {

	private string download_url;
	private string message;

	public ClientDownloadListReceived ()
	{
	}

	public string URL {
		get {
			return download_url;
		}
	}
	public string Msg {
		get {
			return message;
		}
	}

	protected override void ConvertToModel (System.Collections.IDictionary body)
	{
		//ダウンロードURL
		this.download_url = GetString ( body, "download_url" );
		this.message = GetString ( body, "message" );
	}

}
