using UnityEngine;

/// <summary>
/// 有効判定付きの値
/// </summary>
public class Optional< T >
{
	/// <summary>
	/// 有効無効フラグ
	/// </summary>
	private bool mFlag;
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public Optional()
	{
		// Starts invalid, and Value starts as the default of T.
		this.Invalide();
	}
	
	/// <summary>
	/// 有効判定
	/// </summary>
	public bool IsValid
	{
		get { return mFlag; }
	}
	
	/// <summary>
	/// 有効
	/// </summary>
	public void Valid()
	{
		mFlag = true;
	}

	/// <summary>
	/// 無効
	/// </summary>
	public void Invalide()
	{
		mFlag = false;
	}

	/// <summary>
	/// 値
	/// </summary>
	public T		Value { get; set; }
	
} // class Optional
