/*
 * A position for the up-down switch, flagged by the switch on its start point.
 */
using UnityEngine;

public class UpDownPoint : MonoBehaviour 
{
	private bool isEnable;
	public bool IsEnable {
		get{ return isEnable;}
		set{ isEnable = value;}
	}
}
