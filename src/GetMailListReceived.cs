/*
 * Turns the mails array of a response into a list of Mail records, each filled field by field from
 * its own dictionary. The outer ConvertToModel creates the list and hands every element to
 * Mail.ConvertToModel, and the nested class only exposes what it parsed through read-only
 * properties.
 */
using System.Collections;
using System.Collections.Generic;

public class GetMailListReceived : WWWReceivedBaseModel
{
	public GetMailListReceived()
	{
	}

	public List<Mail> Mails
	{
		get { return this.mails; }
	}

	protected override void ConvertToModel (System.Collections.IDictionary body)
	{
		// A fresh list is made on every parse, so a missing mails array yields an empty list
		// rather than null; Mails is null only before parsing.
		this.mails = new List<Mail>();
		IList missionLists = WWWReceivedBaseModel.GetList(body,"mails");
		if (missionLists != null)
		{
			for (int i = 0; i < missionLists.Count; i++)
			{
				Mail mission_master = new Mail();
				// An element that is not a dictionary becomes null here and is still passed to
				// Mail.ConvertToModel.
				IDictionary mission_list = missionLists[i] as IDictionary;
				mission_master.ConvertToModel (mission_list);
				this.mails.Add (mission_master);
			}
		}
	}

	// フレーム間データ保持用
	private List<Mail> mails;

	// 受け取りフレーム間データ
	public class Mail
	{
		/// <summary>
		/// Overwrites every field from dict, so the values always reflect the last entry parsed.
		/// </summary>
		public void ConvertToModel (IDictionary dict)
		{
			id = WWWReceivedBaseModel.GetInteger (dict, "id");
			mail_message_id = WWWReceivedBaseModel.GetInteger (dict, "mail_message_id");
			limit_datetime = WWWReceivedBaseModel.GetDateTime (dict, "limit_datetime");
			// The reply key is stone while the property is StoneNum; monster_parameter likewise
			// feeds MonsterID.
			stone_num = WWWReceivedBaseModel.GetInteger (dict, "stone");
			gold = WWWReceivedBaseModel.GetInteger (dict, "gold");
			mission_point = WWWReceivedBaseModel.GetInteger (dict, "mission_point");
			monster_masters_id = WWWReceivedBaseModel.GetInteger (dict, "monster_parameter");
			title = WWWReceivedBaseModel.GetString (dict, "title");
			mail_message = WWWReceivedBaseModel.GetString (dict, "mail_message");
			ticket_masters_id = WWWReceivedBaseModel.GetInteger (dict, "ticket_masters_id");
			ticket_value = WWWReceivedBaseModel.GetInteger (dict, "ticket_value");
		}

		public int MailID
		{
			get { return this.id; }
		}

		public int MessageID
		{
			get { return this.mail_message_id; }
		}

		public System.DateTime LimitDateTime
		{
			get { return this.limit_datetime; }
		}

		public int Gold
		{
			get { return this.gold; }
		}

		public int StoneNum
		{
			get { return this.stone_num; }
		}

		public int MissionPoint
		{
			get { return this.mission_point; }
		}

		public int MonsterID
		{
			get { return this.monster_masters_id; }
		}

		public string Title
		{
			get { return this.title; }
		}

		public string Message
		{
			get { return this.mail_message; }
		}

		public int TicketMastersId
		{
			get { return ticket_masters_id; }
		}
		
		public int TicketValue
		{
			get { return ticket_value; }
		}

		private int id;
		private int mail_message_id;
		private System.DateTime limit_datetime;
		private int gold;
		private int stone_num;
		private int mission_point;
		private int monster_masters_id;
		private string title;
		private string mail_message;
		private int ticket_masters_id;
		private int ticket_value;
	}


}
