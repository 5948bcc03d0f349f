/*
 * Sends the tutorial position as a request parameter; Response only disposes the WWW, because
 * there is no handler and no reply parsing.
 */
using UnityEngine;

public class SetTutorialPositionPost : WWWPostBaseModel, IWWWOperator
{
	public override string ApiName
	{
		get
		{
			return "login/set_tutorial_position.php";
		}
	}

	public string RequestURL { get { return ApiName; } }

	public SetTutorialPositionPost()
	{
	}

	public void SetPosition (int position)
	{
		AddParam("position", position);
	}

	public void Response (HttpTransaction transaction, WWW www)
	{
		www.Dispose();
	}
	
	public void Progress (float p)
	{
	}
}
