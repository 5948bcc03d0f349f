/// <summary>
/// Monster categories with fixed values 0 to 3, Normal being 0.
/// </summary>
public enum eMonsterCategory
{
	Normal = 0,
	Training = 1,
	Evolution = 2,
	Coupling = 3,
}
