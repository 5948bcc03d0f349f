// Stand-in for the push notification plug-in component (PushNotification) the game adds to an
// object to register the device for pushes and to unregister it. There is no push service here:
// registration answers the plug-in's failure token "dummy", unregistering answers true (nothing was
// registered, so there is nothing to undo). Each answer comes a frame after the call, from Update,
// as the device's plug-in would call back.
using System;
using UnityEngine;

public class PushNotification : MonoBehaviour
{
    /// <summary>The token a registration answers when the device could not be registered.</summary>
    public const string FailedToken = "dummy";

    /// <summary>
    /// For tests only; nothing else sets it. Null (the default): registration fails with
    /// FailedToken. Set: registration answers this token.
    /// </summary>
    public static string TestToken;

    Action pending;

    /// <summary>Registers the device for pushes; calls back with the device token, or "dummy" on failure.</summary>
    public void RequestRegisterPushNotification(Action<string> callback)
    {
        string token = TestToken ?? FailedToken;
        pending += () => { if (callback != null) callback(token); };
    }

    /// <summary>Unregisters the device; calls back with whether it succeeded.</summary>
    public void Unregister(Action<bool> callback)
    {
        pending += () => { if (callback != null) callback(true); };
    }

    void Update()
    {
        Action answers = pending;
        pending = null;
        if (answers != null) answers();
    }
}
