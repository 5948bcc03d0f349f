/*
 * Drives an Animator. TagNames are turned into full-path state hashes under "Base Layer.", so
 * Play(index) can jump straight to a state. Play() restarts the current state from time zero. Stop
 * disables the Animator, which freezes it, and then raises OnStopEvent, while Restart re-enables
 * it without rewinding.
 */
using UnityEngine;

/// <summary>
/// Animetor制御コントローラー
/// </summary>
[RequireComponent(typeof(Animator))]
public class AnimatorPlayer : MonoBehaviour
{
	/// <summary>
	/// Whatever is assigned in the Inspector is replaced in Awake by the component found on the
	/// same object.
	/// </summary>
	[SerializeField]
	private Animator animator;

	public string[] TagNames;
	/// <summary>
	/// Parallel to TagNames: entry k is the hash of "Base Layer." plus TagNames[k].
	/// </summary>
	private int[] tagHashes;
	
	/// <summary>
	/// アニメーティング用アニメータ取得
	/// </summary>
	public Animator ActiveAnimator
	{
		get { return this.animator; }
	}
	
	public System.Action OnStopEvent = null;

	/// <summary>
	/// Used only by Play() to read the current state's hash.
	/// </summary>
	private AnimatorStateInfo state;

	private void Awake()
	{
		this.SetHashes( this.TagNames );
		this.SetAnimator();
	}

	/// <summary>
	/// A null array leaves the old hashes as they were. For example, "Idle" hashes "Base
	/// Layer.Idle", which matches only a state named Idle in the base layer.
	/// </summary>
	public void SetHashes( string[] names )
	{
		if (null != names)
		{
			this.tagHashes = new int[ names.Length ];
			for( int k1=0; k1<this.tagHashes.Length; k1++ )
			{
				this.tagHashes[ k1 ] = Animator.StringToHash ("Base Layer." + names[k1]);
			}
		}
	}

	//--------------------------------------------------------------------------
	// 再生
	//--------------------------------------------------------------------------
	public void Play()
	{
		// Animation有効
		this.animator.enabled = true;

		// 再生処理
		this.state = this.animator.GetCurrentAnimatorStateInfo( 0 );
		// Layer 0 at normalized time 0 restarts whichever state is playing now.
		this.animator.Play( state.nameHash, 0, 0f );
	}
	/// <summary>
	/// The index counts into TagNames. The hashes are built here if this is called before Awake has
	/// run.
	/// </summary>
	public void Play( int index )
	{
		if (null == this.tagHashes)
			this.SetHashes( this.TagNames );

		// Animation有効
		this.animator.enabled = true;

		// 再生処理
		this.animator.Play( this.tagHashes[ index ] );
	}

	//--------------------------------------------------------------------------
	// 再生有効化
	//--------------------------------------------------------------------------
	public void Restart()
	{
		// Resumes from where Stop froze the Animator, without rewinding.
		this.animator.enabled = true;
	}

	//--------------------------------------------------------------------------
	// 再生停止
	//--------------------------------------------------------------------------
	public void Stop()
	{
		// The listener runs after the Animator is already disabled.
		this.animator.enabled = false;

		if (null != this.OnStopEvent)
			this.OnStopEvent();
	}

	//--------------------------------------------------------------------------
	// アニメータ設定
	//--------------------------------------------------------------------------
	private void SetAnimator()
	{
		// アニメータ取得
		this.animator = gameObject.GetComponent<Animator>();
		if (this.animator == null)
		{
			this.animator = gameObject.GetComponent<Animator>();
		}
	}
}
