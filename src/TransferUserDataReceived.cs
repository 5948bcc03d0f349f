/*
 * Reads "auth_key" into NewAuthKey and "user_id" into UserId; before parsing these are null and 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TransferUserDataReceived : WWWReceivedBaseModel
{
    private string auth_key;
    public string NewAuthKey { get { return auth_key; } }
    private int user_id;
    public int UserId { get { return user_id; } }

	protected override void ConvertToModel(IDictionary body)
    {
        auth_key = GetString(body, "auth_key");
        user_id = GetInteger(body, "user_id");
    }
}
