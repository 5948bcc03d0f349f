using System.Collections;

/// <summary>
/// モデルのインタフェース
/// </summary>
public interface IJsonModel
{
	/// <summary>
	/// モデルの ID を取得する
	/// </summary>
	/// <value>The identifier.</value>
	int Id { get; }

	/// <summary>
	/// コンバート
	/// </summary>
	/// <param name="dict">Dict.</param>
	void ConvertToModel(IDictionary dict);
}
