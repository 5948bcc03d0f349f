/// <summary>
/// Five tribes numbered 1 to 5, so no member is 0.
/// </summary>
public enum eMonsterTribe
{
	Eat = 1,
	Fish = 2,
	Animal = 3,
	Wizard = 4,
	Dragon = 5
}
