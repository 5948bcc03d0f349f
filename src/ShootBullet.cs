/*
 * Holds three public timing and length values and has no behavior of its own.
 */
using UnityEngine;
using System.Collections;
using CoroutineTask = System.Collections.IEnumerator;

public class ShootBullet : MonoBehaviour
{
    public float DelayTime = 0.0f;
    public float Length = 0;
    public float Seconds = 0.1f;
}
