using UnityEngine;
using System.Collections;

/// <summary>
/// WWWマネージャー
/// </summary>
public class WWWManager : AbstractManager<WWWManager>
{
	/// <summary>
	/// ホストの種類
	/// </summary>
	public enum eHost {
		Bisync, // bisync
		Staging, // staging
		Staging2, // staging2
		Staging3, // staging3
		Develop, // develop
		Product // 本番
	};
    /// <summary>
    /// Selects which server APIHostURL and SerialAPIHostURL return; defaults to Develop when
    /// nothing is set in the inspector.
    /// </summary>
    public eHost Host = eHost.Develop;
	public const float DefaultTimeOut = 15.0f;

	// LocalのホストURL
	private const string LocalHostURL = "http://192.168.0.100/~user/Staging454/";
	// グローバルサーバーのURL
	private const string GlobalHostURL = "http://aaa/bbb/";
	// Stagingサーバーのホスト
	private const string StagingHostURL = "http://stg.sample-game.example/";
	// Staging2サーバーのホスト
	private const string Staging2HostURL = "http://stg2.sample-game.example/";
	// Staging3サーバーのホスト
	private const string Staging3HostURL = "http://stg3.sample-game.example/";
	// Developサーバーのホスト
	private const string DevelopURL = "http://dev.public.sample-game.example/";
	// Bisyncサーバーのホスト
	private const string BisyncURL = "http://bisyncdev.public.sample-game.example/";
	// 製品サーバーのホスト
	private const string ProductURL = "https://rich.sample-game.example/";

	/// <summary>
	/// The setting GAME_SERVER_URL (an environment variable), read on each request: when it is set,
	/// it is the host of both the API and the serial requests, in place of the fixed hosts.
	/// </summary>
	private static string SettingHostURL { get { return System.Environment.GetEnvironmentVariable("GAME_SERVER_URL"); } }

	// シリアルのproduct
	private const string ProductSerialURL = "http://dev.serial.sample-game.example/";
	// シリアルのDevelopURL
	private const string DevelopSerialURL = "http://dev.serial.sample-game.example/";
	// Serialのstaging
	private const string StagingSerialURL = "http://dev.serial.sample-game.example/";

    /// <summary>
    /// Recreated in Awake, so any inspector value is replaced by DefaultTimeOut at startup.
    /// </summary>
    [SerializeField]
	private Optional<float> timeOut;
	
	// ワーカーの親オブジェクト
	private GameObject workerParent;
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
    {
		// タイムアウト設定を作る
		timeOut = new Optional<float>();
		// デフォルトのタイムアウト時間をセット
		this.EnableTimeOut(DefaultTimeOut);
		// ワーカー用の親オブジェクトを作る
		this.CreateParent();
	}
	
	/// <summary>
	/// タイムアウトを無効に設定
	/// </summary>
	public void DisableTimeOut()
	{
		timeOut.Invalide();
	}
	/// <summary>
	/// タイムアウトを有効に設定
	/// </summary>
	public void EnableTimeOut(float time = DefaultTimeOut)
	{
		// セットしてから有効にする
		timeOut.Value = time;
		// Value is set before Valid so a worker never sees an enabled timeout with a stale
		// duration.
		timeOut.Valid();
	}
	
	/// <summary>
	/// Hostの種別に応じてURLを返す
	/// </summary>
	/// <returns>
	/// The host URL.
	/// </returns>
	public string GetHostURL()
	{
		// Every host value, including Product, resolves to the same local address; only APIHostURL
		// and SerialAPIHostURL vary by host.
		switch(Host)
		{
			default:
				return LocalHostURL;
		}
	}
    /// <summary>
    /// APIサーバーのURLを取得
    /// </summary>
    /// <returns>The API host URL.</returns>
    public string APIHostURL()
    {
        if (!string.IsNullOrEmpty(SettingHostURL)) return SettingHostURL;
        switch (this.Host)
        {
            case eHost.Staging:
                return StagingHostURL;
            case eHost.Develop:
                return DevelopURL;
			case eHost.Bisync:
				return BisyncURL;
            case eHost.Product:
                return ProductURL;
			case eHost.Staging2:
				return Staging2HostURL;
			case eHost.Staging3:
				return Staging3HostURL;
            // Any host without its own case falls back to the Develop API server.
            default:
                return DevelopURL;
        }
    }

    /// <summary>
    /// シリアルサーバーのURLを返します
    /// </summary>
    /// <returns>The serial api host.</returns>
    public string SerialAPIHostURL()
    {
        if (!string.IsNullOrEmpty(SettingHostURL)) return SettingHostURL;
        switch (this.Host)
        {
            case eHost.Staging:
                return StagingSerialURL;
            case eHost.Develop:
                return DevelopSerialURL;
            case eHost.Product:
                return ProductSerialURL;
            // Bisync, Staging2 and Staging3 have no serial case and use the Develop serial server.
            default:
                return DevelopSerialURL;
        }
    }
	
	//*********************************************
	// Public
	//*********************************************
	
	/// <summary>
	/// GETリクエストを発行
	/// </summary>
	/// <param name='wwwOperator'>
	/// リクエストの操作オブジェクト
	/// </param>
    public int RequestGet(IWWWOperator wwwOperator)
    {
		// リクエストオブジェクト
		GameObject obj = new GameObject("WWWWorker");
		obj.transform.parent = this.gameObject.transform;
		
		// Workerコンポーネントを取得、コルーチンを開始
		WWWWorker rw = obj.AddComponent<WWWWorker>();
		// The coroutine runs on this manager, not on the worker, so it keeps running even after
		// the worker object is reparented.
		StartCoroutine(rw.Run(wwwOperator, timeOut));
		
		// 作ったオブジェクトをペアレントへ突っ込む
		obj.AdoptedChild(workerParent);
		
		// The returned id identifies the worker GameObject, not the request or the coroutine.
		return obj.GetInstanceID();
    }
    public int RequestDownloadOrCache(IWWWOperator wwwOperator, int version)
    {
        // リクエストオブジェクト
        GameObject obj = new GameObject("WWWWorker");
        obj.transform.parent = this.gameObject.transform;

        // Workerコンポーネントを取得、コルーチンを開始
        WWWWorker rw = obj.AddComponent<WWWWorker>();
        // The version is passed through so the worker can decide between a cached copy and a fresh
        // download.
        StartCoroutine(rw.RunDownloadOrCache(wwwOperator, version, timeOut));

        // 作ったオブジェクトをペアレントへ突っ込む
        obj.AdoptedChild(workerParent);

        return obj.GetInstanceID();
    }

    /// <summary>
    /// POSTリクエストを行います
    /// </summary>
    /// <param name="wwwOperator">Www operator.</param>
    /// <param name="postData">Post data.</param>
    public int RequestPost(IWWWOperator wwwOperator, WWWPostBaseModel postData)
    {
        // ペイロード用のデータを取得
        WWWForm form = new WWWForm();
        string postLog = string.Empty;
        foreach (var param in postData.PostData)
        {
            // Null values are skipped entirely, so the server receives no key for them rather than
            // an empty field.
            if (param.Value == null)
            {
                continue;
            }

            form.AddField(param.Key, param.Value);

            // postLog is only built up here and is never passed anywhere.
            postLog += string.Format("{0}:{1}\n", param.Key, param.Value);
        }

        // リクエストオブジェクト
        GameObject obj = new GameObject("WWWPostWorker");
        obj.transform.parent = this.gameObject.transform;

        // ワーカーを取得して実行
        WWWWorker rw = obj.AddComponent<WWWWorker>();
        // Post workers are never moved under workerParent, so Cancel does not reach them.
        StartCoroutine(rw.Post(wwwOperator, form, timeOut));

        return obj.GetInstanceID();
    }

    /// <summary>
    /// エラーを発生させないために、完了を待ってから解放する
    /// </summary>
    /// <param name="runningWWW"></param>
	public void SafeDispose(WWW runningWWW)
    {
        StartCoroutine(SafeDisposeTask(runningWWW));
	}
    private IEnumerator SafeDisposeTask(WWW runningWWW)
    {
        // Waiting for completion first means Dispose never runs on a request still in flight.
        yield return runningWWW;
        runningWWW.Dispose();
    }

    /// <summary>
    /// Cancel this instance.
    /// </summary>
    public void Cancel()
    {
        // Only workers adopted under workerParent are found here; post workers stay outside it.
        WWWWorker[] workers = workerParent.GetComponentsInChildren<WWWWorker>();
        foreach (WWWWorker worker in workers)
        {
            worker.Cancel();
        }

        // CreateParent only builds a new parent when the current one is null, so the old parent
        // stays in place after cancelling.
        this.CreateParent();
    }

    /// <summary>
    /// 親オブジェクトを子に持つ
    /// </summary>
    void CreateParent()
    {
        // Guarded so repeated calls from Awake and Cancel reuse one parent.
        if ( workerParent == null ) {
			workerParent = new GameObject("WorkerParent");
			workerParent.AdoptedChild(this.gameObject);
		}
    }
	
}
