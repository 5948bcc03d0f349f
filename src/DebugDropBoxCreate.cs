/*
 * Debug helper that places a hidden copy of boxObject at each SpawnPoint under RootObject when the
 * scene starts, then shows all of those copies once the VisibleBox debug key reports down.
 */
using System.Collections.Generic;
using UnityEngine;

public class DebugDropBoxCreate : MonoBehaviour 
{
    public GameObject RootObject;
    public GameObject boxObject;

    private List<GameObject> boxObjects;
    private List<SpawnPoint> pointList;
    void Start()
    {
        boxObjects = new List<GameObject>();
        // With no root the box list stays empty, so Update has nothing to show.
        if(RootObject == null)
        {
            return;
        }

        SpawnPoint[] splist = RootObject.GetComponentsInChildren<SpawnPoint>();
        pointList = new List<SpawnPoint>(splist);

        foreach(var v in pointList)
        {
            var box = Instantiate(boxObject) as GameObject;
            box.SetActive(false);
            // Positions are copied once. The boxes are not parented to the spawn points, so they
            // do not follow later moves.
            box.transform.position = v.transform.position;
            boxObjects.Add(box);
        }
    }

    // Update is called once per frame
    void Update() 
    {
        //---------------------------
        // ギミックの可視化
        //---------------------------
        if (DebugKeyMapper.IsDown(DebugKeyMapper.eDebugKeyType.VisibleBox))
        {
            foreach(var box in boxObjects)
            {
                box.SetActive(true);
            }
        }
    }
}
