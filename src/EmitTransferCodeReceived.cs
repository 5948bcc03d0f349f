/*
 * Holds the transfer code read from the "code" key of the response body.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EmitTransferCodeReceived : WWWReceivedBaseModel
{
    private string emit_code;

	public string EmitCode{get{ return emit_code; }}

	protected override void ConvertToModel(IDictionary body)
	{
        emit_code = GetString(body, "code");
	}
}
