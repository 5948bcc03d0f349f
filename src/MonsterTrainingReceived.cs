/*
 * Parses a training result: per-material details, experience gained, gold, the bonus sum and the
 * updated monster list. The sender supplies the pre-training base monster. Details are built
 * first, then the totals, then a MonsterListMaster from the same body.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// monster/training のレスポンスデータ
/// </summary>
public class MonsterTrainingReceived : WWWReceivedBaseModel
{
	private int add_exp;
	private int gold;
	private float sum_bonus;
	private MonsterListMaster monster_list;
	private List<TrainingDetail> details;

	/// <summary>
	/// 加算された経験値
	/// </summary>
	public int AddExp { get { return add_exp; } private set { add_exp = value; } }

	/// <summary>
	/// 減算されたゴールド
	/// </summary>
	public int Gold { get { return gold; } set { gold = value; } }

	/// <summary>
	/// 素材内訳のボーナス比率
	/// </summary>
	public float SumBonus { get { return sum_bonus; } private set { sum_bonus = value; } }

	public MonsterListMaster MonsterList { get { return monster_list; } }

	/// <summary>
	/// 素材詳細
	/// </summary>
	public List<TrainingDetail> Details { get { return details; } private set { details = value; } }


    /// <summary>
    /// Set by MonsterTrainingPost before ConvertToModel runs; it is never read from the body.
    /// </summary>
    public InventoryModel PrevBaseMonsterInstance { get; set; }


	protected override void ConvertToModel(IDictionary body)
	{
		IList mDetails = GetList(body, "details");
		details = new List<TrainingDetail>();
		// Each element is cast with "as", so a non-dictionary entry reaches
		// TrainingDetail.ConvertToModel as null.
		for (int i = 0; i < mDetails.Count; i++)
		{
			TrainingDetail td = new TrainingDetail();

			IDictionary dDetail = mDetails[i] as IDictionary;
			td.ConvertToModel(dDetail);

			details.Add(td);
		}

		// add_exp is read as a float and floored, so 12.9 becomes 12 and -0.5 becomes -1.
		add_exp = Mathf.FloorToInt(GetFloat(body, "add_exp"));
		gold = GetInteger(body, "gold");
		sum_bonus = GetFloat(body, "sum_bonus");


		monster_list = new MonsterListMaster();
		monster_list.ConvertToModel(body);
	}


	public override string ToString()
	{
		// monster_list is set only by ConvertToModel, so an unparsed model falls back to the
		// default object text.
		if (monster_list == null)
		{
			return base.ToString ();
		}

		string str = "Training\n";
		str += string.Format("  AddExp:{0}\n  Gold:{1}\n", add_exp, gold);
		// Adds one ID and Exp block per detail; the friend name is added only for friend
		// materials.
		foreach (var d in details) {
			str += string.Format ("\tID:{0}\n\tExp:{1}\n", d.MonsterId, d.Exp);
			if (d.IsFriend) {
				str += string.Format ("\tFriendName{0}\n", d.FriendName);
			}
		}
		return str;
	}


	/// <summary>
	/// One material's contribution, read from a single entry of "details".
	/// </summary>
	public class TrainingDetail
	{
		private int monster_id;
		private int add_exp;
		private float bonus;
		private int plus;
		private int is_friend;
		private string friend_name;
		private int plus_flg;
		

		public TrainingDetail()
		{
		}

		public int MonsterId { get { return monster_id; } set { monster_id = value; } }

		public int Exp { get { return add_exp; } private set { add_exp = value; } }

		public float Factor { get { return bonus; } private set { bonus = value; } }

		public int Plus { get { return plus; } private set { plus = value; } }

		/// <summary>
		/// True only when is_friend is 1.
		/// </summary>
		public bool IsFriend { get { return is_friend == 1; } }

		public string FriendName { get { return friend_name; } set { friend_name = value; } }
		
		/// <summary>
		/// True for any positive bonus; 0 or a negative bonus gives false.
		/// </summary>
		public bool IsQuestion { get { return 0.0f < bonus; } }

		/// <summary>
		/// Only a plus_flg of 1 counts, while Plus keeps the raw plus value.
		/// </summary>
		public bool IsPlus { get { return plus_flg == 1; } }
			
		
		public void ConvertToModel(IDictionary body)
		{
			monster_id = GetInteger(body, "monster_id");
			add_exp = GetInteger(body, "add_exp");
			bonus = GetFloat(body, "bonus");
			plus = GetInteger(body, "plus");
			is_friend = GetInteger(body, "is_friend");
			friend_name = GetString(body, "friend_name");
			plus_flg = GetInteger(body, "plus_flg");
		}
	}

}
