/*
 * Lights arrows in proportion to gaugeValue over gaugeMaxValue and greys out the rest, recoloring
 * only when the lit count changes.
 */
using UnityEngine;

public class PowerGaugeController : GaugeController
{
	public GameObject[] Arrows;

	private int prevLength;

	private tk2dSpriteColor[] arrowColors;

	private Color disableColor = new Color( 0.5f, 0.5f, 0.5f, 0.5f );

	protected override void Awake ()
	{
		// Minus one never equals a computed count, so the first Update always colors the arrows.
		prevLength = -1;
	}

	// Use this for initialization
	private void Start()
	{
		arrowColors = new tk2dSpriteColor[ Arrows.Length ];
		int i = 0;
		foreach( var arrow in Arrows )
		{
			arrowColors[ i ] = arrow.GetComponent<tk2dSpriteColor>();
			i++;
		}
	}
	
	// Update is called once per frame
	protected override void Update ()
	{
		var fromValue = gaugeValue / gaugeMaxValue;
		// Truncates the product. For example, a ratio of 0.55 with 5 arrows lights 2.
		var length = (int)( fromValue * Arrows.Length );

		if( length != prevLength ){ SetObjectColors( length ); }

		prevLength = length;
	}

	private void SetObjectColors( int length )
	{
		for(int i = 0; i < arrowColors.Length; ++ i )
		{
			var arrow = arrowColors[ i ];
			if(i < length)
			{
				arrow.color = Color.white;
			}
			else
			{
				arrow.color = disableColor;
			}
		}
	}
}
