using UnityEngine;

/// <summary>
/// Holds no behaviour and its field is never assigned.
/// </summary>
public class PlayerSlotController : MonoBehaviour
{
	private GameObject dummyObject;

	private void Start()
	{

	}
}
