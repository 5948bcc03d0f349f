/*
 * Sends a debug request to debug/set_state.php that sets a name, gold and stamina, each setter
 * adding one POST parameter.
 */
using UnityEngine;
using System;

/// <summary>
/// デバッグ用ステート設定
/// </summary>
public class DebugSetStatePost : WWWPostBaseModel , IWWWOperator
{
    public override string ApiName { get{ return "debug/set_state.php"; } }
    
    public string RequestURL { get{ return ApiName; } }

    public void SetName( string name )
    {
        AddParam( "name", name);
    }

    public void SetGold( int gold )
    {
        AddParam( "gold", gold);
    }

    public void SetStamina( int stamina )
    {
        AddParam( "stamina", stamina);
    }

    public void Response(HttpTransaction transaction, WWW www)
    {
        // The reply is not parsed and no handler is raised; the response is only disposed.
        www.Dispose();
    }
    
    public void Progress( float p ){}
}
