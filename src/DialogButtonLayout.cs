/*
 * Holds a dialog's up to three buttons and wires them in one call each: SetEvents subscribes the
 * press handlers and SetCamera sets the camera each button uses. A button left unassigned in the
 * inspector is skipped.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DialogButtonLayout : MonoBehaviour
{
	[SerializeField] tk2dButtonPhysics2D			positiveButton;
	[SerializeField] tk2dButtonPhysics2D			negativeButton;
	[SerializeField] tk2dButtonPhysics2D			neutralButton;

	public void SetEvents(tk2dButtonPhysics2D.ButtonHandlerDelegate onPositive,
	                      tk2dButtonPhysics2D.ButtonHandlerDelegate onNegative,
	                      tk2dButtonPhysics2D.ButtonHandlerDelegate onNeutral)
	{
		if(positiveButton != null)
		{
			// Handlers are added with +=, so calling SetEvents twice subscribes them twice and one
			// press then runs each handler twice.
			positiveButton.ButtonPressedEvent += onPositive;	
		}
		
		if(negativeButton != null)
		{
			negativeButton.ButtonPressedEvent += onNegative;	
		}
		
		if(neutralButton != null)
		{
			neutralButton.ButtonPressedEvent += onNeutral;
		}
	}
	
	public void SetCamera(Camera viewCamera)
	{
		if(positiveButton != null)
		{
			positiveButton.viewCamera = viewCamera;	
		}
		
		if(negativeButton != null)
		{
			negativeButton.viewCamera = viewCamera;	
		}
		
		if(neutralButton != null)
		{
			neutralButton.viewCamera = viewCamera;	
		}
	}
}
