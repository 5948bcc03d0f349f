/// <summary>
/// None is 0, the default category. Inefficacy names it too: a status without a category has no
/// icon of its own.
/// </summary>
public enum eStatusCategory
{
	None,
	Attack,
	Defence,
	Special,
	Inefficacy = None,
}
