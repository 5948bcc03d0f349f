/*
 * Manages object pools for ball prefabs and for a "breaked" effect, all under the factory's
 * GameObject. Awake creates a "BallParent" child with an identity local transform, and every ball
 * pool parents its objects there. SetupBallPool must run after Awake and before any GetBall or
 * ReleaseObject call. It keys each ball pool by the int value of the prefab's
 * BallController.BallType, so callers pass that same int as ballID. ReleasePool disposes every
 * pool and empties the dictionary, which lets SetupBallPool run again.
 */
using System.Collections.Generic;
using UnityEngine;

public class BallFactory : AbstractFactory<BallFactory>
{
    public enum eBallTag
    {
        Normal = 1, RushBall = 2, AntiMinionBall = 3, SlowBall = 4, DownBall = 5, BlueBerry = 6, HelperBall = 7
    }

    private GameObject ballParent;
    public PooledObject NormalBall;
    public PooledObject RushBall;
    public PooledObject AntiMinionBall;
    public PooledObject SlowBall;
    public PooledObject DownBall;
    public PooledObject BlueberryBall;
    public PooledObject HelperBall;
    [SerializeField]
    private PooledObject BreakedEffect;

    /// <summary>
    /// Maps (int)BallType to its pool, so each prefab in the setup list must report a different
    /// BallType.
    /// </summary>
    Dictionary<int, GameObjectPool> ballPool = new Dictionary<int, GameObjectPool>();
    GameObjectPool breakedEffectPool;
    void Awake()
    {
        ballParent = new GameObject ("BallParent");
        ballParent.transform.parent = gameObject.transform;
        // Resets the child so pooled balls placed under it keep the local transforms they were
        // given.
        ballParent.transform.Reset();
    }

    public void SetupBallPool()
    {
        PooledObject[] poolList={NormalBall,RushBall,AntiMinionBall,SlowBall,DownBall,BlueberryBall,HelperBall};
        foreach (PooledObject poolObj in poolList)
        {
            // The pool key comes from the prefab's own BallController, not from its position in
            // poolList, so the order of this array does not matter.
            BallController controller = poolObj.Prefab.GetComponent <BallController>();
            GameObjectPool pool = new GameObjectPool( poolObj.Prefab , poolObj.PoolSize , ballParent );
            // Dictionary.Add throws if two prefabs share a BallType, or if this method runs twice
            // without ReleasePool in between.
            ballPool.Add( (int)controller.BallType , pool);
        }
        // The effect pool parents to the factory object itself, not to BallParent.
        breakedEffectPool = new GameObjectPool( BreakedEffect.Prefab , BreakedEffect.PoolSize , gameObject );
    }

    public void ReleasePool()
    {
        foreach(GameObjectPool pool in ballPool.Values)
        {
            pool.Dispose();
        }
        // Clearing the dictionary after disposal keeps a later SetupBallPool from failing on
        // duplicate keys.
        ballPool.Clear();
        breakedEffectPool.Dispose();	
    }

    public GameObject GetBall( int ballID )
    {
        // An ID with no pool throws KeyNotFoundException, and so does any call made before
        // SetupBallPool.
        return ballPool[ballID].GetObject();
    }

    public void ReleaseObject(int ballID, GameObject obj)
    {
        ballPool[ballID].ReleaseObject(obj);
    }
    public GameObject GetBreakedEffect ()
    {
        return breakedEffectPool.GetObject();
    }

    public void ReleaseBreakedEffect ( GameObject obj )
    {
        breakedEffectPool.ReleaseObject(obj);
    }
}
