/*
 * Switches a set of objects on or off together. Awake applies defaultEnable, and On and Off can be
 * called from code or the context menu.
 */
using UnityEngine;

public class UIToggleObjectController : MonoBehaviour {

	[SerializeField] private GameObject[] toggleObjectLists;
	[SerializeField] private bool defaultEnable;

	// Use this for initialization
	void Awake () 
	{
		SetEnable( defaultEnable );
	}

	//--------------------------------
	// 有効化
	//--------------------------------
	[ContextMenu("ON")]
	public void On()
	{
		SetEnable( true );
	}

	//--------------------------------
	// 無効化
	//--------------------------------
	[ContextMenu("OFF")]
	public void Off()
	{
		SetEnable( false );
	}

	//--------------------------------
	// 有効無効指定
	//--------------------------------
	private void SetEnable( bool e )
	{
		// A null array is skipped, so nothing changes.
		if( toggleObjectLists == null ) { return; }

		foreach( GameObject go in toggleObjectLists )
		{
			// Each entry in the array is given the same active state.
			go.SetActive( e );
		}
    }

} // class UIToggleObjectController
