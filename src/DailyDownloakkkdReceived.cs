/*
 * Empty class with only a parameterless constructor; it holds no data.
 */
using UnityEngine;
using System.Security.Cryptography;

public class DailyDownloakkkdReceived {

	public DailyDownloakkkdReceived ()
	{
	}
}
