/// <summary>
/// A reply model that keeps no data from the response body.
/// </summary>
public class SetTutorialPositionReceived : WWWReceivedBaseModel
{
	public SetTutorialPositionReceived()
	{
	}

	protected override void ConvertToModel(System.Collections.IDictionary body)
	{
	}
}
