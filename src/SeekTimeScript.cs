/*
 * Per-axis start offsets in seconds, read by the scaling controller.
 */
using UnityEngine;

public class SeekTimeScript : MonoBehaviour
{
    public float[] SeekTime;
}
