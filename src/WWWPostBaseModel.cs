/*
 * Base for request bodies: each post starts with the shared user ID, key, platform and app
 * version, and subclasses add their own fields and name the API.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public abstract class WWWPostBaseModel
{
	public const int PlatformType = 2;					//iOS＝１、Android＝２

	//internal version
	public const int majorVersion = 4;
	public const int minorVersion = 2;
	public const int patchVersion = 2;

	/// <summary>
	/// Shared by all posts. Initialize must run before any post is constructed, or those posts
	/// carry -1 and an empty key.
	/// </summary>
	protected static int user_id = -1;
	protected static string key = string.Empty;
	protected static int data_version;
	public delegate void ResponseHandler(HttpTransaction tr, WWWReceivedBaseModel received);

	private Dictionary<string, string> postData;
	public Dictionary<string, string> PostData { get { return postData; }}
	
	public static void Initialize(int userID, string userKey)
	{
		user_id = userID;
		// userKey must be non-null, because Clone is called on it.
		key = userKey.Clone() as string;
	}

	public WWWPostBaseModel()
	{
		postData = new Dictionary<string, string>();
		// The values are copied into this post's dictionary when it is constructed, so a later
		// Initialize does not change posts already built.
		AddParam("user_id", user_id);
		AddParam ("key", key);
		AddParam ("platform", PlatformType);
		AddParam ("app_ver", GetVersionString());
	}
    public static string GetVersionString()
    {
        // The constants above give "4.2.2".
        return string.Format("{0}.{1}.{2}",majorVersion,minorVersion,patchVersion);
    }
	protected void AddParam(string key, string value)
	{
		// A repeated key overwrites the earlier value instead of throwing, which lets subclasses
		// replace the base fields.
		if (postData.ContainsKey(key))
		{
			postData[key] = value;
		}
		else
		{
			postData.Add(key, value);
		}
	}

	public void AddParam(string key, int value)
	{
		if (postData.ContainsKey(key))
		{
			postData[key] = value.ToString();
		}
		else
		{
			postData.Add(key, value.ToString());
		}
	}

	public abstract string ApiName { get; }
}
