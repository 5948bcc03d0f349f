/*
 * Shows an integer as text on a single tk2d text mesh.
 */
using UnityEngine;

public class ManaController : MonoBehaviour {
	public tk2dTextMesh Numerator = null;

	public void SetNumerator(int num)
	{
		Numerator.text = num.ToString();
	}
}
