// Stand-in for the push notification plug-in component (PushNotification) the game adds to an
// object to register the device for pushes and to unregister it. There is no push service here:
// registration makes the device a token of its own (a new one each time, as a service would issue),
// unregistering answers true. Each answer comes a frame after the call, from Update, as the device's
// plug-in would call back.
using System;
using UnityEngine;

public class PushNotification : MonoBehaviour
{
    Action pending;

    /// <summary>Registers the device for pushes; calls back with the device token, or "dummy" on failure.</summary>
    public void RequestRegisterPushNotification(Action<string> callback)
    {
        string token = Guid.NewGuid().ToString("N");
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
