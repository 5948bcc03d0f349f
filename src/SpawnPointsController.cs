/*
 * Pools a stage's spawn points and hands them out at random without repeats.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SpawnPointsController {
	private List<SpawnPoint> pointList;
	private List<int> instanceIDs = new List<int>();

	public SpawnPointsController(SpawnPoint[] points) {
		pointList = new List<SpawnPoint>(points);
		foreach (SpawnPoint point in pointList) {
			// Count equals the current index before the Add, so points are named flag0, flag1 and
			// so on in array order.
			point.gameObject.name = "flag" + instanceIDs.Count;
      instanceIDs.Add(point.GetInstanceID());
    }
	}

	public List<SpawnPoint> PointLists {
		get{ return pointList; }
	}

	public void AddPoints(SpawnPoint point) {
		pointList.Add(point);
	}

	public SpawnPoint GetPoint() {
		if (pointList.Count > 0) {
			SpawnPoint point = pointList[UnityEngine.Random.Range(0, pointList.Count)];
			// The picked point leaves the pool and returns only through AddPoints; an empty pool
			// yields null.
			pointList.Remove(point);
			return point;
		}
		return null;
	}

	public int Counts {
		get {
			return pointList.Count;
		}
	}
}
