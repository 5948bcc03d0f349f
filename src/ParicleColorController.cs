/*
 * In play and edit mode, applies the color at colorIndex as the particle system's start color
 * whenever the index changes, with alpha forced to 1. An out-of-range index is recorded but
 * changes nothing.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
[ExecuteInEditMode]
public class ParicleColorController : MonoBehaviour {
	
	[SerializeField]
	private int colorIndex;

	[SerializeField]
	private Color[] mainColors;
	private int prevColorIndex = -1;
	
	// Update is called once per frame
	void Update () 
	{
		if(colorIndex != prevColorIndex)
		{
			if(0 <= colorIndex && colorIndex < mainColors.Length)
			{
				mainColors[colorIndex].a = 1.0f;
				particleSystem.startColor = mainColors[colorIndex];
			}
			prevColorIndex = colorIndex;
		}
	}
}
