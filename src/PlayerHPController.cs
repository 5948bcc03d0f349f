/*
 * Shows HP as numerator and denominator text, and uses the first animation clip as a gauge whose
 * time is set from LerpedGauge updates.
 */
using UnityEngine;

public class PlayerHPController : MonoBehaviour 
{
	/// <summary>
	/// 分子のテキスト.
	/// </summary>
	[SerializeField]
	private tk2dTextMesh numeratorText;
	
	/// <summary>
	/// 分母のテキスト.
	/// </summary>
	[SerializeField]
	private tk2dTextMesh denominatorText;

	/// <summary>
	/// 遅延の走っている体力.
	/// </summary>
	private LerpedGauge lerpdGauge;


	public LerpedGauge Gauge
	{
		get{ return lerpdGauge; }
	}

	private string[] names;
	private float animationLength;
	private float secPerFrame;
	
	/// <summary>
	/// 起動時に処理.
	/// </summary>
	private void Awake()
	{
		lerpdGauge = base.gameObject.GetComponent<LerpedGauge>();
		lerpdGauge.OnUpdateGauge += GaugeUpdate;

		names = animation.GetAnimationNames();
		// Speed zero freezes the clip, so GaugeUpdate can set its time directly.
		animation[ this.names[ 0 ] ].speed = 0;
		animationLength = this.animation[ this.names[ 0 ] ].length;
		// One hundredth of the clip length is the smallest visible step.
		secPerFrame = animationLength / 100;
	}
	
	/// <summary>
	/// 値をセットする.
	/// </summary>
	/// <param name="nowValue">Now value.</param>
	/// <param name="maxValue">Max value.</param>
	public void SetValue( int nowValue, int maxValue )
	{
		numeratorText.text = nowValue.ToString();
		denominatorText.text = maxValue.ToString();
	}

	/// <summary>
	/// HPゲージを更新する.
	/// </summary>
	/// <param name="now">Now.</param>
	/// <param name="max">Max.</param>
	private void GaugeUpdate( int now, int max )
	{
		bool isMax = max <= now;
		// Time rises as HP falls. For example, now 30, max 100 and length 2 give 1.4 seconds.
		float targetTime = ( 1 - (float)now / max ) * animationLength;
		// Full HP rewinds to the start. A value within one step of full is pushed to two steps, so
		// the gauge still looks less than full.
		if( isMax ){ targetTime = 0; }
		else if( targetTime <= secPerFrame )
		{
			targetTime = secPerFrame * 2;
		}
			
	
		this.animation[ names[ 0 ] ].time = targetTime;
	}
}
