/*
 * Base for views whose show and hide run as per-frame updates driven by flags. Show or Hide stores
 * a finish callback and sets a flag; Update then calls ShowUpdate or HideUpdate every frame until
 * a subclass calls ShowFinish or HideFinish, which clears the flag and invokes the callback once.
 * Start deactivates the object unless Show was already requested, and disabling the object clears
 * both flags without invoking any callback.
 */
using UnityEngine;

public abstract class UIViewController : MonoBehaviour
{
	public delegate void FinishedHideDelegate();
	public delegate void FinishedShowDelegate();

	/// <summary>
	/// 表示完了時
	/// </summary>
	protected FinishedShowDelegate finishedShowEvent;
	/// <summary>
	/// 非表示完了時
	/// </summary>
	protected FinishedHideDelegate finishedHideEvent;
	protected UINavigationController navigationController;

	#region Animation管理用
	protected bool isShowEvent = false;
	protected bool isHideEvent = false;
	protected float elapsedTime = 0.0f;
	protected bool IsAnimation
	{
		get
		{
			return isShowEvent || isHideEvent;
		}
	}
	#endregion

	#region networkTag
	protected int hashTag = 0;
	public int HashTag
	{
		get { return this.hashTag; }
	}
	#endregion

	protected virtual void Awake()
	{
		this.finishedShowEvent = null;
		this.finishedHideEvent = null;
		this.elapsedTime = 0;
	}

	protected bool firstRequest = false;
	protected virtual void Start()
	{
		if (!firstRequest) {
			// An object shown before its Start has firstRequest set to true and stays active.
			this.gameObject.SetActive(false);
		}
	}

	protected virtual void OnDisable()
	{
		this.isShowEvent = false;
		this.isHideEvent = false;
	}

	public virtual void SetNavigationController(UINavigationController navi)
	{
		this.navigationController = navi;
	}
	/// <summary>
	/// 表示基本処理
	/// </summary>
	/// <param name="finishedEvent"></param>
	public virtual void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		this.firstRequest = true;
		this.gameObject.SetActive(true);
		this.finishedShowEvent = finishedEvent;
		this.isShowEvent = true;
		this.hashTag = hashTag;
	}

	/// <summary>
	/// 非表示基本処理
	/// </summary>
	/// <param name="finishedEvent"></param>
	public virtual void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		// Hide cancels a show in progress, so ShowUpdate stops running and the show callback is
		// not called.
		this.isShowEvent = false;
		this.finishedHideEvent = finishedEvent;
		this.isHideEvent = true;
		this.hashTag = hashTag;
	}


	protected virtual void ShowUpdate(float deltaTime){}
	protected virtual void HideUpdate(float deltaTime){}

	protected void ShowFinish()
	{
		this.isShowEvent = false;
		if (this.finishedShowEvent != null)
		{
			this.finishedShowEvent();
		}
		this.finishedShowEvent = null;
	}

	/// <summary>
	/// 遷移終了
	/// ※Showメソッドと違い、元ページの終了時に呼ばれていない
	/// </summary>
	protected void HideFinish()
	{
		this.isHideEvent = false;
		// Deactivating here triggers OnDisable, which clears both flags before the hide callback
		// runs.
		this.gameObject.SetActive(false);
		if (this.finishedHideEvent != null)
		{
			this.finishedHideEvent(); // 元ページの処理
		}
		this.finishedHideEvent = null;
	}

	private void Update()
	{
		if(isShowEvent)
		{
			// Both flags are checked in the same frame, and each update receives Time.deltaTime.
			this.ShowUpdate(Time.deltaTime);
		}
		if(isHideEvent)
		{
			this.HideUpdate(Time.deltaTime);
		}
	}
}
