/*
 * Downloads a monster asset list, instantiates monster assets from it and places them along the x
 * axis. LoadList posts the request and, on success, stores the received list and loads entry 0.
 * Load clears the cache, then fetches the list if none is held, or else loads the remaining
 * entries one after another. OnGUI offers Clear, Load and one button per asset id. The A key loads
 * every asset by URL and records failed ids, which the B key writes to a text file. Spawned
 * objects go into objList so that Clear can destroy them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Linq;

public class MonsterAssetDownloadTest : MonoBehaviour {

	int[] ids = new int[] { 100001, 100002 };

	MonsterAssetDownloadReceived received;

	string list = string.Empty;

	List<GameObject> objList = new List<GameObject>();
	
	public int ID;

	public GUISkin skin;

	List<int> failedList = new List<int>();

	int count;
	[ContextMenu("Load")]
	public void Load() {
		// CleanCache empties Unity's asset bundle cache, so each Load downloads its assets again.
		Caching.CleanCache();

		if (received == null) {
			LoadList();
		} else {
			StartCoroutine(AllLoadTask());
		}

	}

	private void LoadList() {
		MonsterAssetDownloadPost post = new MonsterAssetDownloadPost();
		ConnectionClient c = new ConnectionClient();
		post.OnReceivedResponseEvent = c.OnReceivedPostResult;

		c.OnSuccessEvent = (r) => {
			received= r as MonsterAssetDownloadReceived;

			// Entry 0 is loaded here, and AllLoadTask starts at index 1, so a second Load covers
			// the rest of the list.
			StartCoroutine(LoadAsset(received.AssetList[0].ID, received.AssetList[0].Version, 0));
		};

		c.WWWPost(post, post, true, 1);
	}


	IEnumerator AllLoadTask() {
		
		for(int i=1;i<received.AssetList.Count;i++){
			// Waiting on each nested coroutine makes the loads run one at a time, and the index i
			// becomes the object's x position.
			yield return StartCoroutine(LoadAsset(received.AssetList[i].ID, received.AssetList[i].Version, i));
		}

	}

	private void OnGUI() {
		GUI.skin = skin;

		
		GUILayout.BeginVertical();
		if (GUILayout.Button("Clear")) {
			Caching.CleanCache();
			foreach (GameObject o in objList) {
				Destroy(o);
			}
			objList.Clear();
		}

		if (GUILayout.Button("Load")) {
			LoadList();
		}

		GUILayout.EndVertical();

		GUILayout.BeginVertical();
		if (received != null) {
			// The scroll position is stored in a field so it carries over between OnGUI calls.
			position = GUILayout.BeginScrollView(position, GUIStyle.none);
			foreach (var m in received.AssetList.OrderBy(a => a.ID)) {
				if (GUILayout.Button(m.ID.ToString())) {
					StartCoroutine(MonsterAssetFactory.LoadMonsterAssetTask(m.ID, (o) => {
						o.SetActive(true);
						objList.Add(o);
					}));
				}				

			}
			
			GUILayout.EndScrollView();
		}


		GUILayout.EndVertical();

	}

	private Vector2 position;

	// Update is called once per frame
	void Update() {
		
		if (Input.GetKeyDown(KeyCode.A)) {
			StartCoroutine(LoadTask());

			
		}
		if(Input.GetKeyDown(KeyCode.B)){

			// Overwrites the file with one failed asset id per line.
			using (StreamWriter sw = new StreamWriter(@"c:\work\failed.txt")) {
				foreach (int id in failedList) {
					sw.WriteLine(id.ToString());
				}
			}
		}
	}
	

	private IEnumerator LoadTask() {
		if (received != null) {
			// Loads in id order; count is incremented before each SetX, so the first success sits
			// at x 1 and failures take no slot.
			var list = received.AssetList.OrderBy(a => a.ID);
			foreach (var obj in list) {
				
				AssetListModel m = RequestURLTable.GetMonsterAssetURL(obj.ID);

				WWW www = WWW.LoadFromCacheOrDownload(m.Url, m.Version);
				yield return www;

				if (string.IsNullOrEmpty(www.error)) {
					GameObject o = Instantiate(www.assetBundle.mainAsset) as GameObject;

					objList.Add(o);
					o.SetActive(true);
					o.transform.Reset();
					o.transform.SetX(++count);
					
				} else {
					failedList.Add(obj.ID);
				}
			}
		}
	}

	private IEnumerator LoadAsset(int id, int version,int count) {
		// Waits frame by frame until Unity's cache is ready before loading.
		while (!Caching.ready) {
			yield return 0;
		}

		yield return StartCoroutine(MonsterAssetFactory.LoadMonsterAssetTask(id, (o) => {
			o.SetActive(true);
			objList.Add(o);
			o.transform.Reset();
			o.transform.SetX(count);
		}));

	}
}
