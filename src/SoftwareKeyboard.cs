/*
 * Opens the touch keyboard and polls it in Update, raising OnClosedKeyboardEvent with the typed
 * text once the keyboard goes from active to inactive; disabling the component closes it.
 */
using UnityEngine;
using System;

public class SoftwareKeyboard : MonoBehaviour
{
	public Action<string> OnClosedKeyboardEvent;
	private TouchScreenKeyboard keyboard;
	private bool prevKeyboardActive = false;

	void Start()
	{
	}

	public void Open(
		TouchScreenKeyboardType type = TouchScreenKeyboardType.Default,
		string defaultString = "")
	{
		keyboard = TouchScreenKeyboard.Open(defaultString, type);
	}

	void Update()
	{
		if (keyboard != null)
		{
			if (prevKeyboardActive && !keyboard.active)
			{
				if (OnClosedKeyboardEvent != null)
				{
					OnClosedKeyboardEvent(keyboard.text);
				}
			}
			prevKeyboardActive = keyboard.active;
		}
	}
	
	void OnDisable()
	{
		if (keyboard != null)
		{
			keyboard.active = false;
		}
	}
}
