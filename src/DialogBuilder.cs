/*
 * Collects everything a dialog needs before it is shown: title, message, up to three button labels
 * with their handlers, a setup callback and an optional extension prefab. Each Set...Button call
 * stores its label and handler and ORs that button's bit into dialogType, so DialogType reports
 * which buttons were requested. Button labels start as localized defaults, and the getters expose
 * the collected values to whoever builds the dialog.
 */
using UnityEngine;
using System;

public class DialogBuilder
{
				
	/// <summary>
	/// Single, Double and Triple are combinations of the button bits: Single equals Positive (1),
	/// Double is Positive | Negative (3), and Triple is all three bits (7).
	/// </summary>
	[Flags]
	public enum eDialogType
	{
		None = 0,
		Positive = 1,
		Negative = 2,
		Neutral = 4,
		
		Single = 1,
		Double = 3,
		Triple = 7,
	};

	protected string			title = string.Empty;

	/// <summary>
	/// The default labels are looked up when the builder is constructed, so the
	/// LocalizedTextManager instance must exist before any builder is created.
	/// </summary>
	private string					positive = AbstractManager<LocalizedTextManager>.GetInstance().GetText("POSITIVE_TEXT");
	private string					negative = AbstractManager<LocalizedTextManager>.GetInstance().GetText("NEGATIVE_TEXT");
	private string					neutral = AbstractManager<LocalizedTextManager>.GetInstance().GetText("NEUTRAL_TEXT");
	private string					message = string.Empty;
	private Action					positiveHandler;
	private Action					negativeHandler;
	private Action					neutralHandler;
	public Action<DialogController> OnFinishSetupHandler;
	
	
	/// <summary>
	/// Starts as None (0), and the setters only OR bits in; nothing here clears a bit once a button
	/// has been set.
	/// </summary>
	private eDialogType				dialogType;

	private GameObject				extensionPrefab;
	
	public string TitleText
	{
		get
		{
			return title;	
		}
	}
	
	public string PositiveText
	{
		get
		{
			return positive;	
		}
	}
	
	public string NegativeText
	{
		get
		{
			return negative;	
		}
	}
	
	public string NeutralText
	{
		get
		{
			return neutral;
		}
	}
	
	public string Message
	{
		get
		{
			return message;
		}
	}
	
	public Action PositiveHandler
	{
		get
		{
			return positiveHandler;	
		}
	}
	
	public Action NegativeHandler
	{
		get
		{
			return negativeHandler;
		}
	}
	
	public Action NeutralHandler
	{
		get
		{
			return neutralHandler;	
		}
	}
	
	public eDialogType DialogType
	{
		get
		{
			return dialogType;	
		}
	}

		
	public GameObject ExtensionPrefab
	{
		get
		{
			return extensionPrefab;	
		}
	}
	
	public void SetPositiveButton(string text, Action handler = null)
	{
		positive = text;
		positiveHandler = handler;
		// Calling this again replaces the label and handler; the flag is already set, so the OR
		// changes nothing.
		dialogType |= eDialogType.Positive;
	}
	
	public void SetNegativeButton(string text, Action handler = null)
	{
		negative = text;
		negativeHandler = handler;
		dialogType |= eDialogType.Negative;
		
	}

	/// <summary>
	/// Unlike the positive and negative setters, the handler here has no default and must be
	/// passed, though null is still accepted.
	/// </summary>
	public void SetNeutralButton(string text, Action handler)
	{
		neutral = text;
		neutralHandler = handler;
		dialogType |= eDialogType.Neutral;
	}

	public void SetOnFinishSetupEvent(Action<DialogController> handler)
	{
		OnFinishSetupHandler = handler;
	}
	
	/// <summary>
	/// Overwrites any text from SetMessage, and a later SetMessage overwrites this in turn, so the
	/// last call wins.
	/// </summary>
	public void SetErrorMessage()
	{
		message = LocalizedTextManager.GetLocalizedText("CONNECTION_FAILED");
	}
	
	public void SetMessage(string text)
	{
		message = text;
	}

	public void SetTitle(string text)
	{
		title = text;
	}
	
	public void SetExtensionPrefab(GameObject prefab)
	{
		extensionPrefab = prefab;	
	}
}
