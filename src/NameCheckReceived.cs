/// <summary>
/// A reply model that reads nothing from the response body.
/// </summary>
public class NameCheckReceived : WWWReceivedBaseModel
{
	public NameCheckReceived()
	{
	}

	protected override void ConvertToModel(System.Collections.IDictionary body)
	{
	}
}
