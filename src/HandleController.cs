/*
 * Base class for a launch handle: it holds a power value, shows it on a gauge at Start, and turns
 * it into a force multiplier, while subclasses change power and prevPower.
 */
using UnityEngine;

public class HandleController : MonoBehaviour {
    public int DefaultPower;
    protected float power;
    public int HandlePowerMax = 20;
    public float HandlePowerRateMax = 2f;
    public GaugeController handleGauge;
    public bool IsVertical;
    protected float prevPower = 1;
    protected virtual void Awake() {
        power = DefaultPower;
        prevPower = power;
    }
    protected virtual void Start() {
        handleGauge.SetGaugeValue(power, HandlePowerMax);
    }
    public float HandlePower {
        get {
            return power;
        }
    }
    public float HandlePowerRate {
        get {
            // Maps power linearly onto 1 to 1+HandlePowerRateMax; with the defaults, power 10
            // gives 10/20*2+1 = 2.
            return (power / HandlePowerMax) * HandlePowerRateMax + 1;
        }
    }
}
