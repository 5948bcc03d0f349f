/// <summary>
/// 書き換え可能なキーと値の組.
/// </summary>
public class Pair<TKey, TValue>
{
	/// <summary>
	/// Both fields are public and writable, so a pair can be changed in place.
	/// </summary>
	public TKey Key;
	public TValue Value;

	public Pair(TKey key, TValue value)
	{
		this.Key = key;
		this.Value = value;
	}
}
