using System.Collections;
using System.Collections.Generic;
using Eclair;
/// <summary>
/// クライアントからサーバーへ認証に使うPOSTの受け取り
/// </summary>
public class GetSerialReceived : WWWReceivedBaseModel
{
	#region PublicMethod

	/// <summary>
	/// HTTP問い合わせレスポンスをモデルに変換する
	/// </summary>
	/// <param name="body">リクエストされたレスポンス</param>
	override protected void ConvertToModel(IDictionary body)
	{
	}
	#endregion
}
