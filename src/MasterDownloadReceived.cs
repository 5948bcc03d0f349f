/*
 * Empty result model that the download posts hand to callbacks on failure; its conversion reads
 * nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

public class MasterDownloadReceived : WWWReceivedBaseModel {

	public MasterDownloadReceived ()
	{
	}

	protected override void ConvertToModel (System.Collections.IDictionary dict)
	{
	}

}
