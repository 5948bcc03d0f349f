/*
 * Pools heart, mana, fever and ball objects, each pool built from a serialized prefab and pool
 * size, and gives each kind a get method and a release method. SetUpGimmickPool must run before
 * any get, release or DisposeGimmickPool call, because the pool fields stay null until then.
 */
using UnityEngine;

public class GimmickFactory : AbstractFactory<GimmickFactory> {
    
    [SerializeField]
    private EffectFactory.EffectInfo heartPrefab;
    [SerializeField]
    private EffectFactory.EffectInfo manaPrefab;
    [SerializeField]
    private EffectFactory.EffectInfo ballPrefab;
    [SerializeField]
    private EffectFactory.EffectInfo feverPrefab;

	public GameObject[] EnemyPrefabs;

    //オブジェクトプール
    GameObjectPool heartPool;
    GameObjectPool manaPool;
    GameObjectPool feverPool;
    GameObjectPool ballPool;

    //--------------------------------------------------------------
	/// <summary>
	/// ギミック関連のオブジェクト生成用オブジェクトプールをセットアップ
	/// </summary>
    public void SetUpGimmickPool() {
        // Every pool gets the prefab and size from its matching EffectInfo, plus this factory's
        // GameObject as the third argument.
        heartPool = new GameObjectPool(heartPrefab.EffectPrefab, heartPrefab.PoolSize, gameObject);
        manaPool = new GameObjectPool(manaPrefab.EffectPrefab, manaPrefab.PoolSize, gameObject);
        feverPool = new GameObjectPool(feverPrefab.EffectPrefab, feverPrefab.PoolSize, gameObject);
        ballPool = new GameObjectPool(ballPrefab.EffectPrefab, ballPrefab.PoolSize, gameObject);
    }

    //--------------------------------------------------------------
	/// <summary>
	/// ギミック関連のオブジェクト生成用オブジェクトプールを破棄
	/// </summary>
    public void DisposeGimmickPool() {
        // Disposes all four pools without null checks, so SetUpGimmickPool must have run first.
        heartPool.Dispose();
        manaPool.Dispose();
        feverPool.Dispose();
        ballPool.Dispose();
    }

    //--------------------------------------------------------------
    public GameObject GetHeartObject() {
        return heartPool.GetObject();
    }
    public GameObject GetManaObject() {
        return manaPool.GetObject();
    }
    public GameObject GetFeverObject() {
        return feverPool.GetObject();
    }
    public GameObject GetBallObject() {
        return ballPool.GetObject();
    }

    public void ReleaseHeartObject(GameObject obj) {
        heartPool.ReleaseObject(obj);
    }
    public void ReleaseManaObject(GameObject obj) {
        manaPool.ReleaseObject(obj);
    }
    public void ReleaseFeverObject(GameObject obj) {
        feverPool.ReleaseObject(obj);
    }
    public void ReleaseBallObject(GameObject obj) {
        ballPool.ReleaseObject(obj);
    }
}
