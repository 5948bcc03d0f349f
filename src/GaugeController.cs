/*
 * Resizes a sliced sprite so that its length along one axis shows a value as a fraction of a
 * maximum. Awake records the sprite's full length along the chosen axis. SetGaugeValue stores the
 * value and maximum and snaps values near either end. Update turns them into a fraction each
 * frame, optionally inverted, sets the sprite's length from it, and hides the renderer when the
 * fraction is zero or less.
 */
using UnityEngine;

public class GaugeController : MonoBehaviour {
    public tk2dSlicedSprite GaugeObject;
    public bool IsVertical;

    [SerializeField]
    protected bool isInverse = false;

    /// <summary>
    /// ゲージオブジェクト
    /// </summary>
    private MeshRenderer gaugeRenderer;
    
    /// <summary>
    /// ゲージのサイズ
    /// </summary>
    private Vector2 dimensions;
    
    /// <summary>
    /// ゲージの長さ
    /// </summary>
    protected float gaugeMaxLength;
    public float ThresholdValue = 0.1f;
    protected float gaugeValue = 1f;
    protected float gaugeMaxValue = 1f;

    protected virtual void Awake()
    {
        // The sprite's size at Awake is taken as the full length, so the sprite must be at its
        // maximum size in the scene.
        dimensions = GaugeObject.dimensions;
        if (IsVertical) {
            gaugeMaxLength = GaugeObject.dimensions.y;
        }else {
            gaugeMaxLength = GaugeObject.dimensions.x;
        }

        gaugeRenderer = GaugeObject.GetComponent<MeshRenderer>();
    }

    public void SetGaugeValue(float nowValue, float maxValue) {
        gaugeValue = nowValue;
        gaugeMaxValue = maxValue;
        
        // Values within ThresholdValue of either end snap to that end: with threshold 0.1 and max
        // 10, 0.05 becomes 0 and 9.95 becomes 10.
        if ( gaugeValue < ThresholdValue) {
            gaugeValue = 0;
        }else if ( gaugeMaxValue - ThresholdValue < gaugeValue) {
            gaugeValue = gaugeMaxValue;
        }
    }

    public void SetGaugeValue(int nowValue, int maxValue) {
        SetGaugeValue( (float)nowValue , (float)maxValue);
    }
    // Update is called once per frame
    protected virtual void Update () {
        float per = gaugeValue / gaugeMaxValue;

        if (this.isInverse)
        {
            // Inverse mode shows the remaining part: 3 of 4 gives 0.75, which inverts to 0.25.
            per = 1.0f - per;
        }

        // At zero or below the sprite is hidden completely instead of being left at zero length.
        if ( per <= 0) {
            gaugeRenderer.enabled = false;
        }else {
            gaugeRenderer.enabled = true;
        }

        // Example: a full length of 200 and a fraction of 0.75 give 150; the other axis keeps the
        // sprite's current size.
        var length = per * gaugeMaxLength;
        if (IsVertical) {
            dimensions.Set( GaugeObject.dimensions.x, length) ;
        }else {
            dimensions.Set( length , GaugeObject.dimensions.y) ;
        }
        GaugeObject.dimensions = dimensions;
    }
}
