/*
 * Keeps a selected flag for a check box and shows the check sprite only while the flag is set.
 * Each press of the linked physics button flips the flag through SetEnabled, then passes the new
 * value to OnUpdateSelectedHandler.
 */
using UnityEngine;

/// <summary>
/// UI check box controller.
/// </summary>
public class UICheckBoxController : MonoBehaviour
{
	/// <summary>
	/// フォントオブジェクト
	/// </summary>
	[SerializeField]
	private tk2dTextMesh text;

	/// <summary>
	/// チェック用ボタン
	/// </summary>
	[SerializeField]
	private tk2dButtonPhysics2D checkButton;

	/// <summary>
	/// チェック用スプライト
	/// </summary>
	[SerializeField]
	private MeshRenderer checkSprite;

	/// <summary>
	/// デフォルトで有効化しているかどうか
	/// </summary>
	[SerializeField]
	private bool defaultSelected;

	public delegate void UpdateSelectHandler( bool selected );
	public UpdateSelectHandler OnUpdateSelectedHandler;

	private bool selected = false;
	public bool Selected
	{
		get{ return this.selected; }
	}




	private void Awake()
	{
		// The value set in the inspector is applied here, and it goes through SetEnabled, so the
		// selection sound effect also plays once at startup.
		this.SetEnabled( this.defaultSelected );
	}


	private void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable keeps exactly one handler attached while
		// enabled, so a disable/enable cycle does not make one press toggle twice.
		this.checkButton.ButtonPressedEvent += this.OnPressedButton;
	}


	private void OnDisable()
	{
		this.checkButton.ButtonPressedEvent -= this.OnPressedButton;
	}


	/// <summary>
	/// Raises the pressed button event.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnPressedButton( tk2dButtonPhysics2D button )
	{
		this.SetEnabled( !this.selected );

		if (this.OnUpdateSelectedHandler != null) 
		{
			this.OnUpdateSelectedHandler (this.selected);
		}
	}


	public void SetEnabled( bool isSelect )
	{
		this.selected = isSelect;

		this.checkSprite.enabled = this.selected;

		// The sound plays on every call, whether from a press, Awake or an outside caller.
		AbstractManager<SoundManager>.GetInstance().PlaySE( SoundManager.eSETable.SE_PM_003);
	}
}
