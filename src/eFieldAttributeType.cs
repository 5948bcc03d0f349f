/// <summary>
/// Field attributes Sun to Flower are 1 to 4; Count is 5.
/// </summary>
public enum eFieldAttributeType
{
	None = 0,
	Sun,
	Moon,
	Star,
	Flower,
	Count,
}
