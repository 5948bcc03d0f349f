using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keyboard keys of the debug functions.
/// </summary>
public static class DebugKeyMapper
{
	public enum eDebugKeyType
	{
		/// <summary>
		/// Shows the hidden drop boxes.
		/// </summary>
		VisibleBox,
	}

	static readonly Dictionary<eDebugKeyType, KeyCode> keyTable = new Dictionary<eDebugKeyType, KeyCode>()
	{
		{ eDebugKeyType.VisibleBox, KeyCode.V },
	};

	/// <summary>
	/// True on the frame the key of the debug function goes down.
	/// </summary>
	public static bool IsDown(eDebugKeyType type)
	{
		return Input.GetKeyDown(keyTable[type]);
	}
}
