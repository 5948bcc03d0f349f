using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public static class MetaCommandHelper
{
	/// <summary>
	/// メタコマンド取得メソッド
	/// 
	/// 使い方↓
	/// テキストデータに登録されているメタコマンドを探します。
	/// _keyはメタコマンド名
	/// _tagが</endDir>と<endinDir>などの終了タグ
	/// 
	/// _tagには空白か/か-しか来ない想定で作っています。
	/// </summary>
	/// <param name="_source">探す元のテキスト</param>
	/// <param name="_key">探すメタコマンド名</param>
	/// <param name="_tag">_keyの終了タグ(更新予定)</param>
	/// <param name="_isReplace">_sourceの中から対象文字列を削除するかどうか</param>
	/// <returns></returns>
	public static string GetMetaCommand( ref string _source, string _key, string _tag, bool _isReplace = true, string replacement = "" )
	{
		// The single-command form closes with the same <{key}>, the tag unused: key "dir" matches
		// "<dir>text<dir>" and group 2 is "text".
		string pattern = GetPattern( _key, _tag, false);
		Regex r = new Regex( pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
		Match match = r.Match( _source );

		if ( _isReplace )
		{
			// Replacement uses the same pattern but without the options, so it is case-sensitive
			// while the match above ignores case.
			_source= Regex.Replace( _source, pattern, replacement );
		}
		
		if ( match.Success )
		{
			return match.Groups[2].Value;
		}
		
		return string.Empty;
	}
	
	
	/// <summary>
	/// 複数のメタコマンドを取得する
	/// </summary>
	/// <returns>The meta command.</returns>
	/// <param name="_source">Source.</param>
	/// <param name="_key">探したいメタコマンド</param>
	/// <param name="_tag">end tag</param>
	/// <param name="_isReplace">_sourceの中を削除するかどうか</param>
	/// <param name="replacement">置き換え文字</param>
	/// <param name="isMulti">単行メタコマンドか複数行の入門メタコマンドか</param>
	public static List<Match> GetMetaCommands( ref string _source, string _key, string _tag, bool _isReplace = true, string replacement = "", bool isMulti = true )
	{
		string pattern = GetPattern( _key, _tag, isMulti );
		Regex r = new Regex( pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
		MatchCollection matches = r.Matches(_source);

		if ( _isReplace )
		{
			// This removal pattern always expects a "</key>" close and ignores _tag, so it can
			// differ from the pattern used for matching.
			_source = Regex.Replace( _source, "(<" + _key + ">)(.*?)(</" + _key + ">)", replacement );
		}
		
		List<Match> result = new List<Match>();
		foreach ( Match match in matches )
		{
			if ( match.Success )
			{
				result.Add( match );
			}
		}

		return result;
	}
	
	/// <summary>
	/// メタコマンドを削除する
	/// </summary>
	/// <returns>The meta commands.</returns>
	/// <param name="source">Source.</param>
	public static string ReplaceMetaCommands( string source )
	{
		// Removes each opening tag, its text and the next tag of any kind, so nested tags are not
		// paired correctly.
		return Regex.Replace( source, "(<.*?>)(.*?)(<.*?>)", string.Empty);
	}
	
	/// <summary>
	/// パターンを作成する
	/// </summary>
	/// <returns>The pattern.</returns>
	/// <param name="_key">メタコマンドのキー</param>
	/// <param name="_tag">終了タグ</param>
	/// <param name="isMulti">単行メタコマンドか複数行の入門メタコマンドか</param>
	public static string GetPattern( string _key, string _tag, bool isMulti = false )
	{
		var div = isMulti ? "/" : string.Empty;
		// With isMulti the end tag is "</{key}>"; the tag is not inserted. The key is inserted
		// unescaped, so regex characters in it change the pattern.
		return String.Format("(<{0}>)(.*?)(<{2}{0}>)", _key, _tag, div );
	}
}
