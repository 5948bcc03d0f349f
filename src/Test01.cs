using UnityEngine;

public class Test01 : MonoBehaviour {

	AllSkillMasters skillMaster;

	// Use this for initialization
	void Start () {


		bool s = SerializeHelper.Load<AllSkillMasters>(out skillMaster,"sm.bin");

		Resources.UnloadUnusedAssets();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
