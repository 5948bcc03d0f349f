/*
 * Keeps the query of the link that opened the app and uses it to send a friend invite. On resume
 * it reads the launching Android intent's URI and stores its query via ReceiveQuery.
 * SendFriendInvite parses that query and posts it through a ConnectionClient. A successful reply
 * marks the player invited and saves, which blocks later sends.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class URLSchemeReceiver : MonoBehaviour {
	private const string AndroidScheme = "example.studio";
	private const string IPhoneScheme = "example.studio.animon://";
	private const string GameObjectName = "Manager";
	
	private string receiveQuery = string.Empty;
		
	void Awake() {
		// The object survives scene loads, so a stored query is kept until SendFriendInvite runs.
		DontDestroyOnLoad(gameObject);
	}
	
	/// <summary>
	/// クエリを受け取った時に呼び出されるメソッド
	/// </summary>
	/// <param name="_query">Query.</param>
	public void ReceiveQuery(string _query) {
		receiveQuery = _query;	
	}
	
	void OnApplicationPause(bool pause)
	{
		if (!pause) 
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					using (AndroidJavaObject intent = jo.Call<AndroidJavaObject>("getIntent"))
					{
						try
						{
							using (AndroidJavaObject uriObject = intent.Call<AndroidJavaObject>("getData"))
							{
								// An intent without a data URI leaves the previous query in place.
								if (uriObject != null)
								{
									string scheme = uriObject.Call<string>("getScheme");
									string query = uriObject.Call<string>("getQuery");
									
									ReceiveQuery(query);
								}
							}
						}
						catch (AndroidJavaException)
						{
						}
					}
				}
			}
		}
	}
	public void SendFriendInvite()		
	{
		//招待済みなら送信しない
		if (PlayerManager.GetInstance().PlayerModel.IsInvited) {
			return;
		}
		
		if (string.IsNullOrEmpty(receiveQuery)) {
			return;
		}
		
		// Example: "fi=12&ti=34" yields fi 12 and ti 34. A part like "x" or "a=b=c" fails the
		// two-piece check and is skipped, and a repeated key keeps its first value.
		string[] spreadedQuery = receiveQuery.Split(new[]{"&"},StringSplitOptions.None);
		
		var queryDictionary = new Dictionary<string, string>();
		string[] splitWord = new string[]{"="};
		
		foreach (string word in spreadedQuery) {
			//クエリの形式 :「fi=XXXXXXXXX」「ti=YYYYYYYY」
			string[] splittedWord = word.Split(splitWord,StringSplitOptions.None);
			if (splittedWord.Length != 2) {
				//想定外
				continue;
			}
			
			if (!queryDictionary.ContainsKey(splittedWord[0])) {
				
				queryDictionary.Add(splittedWord[0], splittedWord[1]);
			}
		}
		
		//送信
		var postData = new CreateInviteDataPost();
		// Both fi and ti are required; otherwise nothing is sent.
		if (queryDictionary.ContainsKey("fi") && queryDictionary.ContainsKey("ti")) {
			postData.SetInviteData(queryDictionary["fi"],queryDictionary["ti"]);
		}
		else {
			return;
		}
			
		var client = new ConnectionClient();
		
		postData.OnReceivedResponseEvent += client.OnReceivedPostResult;
		
		client.OnSuccessEvent = this.SuccessSendInvite;
		
		// The request skips the master version check, is not retried and is allowed to fail; only
		// success sets the invited flag.
		client.DontCheckMasterVersion = true;
		client.IsDontRetry = true;
		client.AllowFailure = true;
		
		
		queryDictionary.Clear();
		
		client.WWWPost(postData, postData);
	}
	
	private void SuccessSendInvite(WWWReceivedBaseModel r) {
		//フラグたてて、保存
		PlayerManager.GetInstance().PlayerModel.IsInvited = true;
		PlayerManager.GetInstance ().Save ();
	}
}
