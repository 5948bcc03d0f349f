/*
 * Exposes a single tk2d text mesh for other components to fill.
 */
using UnityEngine;

public class GameModeController : MonoBehaviour
{
	public tk2dTextMesh ModeText = null;
}
