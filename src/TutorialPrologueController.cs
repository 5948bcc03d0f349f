/*
 * Plays the prologue animation with its background music and a button that toggles playback speed;
 * ToGame passes control to the OnFinishedPrologue callback set by TutorialEventController.
 */
using UnityEngine;
public class TutorialPrologueController : MonoBehaviour
{
	[SerializeField] private tk2dButtonPhysics2D doubleSpeedButton;
	[SerializeField] private tk2dTextMesh doubleSpeedText;
	
	public System.Action OnFinishedPrologue;
	private Animator animator;
	private bool toggle = false;
	
	void Start () 
	{
		animator = gameObject.GetComponent<Animator>();
		AbstractManager<SoundManager>.GetInstance().PlayBGM(SoundManager.eBGMTable.BGM_PM_02);
		
		doubleSpeedButton.ButtonPressedEvent += DoubleSpeed;
	}

	private void DoubleSpeed(tk2dButtonPhysics2D button)
	{
		// The first press sets speed 3 and switches the label to the other mode, and the next
		// press restores speed 1.
		if(!toggle)
		{
			animator.speed = 3f;
			doubleSpeedText.text = "等速";
		}
		else
		{
			animator.speed = 1f;
			doubleSpeedText.text = "倍速";
		}
		
		toggle = !toggle;
	}
	
	public void ToGame()
	{
		OnFinishedPrologue();
	}

	public void SetText(int phaseId)
	{
	}
}
