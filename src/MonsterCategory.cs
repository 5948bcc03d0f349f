/// <summary>
/// Defines three special monster category numbers and their display labels.
/// </summary>
public class MonsterCategory
{
	public const int TrainingMonster = 1;

	public const int EvolutionMonster = 2;

	public const int CouplingMonster = 3;

	private const string TrainingName = "^3修行用";

	private const string EvolutionName = "^5進化用";

	private const string CouplingName = "^2告白用";

	public static bool IsSpecialCategory(int category)
	{
		// Any non-zero value counts, including numbers outside 1 to 3.
		return category != 0;
	}

	public static string GetName(int category)
	{
		switch (category)
		{
		case 1:
			return "^3修行用";
		case 2:
			return "^5進化用";
		case 3:
			return "^2告白用";
		// Unknown categories fall back to the same label as category 1.
		default:
			return "^3修行用";
		}
	}
}
