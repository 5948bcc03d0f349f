/*
 * Keeps a toggle in step with GameSettings.IsWaitMode. Awake loads the setting, and each button
 * release flips the toggle, plays the decide or cancel sound, and stores the new value.
 */
using UnityEngine;

public class WaitButtonController : MonoBehaviour
{
	[SerializeField]
	private tk2dToggleButton toggleButton;

	/// <summary>
	/// ウェイトするか.
	/// </summary>
	public bool Enable{ get { return toggleButton.Enable; } }

	private void Awake()
	{
		toggleButton.Enable = GameSettings.Instance.IsWaitMode;
	}

	private void OnEnable()
	{
		// Subscribed only while enabled, so a disabled button ignores releases and re-enabling
		// does not double the handler.
		toggleButton.Button.ButtonUpEvent += OnButtonPressed; 
	}

	private void OnDisable()
	{
		toggleButton.Button.ButtonUpEvent -= OnButtonPressed; 
	}

	private void OnButtonPressed( tk2dButtonPhysics2D button )
	{
		toggleButton.Enable = !toggleButton.Enable;
		
		if( toggleButton.Enable ) {  AbstractManager<SoundManager>.GetInstance().PlayDecide(); }
		else{ AbstractManager<SoundManager>.GetInstance().PlayCancel(); }

		GameSettings.Instance.IsWaitMode = toggleButton.Enable;
	}
}
