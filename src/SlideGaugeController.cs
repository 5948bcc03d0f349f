/*
 * Instantiates the slider prefab as a child in Awake and makes its sliced sprite GaugeObject
 * before the base Awake runs.
 */
using UnityEngine;

public class SlideGaugeController : GaugeController
{
	public GameObject SliderGaugePrefab;

	protected override void Awake ()
	{
		GameObject sliderGaugeObject = Instantiate( SliderGaugePrefab ) as GameObject;
		GameObjectExtension.AdoptedChild( sliderGaugeObject, base.gameObject );
		powerSlider = sliderGaugeObject.GetComponent<PowerSliderController>();
		GaugeObject = powerSlider.SliceedSprite;

		base.Awake();
	}

	//--Inner structure.
	private PowerSliderController powerSlider;
}
