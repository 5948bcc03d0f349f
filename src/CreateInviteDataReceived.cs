using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CreateInviteDataReceived : WWWReceivedBaseModel
{
	/// <summary>
	/// Reads nothing from the body, so the model holds no response fields.
	/// </summary>
	protected override void ConvertToModel(IDictionary body)
	{
    }
}
