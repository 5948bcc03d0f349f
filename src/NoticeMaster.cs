/*
 * Turns one notice dictionary from the server into a read-only notice. Plain fields are copied,
 * link meta commands are pulled out of the description, and image meta commands in the summary and
 * description are replaced by runs of <br> breaks. For each image, an AttachedFile records where
 * it sits. ConvertToModel must run before the getters hold data, and it fills both attachment
 * lists through AnalizeImageMetaCommand, which also returns the rewritten text. Positions are
 * counted in <br> tags, so a view can draw each image over the blank lines reserved for it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;

public class NoticeMaster
{
	/// <summary>
	/// Equals the character length of "&lt;br&gt;", so dividing the characters removed by stripping
	/// breaks gives the break count.
	/// </summary>
	public const int NewLineLength = 4;			//!< 改行の長さ

	private const string OuterLinkMeta = "url";		//!< 外部リンクURL
	private const string InnerLinkMeta = "link";		//!< 内部リンク URLの変わりにインデックスを利用する
	private const string ImageMeta = "img";			//!< 画像
	private const string SummaryMeta = "summary";	//!< サマリ画像
	private const string NewLine = "<br>";			//!< 改行
	private const int ImageMetaGroupCount = 4;
	private const int ImageMetaParameterCount = 3;
	/// <summary>
	/// Image height units counted as one reserved line when HeightLine is computed.
	/// </summary>
	private const int AttachedFileSizePerLine = 33;

	private int id;						//!< お知らせID
	private int type;					//!< お知らせ区分
	private string title;				//!< タイトル
	private string summary;				//!< サマリ
	private string description;			//!< サマリ遷移後テキスト
	private DateTime publish_datetime;	//!< 掲載時刻
	private int campaign_target_masters_id;	//!< キャンペーンマスターID
	private string outerLinkUrl = string.Empty;	//!< 外部リンクURL
	private string innerLinkIndex = string.Empty;	//!< 内部リンクインデックス
	List<AttachedFile> summaryAttachedFiles = new List<AttachedFile>();	//!< サマリ添付ファイル
	List<AttachedFile> descriptionAttachedFiles = new List<AttachedFile>();	//!< サマリ遷移後テキスト添付ファイル

	public int ID { get { return id; } }
	public int Type { get { return type; } }
	public string Title { get { return title; } }
	public string Summary { get { return summary; } }
	public string Description { get { return description; } }
	public DateTime Published { get { return publish_datetime; } }
	public int CampaignTargetMastersId { get { return campaign_target_masters_id; } }
	public string OuterLinkURL { get { return outerLinkUrl; } }
	/// <summary>
	/// Parses the stored text on every read; an empty or non-numeric value, including the default
	/// when no link command was found, yields -1.
	/// </summary>
	public int InnerLinkIndex { get { int o = -1; return int.TryParse( innerLinkIndex, out o ) ? o : -1; } }
	public List<AttachedFile> SummaryAttachedFiles { get { return summaryAttachedFiles; } }	//!< サマリ添付ファイル
	public List<AttachedFile> DescriptionAttachedFiles { get { return descriptionAttachedFiles; } }	//!< サマリ遷移後テキスト添付ファイル

	public void ConvertToModel( IDictionary dict )
	{
		id = WWWReceivedBaseModel.GetInteger( dict, "id" );
		type = WWWReceivedBaseModel.GetInteger( dict, "type" );
		title = WWWReceivedBaseModel.GetString( dict, "title" );
		description = WWWReceivedBaseModel.GetString( dict, "description" );
		var datetime = WWWReceivedBaseModel.GetDictionary( dict, "publish_datetime" );
		// The summary text is read from the "heading_url" key, and the publish time from the
		// "date" entry of the nested "publish_datetime" dictionary.
		summary = WWWReceivedBaseModel.GetString( dict, "heading_url" );
		publish_datetime = WWWReceivedBaseModel.GetDateTime( datetime, "date" );
		campaign_target_masters_id = WWWReceivedBaseModel.GetInteger( dict, "campaign_target_masters_id" );

		// メタコマンド解析
		outerLinkUrl = MetaCommandHelper.GetMetaCommand( ref description, OuterLinkMeta, "tag", true, string.Empty );
		// description is passed by ref to each helper call, so the link extraction works on the
		// same string that the image parsing below reads.
		innerLinkIndex = MetaCommandHelper.GetMetaCommand( ref description, InnerLinkMeta, "tag", true, string.Empty );

		// 添付ファイル解析
		var imageCommandList = MetaCommandHelper.GetMetaCommands( ref summary, ImageMeta, string.Empty, false, string.Empty, true );
		// Each call returns the text with its image commands turned into breaks and refills the
		// given list.
		summary = AnalizeImageMetaCommand( summary, imageCommandList, summaryAttachedFiles );
		imageCommandList = MetaCommandHelper.GetMetaCommands( ref description, ImageMeta, string.Empty, false, string.Empty, true );
		description = AnalizeImageMetaCommand( description, imageCommandList, descriptionAttachedFiles );
	}
	/*! 添付ファイル情報コマンド解析 */
	private string AnalizeImageMetaCommand( string source, List<Match> commands, List<AttachedFile> files )
	{
		// 返還情報初期化
		files.Clear();
		// The copy shifts as each command is replaced, so every command is searched for again in
		// the current text rather than by its original match position.
		var retValue = source;
		// 返還情報収集
		for (int i = 0; i < commands.Count; i++) {
			// A command is skipped, and stays in the text unchanged, unless the match has four
			// groups (the whole match plus three captures) and its second capture splits into
			// exactly three comma-separated values: URL, width, height.
			if (commands[i].Groups.Count != ImageMetaGroupCount) continue;
			var elements = commands[i].Groups[2].Value.Split( ',' );
			if (elements.Length != ImageMetaParameterCount) continue;
			// int.Parse throws on a non-numeric width or height, so one malformed image command
			// stops the whole conversion.
			var width = int.Parse( elements[1] );
			var height = int.Parse( elements[2] );
			var attachFile = new AttachedFile();
			attachFile.URL = elements[0];
			var commandIndex = retValue.IndexOf( commands[i].Groups[0].Value );
			var header = retValue.Substring( 0, commandIndex );
			attachFile.StartLine = ( header.Length - header.Replace( NewLine, string.Empty ).Length ) / NewLineLength + 1;
			// Example: height 100 gives 100 / 33 = 3.03, rounded up to 4, plus 2 = 6 lines.
			attachFile.HeightLine = (int)UnityEngine.Mathf.CeilToInt( ( height / (float)AttachedFileSizePerLine ) ) + 2;	// 余白の改行を2行とる
			attachFile.Width = width;
			attachFile.Height = height;
			// Inserts HeightLine copies of <br>, so the text reserves exactly as many lines as the
			// image claims.
			var create_str = new StringBuilder().Insert( 0, NewLine, attachFile.HeightLine ).ToString();
			// Only this occurrence is replaced, so each duplicate command gets its own block of
			// breaks.
			retValue = retValue.Remove( commandIndex, commands[i].Groups[0].Value.Length ).Insert( commandIndex, create_str );
			files.Add(attachFile);
		}
		return retValue;
	}

	/*! 添付ファイル情報 */
	public class AttachedFile
	{
		public string URL;			//!< URL
		public int StartLine;		//!< 開始行
		public int HeightLine;		//!< 行数
		public int Width;			//!< 幅
		public int Height;			//!< 高さ
	}
}
