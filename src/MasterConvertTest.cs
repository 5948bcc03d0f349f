/*
 * Sends a master data download post through ConnectionClient at startup, and dumps TimeRuler
 * timings on each left mouse click.
 */
using UnityEngine;

public class MasterConvertTest : MonoBehaviour {
	void Start() {
		TextAsset t = Resources.Load("master") as TextAsset;
		MasterDownloadPost post = new MasterDownloadPost();
		post.SetApiName = "http://dev.download.example/downloads/master/2014111705.bin";
		
		ConnectionClient c = new ConnectionClient();

		c.WWWPost(post, post,true,1);

		// Routes the post's response into the client, whose success callback here does nothing.
		post.OnReceivedResponseEvent = c.OnReceivedPostResult;
		c.OnSuccessEvent = (m)=>{
			return;
		};
	}

	void Update () {
		if (Input.GetMouseButtonDown(0)) {
			TimeRuler.Dump();
		}
	}
}
