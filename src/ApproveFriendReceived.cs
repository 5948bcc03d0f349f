/*
 * Wraps the approved user from the response body in a single FriendMaster.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ApproveFriendReceived : WWWReceivedBaseModel
{
    private FriendMaster friend;

    /// <summary>
    /// 友達パネルのモデル
    /// </summary>
    public FriendMaster ApproveFriend { get { return this.friend; } }	

    protected override void ConvertToModel(IDictionary body)
    {
        this.friend = new FriendMaster();
        this.friend.ConvertToModel(body);
        // Set after ConvertToModel, so it replaces any FriendType the body supplied.
        this.friend.FriendType = 1;
    }
}
