/*
 * Takes nothing from the scout cancel response body.
 */
using System.Collections;
using System.Collections.Generic;
using Eclair;

public class ScoutCancelReceived : WWWReceivedBaseModel
{
	#region PublicMethod
	override protected void ConvertToModel (IDictionary body)
	{		
	}
	
	#endregion
	
}
