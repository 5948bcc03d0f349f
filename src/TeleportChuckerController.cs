/*
 * Moves a chucker's teleport object to a randomly chosen child TeleportPoint, once at Start and
 * again after every TeleportCnt ball hits. Each hit is also forwarded to the ChuckerController.
 * pointList holds the unoccupied points: GetPoint removes the chosen one and Teleport returns the
 * previous one. As a result, the object does not land on the point it already occupies.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeleportChuckerController : GimmickBaseController
{
    List<TeleportPoint> pointList;
    TeleportChuckerModel teleportChucker;
    ChuckerController chuckerController;

    TeleportPoint point;

    int HitBallCount;

    List<int> instanceIDs = new List<int>();

    protected void Awake()
    {
        base.Awake();
	}

	// Use this for initialization
	protected void Start ()
    {
        base.Start();
        teleportChucker = gameObject.GetComponent<TeleportChuckerModel>();
        chuckerController = gameObject.GetComponent<ChuckerController>();
        chuckerController.ResetChuckerEffectPosition(teleportChucker.TeleportObject);
        
        TeleportPoint[] children = gameObject.GetComponentsInChildren<TeleportPoint>();
        pointList = new List<TeleportPoint>(children);

        foreach (var p in pointList)
        {
            // Points are renamed flag0, flag1 and so on in discovery order.
            p.gameObject.name = "flag" + instanceIDs.Count;
            instanceIDs.Add(p.GetInstanceID());
        }

        Teleport();
    }

    protected override void OnCollisionBall(BallController ballController)
    {
        HitBallCount++;

        // With TeleportCnt 3, the third, sixth and later hits move the chucker before the hit is
        // forwarded.
        if (teleportChucker.TeleportCnt <= HitBallCount)
        {
            Teleport();
            HitBallCount = 0;
        }

        chuckerController.OnCollisionEvent(ballController.gameObject);
    }

    void Teleport()
    {
        TeleportPoint nextPoint = GetPoint();
        // With no free point, the object stays where it is.
        if (nextPoint == null)
        {
            return;
        }

        teleportChucker.TeleportObject.transform.position = nextPoint.transform.position;

        if (point != null)
        {
            AddPoints(point);
        }
        point = nextPoint;
    }

    int Counts
    {
        get
        {
            return pointList.Count;
        }
    }

    void AddPoints(TeleportPoint point)
    {
        pointList.Add(point);
    }

    TeleportPoint GetPoint()
    {
        if (pointList.Count <= 0)
        {
            return null;
        }
        TeleportPoint retPoint = pointList[Random.Range(0, pointList.Count - 1)];
        pointList.Remove(retPoint);
        return retPoint;
    }
}
