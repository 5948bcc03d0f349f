/// <summary>
/// Holds one pending damage display: an effect type, two damage amounts and a flag.
/// </summary>
public class DamageCache
{
	public DamageEffectController.eDamageEffectType DamageType;
	public int RealDamage;
	public int SourceDamage;
	public bool IsNature;
}
