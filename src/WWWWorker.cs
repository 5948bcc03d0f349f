/*
 * Runs one HTTP request per GameObject as coroutines. Each entry point waits for the cache system,
 * creates the WWW and hands off to UpdateWWW. UpdateWWW polls progress until the request completes
 * or times out, builds an HttpTransaction, reports it to the operator and destroys the GameObject.
 * Cancel ends the request early with a Cancel state.
 */
using UnityEngine;
using System.Collections;
using Eclair;

public class WWWWorker : MonoBehaviour
{
	private WWW mWWW = null;
	private IWWWOperator operation;

	public IEnumerator Run(IWWWOperator wwwOperator, Optional<float> timeOut)
	{
		while(Caching.ready == false)
		{
			yield return 0;
		}
		// Stored for Cancel, which dereferences it, so Cancel only works once this line has run.
		operation = wwwOperator;
        mWWW = new WWW(AbstractManager<WWWManager>.GetInstance().GetHostURL() + wwwOperator.RequestURL);
		StartCoroutine (UpdateWWW (wwwOperator, timeOut));
	}

	public IEnumerator RunDownloadOrCache(IWWWOperator wwwOperator, int version, Optional<float> timeOut)
	{
		while(Caching.ready == false)
		{
			yield return 0;
		}
		operation = wwwOperator;

		string url = string.Empty;

        url = wwwOperator.RequestURL;		

		// The version number selects the cached copy: a matching version loads from the cache, and
		// a different one downloads again.
		mWWW = WWW.LoadFromCacheOrDownload (url, version);
		StartCoroutine (UpdateWWW (wwwOperator, timeOut));
	}

	public IEnumerator Post(IWWWOperator wwwOperator,WWWForm form, Optional<float> timeOut)
	{
		while(Caching.ready == false)
		{
			yield return 0;
		}
		operation = wwwOperator;

		string url = string.Empty;
		// A RequestURL containing "http" is used as a full URL. Anything else is treated as a path
		// and appended to the API host.
		if (wwwOperator.RequestURL.Contains ("http")) {
			url = wwwOperator.RequestURL;
		}else {
			url = AbstractManager<WWWManager>.GetInstance ().APIHostURL () + wwwOperator.RequestURL;
		}
		mWWW = new WWW (url, form);
		StartCoroutine (UpdateWWW (wwwOperator, timeOut));
	}

	private IEnumerator UpdateWWW(IWWWOperator wwwOperator, Optional<float> timeOut)
	{
		yield return StartCoroutine (CheckWWWState (wwwOperator, timeOut));
		wwwOperator.Progress(mWWW.progress);
		StopCoroutine ("CheckProgress");

		HttpTransaction tr = new HttpTransaction();
		if (mWWW.isDone == false)
		{
			//OnFileDownloadError
			tr.State = eHttpState.TimeOut;
			tr.RetCode = "TimeOut";
			tr.Reason = "TimeOut";
			// On timeout the WWW is disposed and nulled, so the operator's Response receives null.
			AbstractManager<WWWManager>.GetInstance().SafeDispose(mWWW);
			mWWW = null;
		}
		else
		{
			if (mWWW.error == null)
			{
				tr.State = eHttpState.Success;
			}
			else
			{
				tr.State = eHttpState.Failed;
				tr.Reason = mWWW.error;
				tr.RetCode = string.Empty;
				
				if(string.IsNullOrEmpty (tr.Reason) == false)
				{
					// The first space-separated token of the error becomes RetCode: "404 Not
					// Found" gives "404".
					string[] split = tr.Reason.Split (' ');
					tr.RetCode = split[0];
				}
			}
		}
		//これが表示されないとプログレスバーが表示仕切らないので入れておく
		yield return 0;
		
		wwwOperator.Progress(1.0f);
		yield return 0;
		
		// Stopping all coroutines before Response keeps the polling loop from reporting progress
		// after the result is delivered.
		StopAllCoroutines ();
		wwwOperator.Response (tr, mWWW);

		Kill ();
	}

	private IEnumerator CheckWWWState(IWWWOperator wwwOperator, Optional<float> timeOut)
	{
		float elapsedTime = 0.0f;
		
		while (mWWW.isDone == false)
		{
			wwwOperator.Progress(mWWW.progress);
			
			// Elapsed time uses scaled frame time: with a timeOut of 10, the loop stops once the
			// frame times add up to 10 seconds.
			elapsedTime += Time.deltaTime;
			if (timeOut.IsValid == true)
			{
				if (timeOut.Value <= elapsedTime)
				{
					break;	//途中でタイムアウトしたら終了。
				}
			}
			
			yield return 0;
			
		}//wwwが完了まで回る

	}

	private void Kill()
	{	
		mWWW = null;

		Destroy(this.gameObject);
	}

	public void Cancel()
	{
		StopAllCoroutines ();

		HttpTransaction tr = new HttpTransaction ();
		tr.State = eHttpState.Cancel;
		operation.Response (tr, mWWW);
		Kill ();
	}

	void OnDestroy()
	{
		mWWW = null;
		operation = null;
	}
}
