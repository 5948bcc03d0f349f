/*
 * Caps a particle system's particle count by quality level, using the MaxParticles value set in
 * the inspector for High, Normal or Low.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleQuality : QualityLevel
{
    /// <summary>
    /// Marked serializable, so Unity fills these fields from the inspector.
    /// </summary>
    [System.Serializable]
    protected class ParticleQualitySettings
    {
        public int MaxParticles;
    }

    private ParticleSystem ps;
    private ParticleEmitter pe;

    [SerializeField]
    private ParticleQualitySettings HighQuality;

    [SerializeField]
    private ParticleQualitySettings NormalQuality;

    [SerializeField]
    private ParticleQualitySettings LowQuality;

    protected override void Awake()
    {
        ps = gameObject.particleSystem;
        pe = gameObject.particleEmitter;
        // base.Awake applies the serialized quality right away, so ps has to be cached before this
        // call or SetQualitySettings would hit a null.
        base.Awake();
    }
    protected override void SetHighQuality()
    {
        SetQualitySettings(HighQuality);
    }

    protected override void SetNormalQuality()
    {
        SetQualitySettings(NormalQuality);
    }

    protected override void SetLowQuality()
    {
        SetQualitySettings(LowQuality);
    }

    protected void SetQualitySettings(ParticleQualitySettings settings)
    {
        ps.maxParticles = settings.MaxParticles;
    }
}
