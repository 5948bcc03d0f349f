using UnityEngine;

/// <summary>
/// マネージャクラス.
/// </summary>
public abstract class AbstractManager<ManagerType> : MonoBehaviour where ManagerType : MonoBehaviour
{
    // インスタンス化したマネージャクラス.
    private static ManagerType instance;

    /// <summary>
    /// インスタンスを返す.
    /// </summary>
    /// <returns>初期化したクラス.</returns>
    public static ManagerType GetInstance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType(typeof(ManagerType)) as ManagerType;

#if DEBUG && UNITY_EDITOR
            if (instance == null)
            {
                Debug.LogError(string.Format("[Not found instance {0}: You need 'new GameObject().AddComponent<{0}>()'", typeof(ManagerType)));
            }
#endif
        }

        return instance;
    }

    /// <summary>
    /// インスタンスを返す(GetInstanceと同じ).
    /// </summary>
    public static ManagerType Instance { get { return GetInstance(); } }

    public virtual void OnDestroy()
    {
        // シャットダウン時の処理.
        // 初期化前にOnDestroyでGetInstanceを呼ぶことがある.
        instance = null;
    }

    public virtual void Clear()
    {
    }
}
