/*
 * Posts to the set-stone debug endpoint and ignores every reply: Response only disposes the WWW,
 * and Progress does nothing.
 */
using UnityEngine;
using System.Security.Cryptography;

public class DebugSetStonePost : WWWPostBaseModel , IWWWOperator {

	public DebugSetStonePost ()
	{
	}

	public override string ApiName {

		get {

			return "debug/set_stone.php";

		}

	}

	public string RequestURL{
		get {
			return ApiName;
		}
	}

	public void Response( HttpTransaction transaction, WWW www ) {

		www.Dispose ();

	}

	public void Progress( float progress ) {

	}

}
