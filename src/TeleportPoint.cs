/*
 * Marks a teleport destination. Awake records its position and deactivates the object of every
 * tk2d sprite on or under it, so markers are not shown.
 */
using UnityEngine;

public class TeleportPoint : MonoBehaviour
{
    Vector2 position;

    void Awake()
    {
        position = gameObject.transform.position;
        tk2dBaseSprite[] Sprites = gameObject.GetComponentsInChildren<tk2dBaseSprite>();
        foreach (var s in Sprites)
        {
            s.gameObject.SetActive(false);
        }
    }

    public Vector3 GetPosition()
    {
        return position;
    }
}
