/*
 * Picks the sprite on this object's required tk2d sprite for an item kind, either from a fixed
 * name table by ItemType or, for tickets, from the ticket's type in player data.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dBaseSprite))]
public class ItemSpriteController : MonoBehaviour
{
    /// <summary>
    /// Read by ItemType's numeric value: entries 0 to 3 match MissionPoint, Gold, Stone and
    /// Monster.
    /// </summary>
    private static readonly string[] spriteNames = 
    {
        "h_mailIcon01",
        "h_mailIcon02",
        "h_mailIcon03",
        "h_mailIcon04",
    };

    public enum ItemType
    {
        MissionPoint,
        Gold,
        Stone,
        Monster,
        Ticket,
    }


    private tk2dBaseSprite sprite = null;
    private void Awake()
    {
        // Cached once here; RequireComponent guarantees the sprite is on this object.
        sprite = this.gameObject.GetComponent<tk2dBaseSprite>();
    }

    public void SetItemType(ItemType type)
    {
        this.sprite.SetSprite(this.sprite.GetSpriteIdByName(spriteNames[(int)type]));
    }

    public void SetTicketIcon(ItemType type, int ticketMastersId)
    {
        // The ticket's type is zero-padded into the sprite name, so type 2 selects "hi_icon_02".
        int ticketType = AbstractManager<PlayerManager>.GetInstance().GetTicket(ticketMastersId).TicketType;
        //イベントとノーマル
        this.sprite.SetSprite(this.sprite.GetSpriteIdByName(string.Format("hi_icon_{0:00}",ticketType)));
    }
}
