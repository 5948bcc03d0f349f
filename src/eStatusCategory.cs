/// <summary>
/// None is 0, the default category.
/// </summary>
public enum eStatusCategory
{
	None,
	Attack,
	Defence,
	Special,
}
