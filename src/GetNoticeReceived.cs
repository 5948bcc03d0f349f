/*
 * Converts the notice list in a response into NoticeMaster entries, and supplies a comparer that
 * orders them newest first by Published.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// お知らせ情報取得API(login/get_notice.php)の受信モデル
/// </summary>
public class GetNoticeReceived : WWWReceivedBaseModel
{
	// お知らせリスト
	private List<NoticeMaster> information_list;
	
	public GetNoticeReceived()
	{
	}
	
	public List<NoticeMaster> Informations { get { return this.information_list; } }
	
	/* WWWReceivedBaseModelのオーバーライド *******************/
	protected override void ConvertToModel(IDictionary body)
	{
		IList info_body = (IList)GetList(body, "information_list");
		// Created even when the key is missing, so a successful parse always leaves Informations
		// non-null.
		this.information_list = new List<NoticeMaster>();
		if (info_body != null)
		{
			foreach( IDictionary body2 in info_body )
			{
				var noticeMaster = new NoticeMaster();
				noticeMaster.ConvertToModel(body2);
				this.information_list.Add(noticeMaster);
			}
		}
	}
}

/// <summary>
/// お知らせを公開日時の新しい順に並べる比較クラス
/// </summary>
public class NoticeMasterCompare : IComparer<NoticeMaster>
{
	public NoticeMasterCompare()
	{
	}

	public int Compare(NoticeMaster a, NoticeMaster b)
	{
		// Example: if a was published after b, this returns -1 and a sorts ahead of b; equal times
		// return 0, and List.Sort keeps no fixed order for those.
		if (a.Published < b.Published) return 1;
		if (a.Published > b.Published) return -1;
		return 0;
	}
}
