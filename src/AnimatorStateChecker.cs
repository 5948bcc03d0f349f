/*
 * Reports the end of an animation and marks inside it through callbacks, and hides its GameObject
 * when done. If IsUseDestroyTime is set, each enable starts a timer that raises OnFinishedEvent
 * and then deactivates the object. OnFinish and OnTrigger forward to the callbacks, and OnFinish
 * can also deactivate the object.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Animetor制御コントローラー
/// 各Stateにて設定。
/// </summary>
public class AnimatorStateChecker : MonoBehaviour
{
	public bool IsUseDestroyTime = false;
	public bool IsOnFinishAndDeactive = false;
	public float DestroyTimeFromSec = 0f;

	public System.Action OnFinishedEvent = null;
	public System.Action<string> OnTriggerEvent = null;

	private void OnEnable()
	{
		// Stops any timer or pending deactivation left from before, so each enable starts counting
		// from zero.
		this.StopAllCoroutines();
		// 破棄時間有り
		if (this.IsUseDestroyTime)
		{
			// 指定時間でGameObject消滅
			this.StartCoroutine( DestroyTimer() );
		}
	}

	//--------------------------------------------------------------------------
	// 強制破棄タイマー
	//--------------------------------------------------------------------------
	private IEnumerator DestroyTimer()
	{
		// Counts frame deltas. At 60 fps, a DestroyTimeFromSec of 0.5 takes about 30 frames. A
		// value of 0 or less skips the loop, so the callback fires on the first run.
		float time = 0f;
		while( time < this.DestroyTimeFromSec )
		{
			time += Time.deltaTime;
			yield return 0;
		}

		if (null != this.OnFinishedEvent)
			this.OnFinishedEvent();

		// The object is deactivated one frame after the callback, not destroyed.
		yield return 0;
		this.gameObject.SetActive( false );
	}

	//--------------------------------------------------------------------------
	// Animationによる破棄時間を指定している場合にOFFにする処理
	//--------------------------------------------------------------------------
	public void OnFinish()
	{
		if (null != this.OnFinishedEvent)
			this.OnFinishedEvent();

		if (this.IsOnFinishAndDeactive)
		{
			// OnFinishedEvent has already fired above whatever this flag is. Deactivation follows
			// one frame later.
			this.StartCoroutine( this.DeactiveTask() );
		}
	}
	
	//--------------------------------------------------------------------------
	// 無効化タスク
	//--------------------------------------------------------------------------
	private IEnumerator DeactiveTask()
	{
		yield return 0;
		this.gameObject.SetActive( false );
	}

	//--------------------------------------------------------------------------
	// Animationによるタグを識別したコールバック
	//--------------------------------------------------------------------------
	public void OnTrigger( string tag )
	{
		// The tag string is passed to the listener unchanged, and nothing happens if no listener
		// is set.
		if (null != this.OnTriggerEvent)
			this.OnTriggerEvent( tag );
	}
}
