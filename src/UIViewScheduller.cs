/*
 * Shows a list of view controllers one after another, waiting a fixed time between them. Show
 * activates this object and starts a coroutine. scheduleTime is used either as the wait after each
 * view or split evenly across the list. isRunning stops a second run from starting until the
 * coroutine ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIViewScheduller : UIViewController {

	// エディタ編集可能なメンバ
	//----------------------------------
	[SerializeField] private List< UIViewController > viewControllers;	// ビューリスト
	private bool isRunning = false;										// 処理中か
	[SerializeField] private float scheduleTime = 0.5f;					// リスト実行時間
	[SerializeField] private bool asThePartialTime = true;				// scheduleTimeを各ビューの間隔として使うか(false=リスト数で分割)

	//----------------------------------
	// ビューの表示
	//----------------------------------
	public override void Show( FinishedShowDelegate finishedEvent, int hashTag = 0 )
	{
		// finishedEvent is not passed on.
		firstRequest = true;
		gameObject.SetActive( true );
		if( asThePartialTime == true )
		{ PlayAsThePartialTime(); }
		else
		{ PlayAsTheTotalTime(); }
    }

	//----------------------------------
	// ビューの分割表示
	//----------------------------------
	[ContextMenu("Play as the partial time")]
	public void PlayAsThePartialTime()
	{
		if( viewControllers == null ) { return; }
		// A call made while a run is in progress is ignored.
		if( isRunning == true ) { return; }
		isRunning = true;
		
		StartCoroutine( PlayTask( scheduleTime ) );
	}

	//----------------------------------
	// ビューの表示
	//----------------------------------
	[ContextMenu("Play as the total time")]
	public void PlayAsTheTotalTime()
	{
		if( viewControllers == null ) { return; }
		if( isRunning == true ) { return; }
		isRunning = true;

		int count = viewControllers.Count;

		// Example: 0.5 seconds with 5 views gives 0.1 seconds per view. An empty list makes this
		// infinite, but the loop then never runs.
		float tempoTime = scheduleTime / count;

		StartCoroutine( PlayTask( tempoTime ) );
	}

	//----------------------------------
	// ビューのスケジューラ
	//----------------------------------
	IEnumerator PlayTask( float partialTime )
	{
		int count = viewControllers.Count;
		// Waits one frame before the first view is shown.
		yield return 0;
		for( int i = 0; i < count; i++ )
		{
			viewControllers[ i ].Show( null, 0 );
			// The wait also follows the last view, so a run takes about count × partialTime.
			yield return new WaitForSeconds( partialTime );
		}

		yield return 0;
		// Cleared after one more frame, which allows the next Play call.
		isRunning = false;
    }

} // class UIViewScheduller
