using System;
using System.Collections.Generic;

/// <summary>
/// キャンペーンターゲットマスター
/// </summary>
public class CampaignTargetMaster : IJsonModel
{
	#region CONST

	/// <summary>
	/// テーブル名
	/// </summary>
	public const string TableName = "campaign_target_masters";

	#endregion

	#region プロパティ

	/// <summary>
	/// キャンペーンターゲットマスターID
	/// </summary>
	public int Id
	{
		get; private set;
	}

	/// <summary>
	/// ターゲットタイプ
	/// 0:全ユーザー
	/// 1:初回プレイヤー
	/// 2:プレイヤーレベル判定
	/// 3:ゲーム時間判定(毎日)
	/// 4:ゲーム時間判定(毎日)
	/// 5:端末情報送信可能プレイヤー
	/// </summary>
	public int TargetType
	{
		get; private set;
	}

	/// <summary>
	/// ターゲット指定時、下限値
	/// </summary>
	public int LowerValue
	{
		get; private set;
	}

	/// <summary>
	/// ターゲット指定時、上限値
	/// </summary>
	public int UpperValue
	{
		get; private set;
	}

	/// <summary>
	/// 開催時間
	/// </summary>
	public DateTime OpenDatetime
	{
		get; private set;
	}

	/// <summary>
	/// 終了時間
	/// </summary>
	public DateTime CloseDatetime
	{
		get; private set;
	}

	#endregion

	#region 存在メソッド

	/// <summary>
	/// マスター情報をモデルに変換.
	/// </summary>
	/// <param name="dict"></param>
	public void ConvertToModel(System.Collections.IDictionary dict)
	{
		this.Id = WWWReceivedBaseModel.GetInteger( dict, "id" );
		this.TargetType = WWWReceivedBaseModel.GetInteger( dict, "target_type" );
		this.LowerValue = WWWReceivedBaseModel.GetInteger( dict, "lower_value" );
		this.UpperValue = WWWReceivedBaseModel.GetInteger( dict, "upper_value" );
		this.OpenDatetime = WWWReceivedBaseModel.GetDateTime( dict, "open_datetime" );
		this.CloseDatetime = WWWReceivedBaseModel.GetDateTime( dict, "close_datetime" ); 
	}

	#endregion
}
