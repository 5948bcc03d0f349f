/*
 * Cycles a button through three monster-status display modes, showing a matching sprite and
 * reporting each new mode to an optional handler. Setting CurrentStatusType from outside refreshes
 * the sprite without calling the handler.
 */
using UnityEngine;

public class MonsterStatusCategoryController : MonoBehaviour
{
	public enum eStatusType
	{
		BP				= 0,
		LevelAndPlus	= 1,
		LevelFirst		= 2,
		/// <summary>
		/// Marks the end of the cycle and has no sprite, so it must stay after the last real mode.
		/// </summary>
		Terminal,
	}

	[SerializeField]	tk2dBaseSprite				statusCategorySprite	= null;
	[SerializeField]	tk2dButtonPhysics2D			statusCategoryButton	= null;


	eStatusType							currentStatusType;

	/// <summary>
	/// Indexed by eStatusType, so BP uses the first name and LevelFirst the third.
	/// </summary>
	static readonly string[] StatusTypeSpriteNames	= new string[] { 
		"h_sortdisp_03", "h_sortdisp_02", "h_sortdisp_01",
		};

	public eStatusType CurrentStatusType
	{
		get { return currentStatusType; }
		set
		{ 
			currentStatusType = value;
			UpdateStatusSprite();
		}
	}

	public System.Action<eStatusType>				OnPressedButtonHandler;
	

	void	Awake()
	{
		statusCategorySprite.spriteId = statusCategorySprite.GetSpriteIdByName( StatusTypeSpriteNames[(int)currentStatusType] );
	}

	void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable means a disabled object does not react
		// to presses.
		statusCategoryButton.ButtonPressedEvent += OnPressedStatusCategory;
	}

	void OnDisable()
	{
		statusCategoryButton.ButtonPressedEvent -= OnPressedStatusCategory;
	}

	void OnPressedStatusCategory(tk2dButtonPhysics2D button)
	{
		// Advances one step and wraps. For example, LevelFirst (2) becomes 3, which equals
		// Terminal, so it goes back to BP.
		currentStatusType = currentStatusType + 1;
		if (eStatusType.Terminal <= currentStatusType)
		{
			currentStatusType = eStatusType.BP;
		}
		UpdateStatusSprite();

		if (OnPressedButtonHandler != null) OnPressedButtonHandler(currentStatusType);
	}

	void	UpdateStatusSprite()
	{
		statusCategorySprite.spriteId = statusCategorySprite.GetSpriteIdByName( StatusTypeSpriteNames[(int)currentStatusType] );
	}
}
