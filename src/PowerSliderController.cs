/*
 * Exposes the sliced sprite and the handle object set in the inspector through read-only
 * properties.
 */
using UnityEngine;

public class PowerSliderController : MonoBehaviour
{
	[SerializeField]
	private tk2dSlicedSprite slicedSprite;
	public tk2dSlicedSprite SliceedSprite
	{
		get{ return this.slicedSprite; }
	}

	[SerializeField]
	private GameObject slideHandle;
	public GameObject SlideHandle
	{
		get{ return this.slideHandle; }
	}
}
