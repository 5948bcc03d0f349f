/*
 * Fills an item list cell from a user ticket: it looks up the matching ticket master, shows its
 * name, description and icon, and shows the owned count capped for display. Both objects are kept
 * for callers through the two getters.
 */
using UnityEngine;

/// <summary>
/// アイテム一覧画面のアイテムのセルのコントローラ。
/// </summary>
public class ItemCellController : UIScrollCellController
{
	[SerializeField] private tk2dBaseSprite itemSprite;	// アイテムのスプライトのtk2dBaseSprite
	[SerializeField] private tk2dTextMesh titleText;	// アイテムのタイトルtk2dTextMesh
	[SerializeField] private tk2dTextMesh descriptionText;	// アイテムの説明文のtk2dTextMesh
	[SerializeField] private tk2dTextMesh hasCountText;	// アイテムの所持数のtk2dTextMesh

	private UserTicket currentTicket;	// セルに設定されているチケット
	private TicketMaster currentTicketMaster;	// セルに設定されているチケットマスター

	public UserTicket CurrentTicket
	{
		get
		{
			return currentTicket;
		}
	}

	public TicketMaster CurrentTicketMaster
	{
		get
		{
			return currentTicketMaster;
		}
	}

	/// <summary>
	/// IDからスプライトの名前を作る
	/// </summary>
	/// <returns>The sprite name.</returns>
	/// <param name="id">Identifier.</param>
	private static string GetSpriteName(int id)
	{
		// Example: id 3 gives "hi_icon_03"; ids of 100 or more keep all their digits, as in
		// "hi_icon_123".
		return string.Format("hi_icon_{0:00}", id);
	}

	/// <summary>
	/// UserTicketとTicketMasterを元に表示を更新
	/// </summary>
	/// <param name="ticket">Ticket.</param>
	public void SetTicket(UserTicket ticket)
	{
		currentTicket = ticket;
		// The master is looked up by the ticket's master ID, and every displayed value except the
		// count comes from it.
		currentTicketMaster = AbstractManager<PlayerManager>.GetInstance().GetTicket(ticket.TicketMastersId);

		titleText.text = currentTicketMaster.Name;
		descriptionText.text = currentTicketMaster.Description;

		// チケットの種類によってスプライトを変える
		// TicketTypeの値をそのまま使っている
		itemSprite.spriteId = itemSprite.GetSpriteIdByName(GetSpriteName(currentTicketMaster.TicketType));

		// 所持数
		var hasCount = ticket.HasCount > 99 ? 99 : ticket.HasCount;
		// The shown count is capped at 99; example: 150 owned shows "99".
		hasCountText.text = hasCount.ToString();
	}
}
