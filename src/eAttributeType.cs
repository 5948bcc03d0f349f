/// <summary>
///  属性種別  絶対変えるな。
/// </summary>
public enum eAttributeType
{
	/// <summary>
	/// Later members are numbered implicitly: Fire is 1, Water 2, Thunder 3, Dark 4. Inserting or
	/// reordering a member shifts every following value, which is why the summary forbids changes.
	/// </summary>
	None = 0,
	Fire,
	Water,
	Thunder,
	Dark,
}
