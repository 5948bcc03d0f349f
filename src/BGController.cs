/*
 * Attaches a given background object under the serialized parent and moves it to the parent's
 * layer. Any background attached earlier by this method is destroyed first.
 */
using UnityEngine;

public class BGController : MonoBehaviour {

    /// <summary>接続したい背景の親</summary>
    [SerializeField]
    private GameObject parent;

    GameObject instance = null;

    public void SetBG(GameObject bg)
    {
        // If bg is null or no parent is set, the method does nothing and the current background is
        // kept.
        if(bg == null || parent == null)
        {
            return;
        }
        if(instance != null)
        {
            Destroy(instance);
        }
        instance = bg;

        bg.AdoptedChild(parent);
        bg.ChangeLayer(this.parent.layer);
    }


}
