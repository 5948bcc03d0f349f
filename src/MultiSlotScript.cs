/*
 * Shared state of one reel: the index it stopped on and whether it has stopped.
 */
using UnityEngine;

public class MultiSlotScript : MonoBehaviour {

	private int selectIndex;
	private bool isStop;

	public int SelectIndex{
		get{ return selectIndex; }
		set{ selectIndex = value; }
	}

	public bool IsStop{
		get{ return isStop; }
		set{ isStop = value; }
	}

}
