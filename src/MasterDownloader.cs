/*
 * Runs the startup data sync as a chain of server requests: each *Retry method sends one request,
 * and the matching *Success callback starts the next step. The database info response comes first
 * and is kept in receivedDataBase, which later steps read for the master URL, versions and header.
 * Monster asset versions are then fetched and saved, and monster icons are refreshed. Master data
 * is downloaded only when it is missing locally or older than the server's, and then Finish
 * reports to the callback given to DownloadMasters.
 */
using UnityEngine;
using System.Collections;

public class MasterDownloader : MonoBehaviour
{
	/// <summary>
	/// Set by the first response. MasterDownloadRetry and Finish both dereference it, so they must
	/// run only after GetDataBaseSuccess.
	/// </summary>
	private GetDataBaseReceived receivedDataBase;
	private System.Action<bool> onFinishedEvent;
	/// <summary>
	/// Captured before any request is sent, so the later version check still forces a master
	/// download when local masters were absent at the start.
	/// </summary>
	private bool isMasterExists;

	/// <summary>
	/// Creates a host GameObject because the icon step runs as a coroutine, and a coroutine needs a
	/// live MonoBehaviour.
	/// </summary>
	public static MasterDownloader Factory()
	{
		GameObject obj = new GameObject("Downloader");
		MasterDownloader downloader = obj.AddComponent<MasterDownloader>();
		return downloader;
	}

	public void DownloadMasters(System.Action<bool> onFinished)
	{
		this.isMasterExists = AbstractManager<PlayerManager>.GetInstance().ExistsAllMasters();
		this.onFinishedEvent = onFinished;
		this.GetDataBaseRetry ();
	}

	void Finish(bool result)
	{
		AbstractManager<PlayerManager>.GetInstance ().PlayerModel.MasterUpdateVersion = this.receivedDataBase.Header.data_update;
		AbstractManager<PlayerManager>.GetInstance ().PlayerModel.Rebuild ();

		this.onFinishedEvent(result);
	}

	#region APIリクエストの種類。
	void GetDataBaseSuccess(WWWReceivedBaseModel received)
	{
        receivedDataBase = received as GetDataBaseReceived;
        GetMonsterAssetRetry();
	}
	/// <summary>
	/// Each attempt builds a fresh client and post. The client calls this method again through
	/// OnRetryEvent, so a retry repeats the whole request rather than reusing the old objects.
	/// </summary>
	void GetDataBaseRetry()
	{
		ConnectionClient client = new ConnectionClient ();
		client.OnSuccessEvent = GetDataBaseSuccess;
		client.OnRetryEvent = GetDataBaseRetry;
		client.DontCheckMasterVersion = true;
        client.IsDontCancel = true;

		// 通信クラスの作成
		GetDataBasePost post = new GetDataBasePost();
		post.OnReceivedResponseEvent = client.OnReceivedPostResult;
		client.WWWPost(post, post, true, 1);
	}
    void GetMonsterAssetSuccess(WWWReceivedBaseModel received)
    {
        MonsterAssetDownloadReceived requested = received as MonsterAssetDownloadReceived;

        AbstractManager<PlayerManager>.GetInstance().AssetVersion.SetMonsterAsset(requested);
        AbstractManager<PlayerManager>.GetInstance().SaveAssetVersion();

        StartCoroutine(LoadMonsterIcon());
    }

    IEnumerator LoadMonsterIcon()
    {
        yield return StartCoroutine(AbstractFactory<MonsterIconFactory>.GetInstance().UpdateMonsterIcon());

        // Example: a local master version of 3 and a server version of 5 gives a download. Equal
        // versions skip straight to finishing, unless masters were missing at the start.
        if(isMasterExists == false || AbstractManager<PlayerManager>.GetInstance().PlayerModel.MasterVesion < receivedDataBase.MasterVersion)
        {
            MasterDownloadRetry();
        }
        else
        {
            CheckDailyMaster();
        }
    }

    void GetMonsterAssetRetry()
    {
        MonsterAssetDownloadPost post = new MonsterAssetDownloadPost();
        ConnectionClient client = new ConnectionClient();
        client.DontCheckMasterVersion = true;
        client.IsDontCancel = true;
        post.OnReceivedResponseEvent = client.OnReceivedPostResult;
        client.OnSuccessEvent = GetMonsterAssetSuccess;
        client.OnRetryEvent = GetMonsterAssetRetry;
        client.WWWPost(post, post, true);
    }

    /// <summary>
    /// The server's master version is stored only after the download succeeds, so a failed or
    /// retried download leaves the local version unchanged.
    /// </summary>
    void MasterDownloadSuccess(WWWReceivedBaseModel receive)
    {
        AbstractManager<PlayerManager>.GetInstance().PlayerModel.MasterVesion = this.receivedDataBase.MasterVersion;
		AbstractManager<PlayerManager>.GetInstance ().Save ();

		this.CheckDailyMaster ();
	}
	void MasterDownloadRetry()
	{
        MasterDownloadPost post = new MasterDownloadPost();
        post.SetApiName = receivedDataBase.MasterUrl;
		ConnectionClient client = new ConnectionClient ();
        client.IsDontCancel = true;
		client.OnSuccessEvent = MasterDownloadSuccess;
		client.OnRetryEvent = MasterDownloadRetry;
		client.DontCheckMasterVersion = true;
		// 通信クラスの作成
		post.OnReceivedResponseEvent = client.OnReceivedPostResult;
		client.WWWPost(post, post, true);
	}

	/// <summary>
	/// Completes the chain directly with a successful result.
	/// </summary>
	void CheckDailyMaster(){
		this.Finish (true);
	}
	
	void DailyDownloadSuccess (WWWReceivedBaseModel receive)
	{
		AbstractManager<PlayerManager>.GetInstance().PlayerModel.DailyVersion = this.receivedDataBase.DailyVersion;
		AbstractManager<PlayerManager>.GetInstance ().Save ();

		this.Finish (true);
	}
	void DailyDownloadRetry ()
	{
		DailyDownloadPost post = new DailyDownloadPost ();
		post.SetApiName = receivedDataBase.DailyUrl;
		ConnectionClient client = new ConnectionClient ();
        client.IsDontCancel = true;
		client.OnSuccessEvent = DailyDownloadSuccess;
		client.OnRetryEvent = DailyDownloadRetry;
		client.DontCheckMasterVersion = true;
		// 通信クラスの作成
		post.OnReceivedResponseEvent = client.OnReceivedPostResult;
		client.WWWPost (post, post, true, 1);
	}
	#endregion

}
