/// <summary>
/// WWW モデル用インタフェース
/// </summary>
public interface IWWWModel
{
	/// <summary>
	/// Raw response code as text from the server. Compare it with the integer codes in
	/// ResCodeDefine after parsing.
	/// </summary>
	string Code { get; set; }

	/// <summary>
	/// Parses a JSON string into this model. Logging is on by default and can be suppressed per
	/// call.
	/// </summary>
	void ConvertToModel(string jsonData, bool showLog = true);
}
