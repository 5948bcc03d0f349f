/*
 * Turns the "scout_list" array into ScoutMonster records held in a ScoutMonsterList. It also
 * offers a comparer for display order. ToString marks each entry by state and falls back to the
 * base text when nothing was converted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Eclair;

public class ScoutListReceived : WWWReceivedBaseModel
{
	private ScoutMonsterList scoutList;
	
	#region PublicMethod
	public ScoutMonsterList ScoutList
	{
		get{ return scoutList; }
		private set{ scoutList = value; }
	}
	
	/// <summary>
	/// HTTP問い合わせレスポンスをモデルに変換する
	/// </summary>
	/// <param name="body">リクエストされたレスポンス</param>
	override protected void ConvertToModel(IDictionary body)
	{
		scoutList = new ScoutMonsterList();
		scoutList.ConvertToModel(body);
	}
	
	public override string ToString()
	{
		if (scoutList == null)
		{
			return base.ToString();
		}
		
		string str = "ScoutList\n";
		foreach (var scoutMonster in scoutList.ScoutMonsters)
		{
			// State 1 is printed with a circle mark and every other state with a cross.
			if (scoutMonster.State == 1)
			{
				str += "○  ";
			}
			else
			{
				str += "✕  ";
			}
			
			str += string.Format("MonsterID:{0}\n\tPrice:{1}\n\tScoutID:{2}\nDate:{3}", scoutMonster.MonsterID, scoutMonster.Price, scoutMonster.ScoutID, scoutMonster.LimitDateTime);
		}
		
		return str;
	}
	#endregion
	#region Class

	/// <summary>
	/// Wraps the list of scout monsters parsed from one response.
	/// </summary>
	public class ScoutMonsterList
	{
		private List<ScoutMonster> scoutMonsters;

		public List<ScoutMonster> ScoutMonsters
		{
			get{ return scoutMonsters; }
			private set{ scoutMonsters = value; }
		}

		/// <summary>
		/// HTTPレスポンスを変換する
		/// </summary>
		/// <remarks>
		/// [説明]
		/// scout_listを配列形式で持っているので、それをScoutMonsterクラスに変換して、リストに格納する
		/// </remarks>
		/// <param name="body"></param>
		public void ConvertToModel( IDictionary body )
		{
			scoutMonsters = new List<ScoutMonster>();
			// The key must be present, because Count is read without a null check.
			IList list = GetList(body, "scout_list");
			for(int i = 0; i < list.Count;i++)
			{
				// A non-dictionary entry becomes null here and is still passed to
				// ScoutMonster.ConvertToModel.
				IDictionary response = list[i] as IDictionary;
				
				var scoutMonster = new ScoutMonster();
				scoutMonster.ConvertToModel(response);
				
				scoutMonsters.Add(scoutMonster);
			}
		}
	}
	
	/// <summary>
	/// One scout offer: ids, skill data, price, state, exp, an expiration flag and a limit time
	/// kept as text.
	/// </summary>
	public class ScoutMonster
	{
		// 変数名検査対象外 ここから
		private int scout_id;
		private int monster_id;
		private int plus;
		private int skill_id;
		private int skill_rank;
		private int price;
		private int state;
		private int exp;
		private int is_expiration;
		private string limit_datetime;
		// 変数名検査対象外 ここまで
		public ScoutMonster()
		{
		}

		public int ScoutID 
		{
			get{ return scout_id; }
			private set{ scout_id = value; }
		}
		public int MonsterID 
		{
			get{ return monster_id; }
			private set{ monster_id = value; }
		}
		public int Plus 
		{
			get{ return plus; }
			private set{ plus = value; }
		}
		public int SkillID 
		{
			get{ return skill_id; }
			private set{ skill_id = value; }
		}
		public int SkillRank 
		{
			get{ return skill_rank; }
			set{ skill_rank = value; }
		}
		public int Price 
		{
			get{ return price; }
			private set{ price = value; }
		}
		public int State
		{
			get{ return state; }
			private set{ state = value; }
		}
		public int Exp 
		{
			get{ return exp; }
			private set{ exp = value; }
		}
		public int IsExpiration 
		{
			get{ return is_expiration; }
			private set{ is_expiration = value; }
		}
		public DateTime LimitDateTime 
		{
			// The limit string is parsed again on every read, so a malformed value throws each
			// time it is read.
			get{ return Convert.ToDateTime(limit_datetime); }
		}
		
		/// <summary>
		/// HTTPから取得した情報をモデルに変換する
		/// </summary>
		/// <param name="body">HTTPレスポンス</param>
		public void ConvertToModel ( IDictionary body )
		{
			// スカウトモンスター情報
			scout_id = GetInteger(body, "scout_id");
			monster_id = GetInteger(body, "monster_id");
			plus = GetInteger(body, "plus");
			skill_id = GetInteger(body, "skill_id");
			skill_rank = GetInteger(body, "skill_rank");
			price = GetInteger(body, "price");
			state = GetInteger(body, "state");
			exp = GetInteger(body, "exp");
			is_expiration = GetInteger(body, "is_expiration");
			limit_datetime = GetString(body, "limit_datetime");
		}
		
		/// <summary>
		/// StateがSCOUT_YTのものが先にソートされ、制限時間が経過したものは後にソートされるクラス
		/// </summary>
		public class SortByTime : IComparer<ScoutMonster>
		{
			/// <summary>
			/// Entries with state 2 go after every other state. When both are state 2 or neither
			/// is, a later limit time comes first: a at 12:00 and b at 11:00 give a gap of plus one
			/// hour, which returns -1 and puts a first.
			/// </summary>
			public int Compare(ScoutMonster a, ScoutMonster b)
			{
				int ret = 1;
				TimeSpan LimitDateTimeGap = a.LimitDateTime - b.LimitDateTime;
				
				// NYETもしくは失敗は後ろに持っていく
				if(a.State == 2 && b.State != 2)
					return 1;
				else if(b.state == 2 && a.State != 2)
					return -1;
				
				if(LimitDateTimeGap.TotalSeconds < 0)
				{
					ret = 1;
				}
				else if (LimitDateTimeGap.TotalSeconds == 0)
				{
					// Equal limit times compare as 0, so List.Sort may order them either way.
					ret = 0;
				}
				else
				{
					ret = -1;
				}
				return ret;
			}
		}
	}
	
	#endregion
}
