/*
 * Abstract base for views that talk to the server. Awake creates a ConnectionClient and routes its
 * success, retry and cancel callbacks to abstract methods that each subclass implements. WWWPost
 * copies this view's flags onto the client before every request.
 */
using UnityEngine;


/// <summary>
/// UI connection view controller.
/// </summary>
public abstract class UIConnectionViewController : UIViewController
{
	/// <summary>
	/// キャンセル不可
	/// </summary>
	protected bool isDontCancel = false;
	
	/// <summary>
	/// コネクション失敗時に呼び出し元で独自の処理を追加したい場合にfalseから変更する
	/// </summary>
	protected bool allowFailure = false;

	protected bool dontCheckMasterVersion = false;

	/// <summary>
	/// コネクションクライアント
	/// </summary>
	protected ConnectionClient connectionClient;


	protected override void Awake()
	{
		// The client must exist before base.Awake runs, so anything base.Awake triggers can
		// already use it.
		this.connectionClient = new ConnectionClient();
		this.connectionClient.OnSuccessEvent = this.Success;
		this.connectionClient.OnRetryEvent = this.Retry;
		this.connectionClient.OnCancelEvent = this.Cancel;

		base.Awake();
	}
	
	
	protected abstract void Success( WWWReceivedBaseModel received );
	protected abstract void Retry();
	protected abstract void Cancel();

	
	public void WWWPost( IWWWOperator operation, WWWPostBaseModel post )
	{
		// The flags are copied on each call rather than once in Awake, so a subclass can change
		// them between posts.
		this.connectionClient.IsDontCancel = this.isDontCancel;
		this.connectionClient.AllowFailure = this.allowFailure;
		this.connectionClient.DontCheckMasterVersion = this.dontCheckMasterVersion;
		this.connectionClient.WWWPost ( operation, post );
	}


	public WWWPostBaseModel.ResponseHandler OnReceivedPostResult
	{
		// Reads the client's handler, so it is only valid after Awake has created the client.
		get{ return this.connectionClient.OnReceivedPostResult; }
	}
}
