/*
 * Serial-check result model that reads nothing from the response body.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CheckSerialReceived : WWWReceivedBaseModel
{
	protected override void ConvertToModel(IDictionary body)
	{
		
	}
}
