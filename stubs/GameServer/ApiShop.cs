// Stand-in for the game server's shop, payment, ticket and debug paths (shop/, payment/, ticket/,
// debug/): stamina recovery and box expansion for stones (the prices of client_constant_masters)
// or tickets, the ticket lists, opening a ticket dungeon, the stone products of data/samples.json.
// Billing: no receipt is ever verified; add_stone accepts only an order a test set up as paid
// (GameServer.SetPaid) and refuses every other.
using System;
using System.Linq;
using System.Text.Json.Nodes;

namespace StandIn
{
    sealed partial class Api
    {
        /// <summary>Places one box expansion (for stones or a ticket) adds.</summary>
        const int BoxExpansion = 5;

        void ShopRoutes()
        {
            routes["shop/stamina_recovery.php"] = call =>
            {
                Spend(ref call.Me.Stone, Constant("stamina_recovery_point"), "魔法玉");
                FillStamina(call.Me);
                return new JsonObject { ["stone_num"] = call.Me.Stone, ["now_stamina"] = call.Me.NowStamina, ["previous_recovery_time"] = call.Me.PreviousRecoveryTime };
            };
            routes["shop/expansion_box.php"] = call =>
            {
                Spend(ref call.Me.Stone, Constant("box_expansion_point"), "魔法玉");
                ExpandBox(call.Me);
                return new JsonObject { ["stone_num"] = call.Me.Stone, ["box_limit"] = call.Me.BoxLimit };
            };
            routes["ticket/stamina_recovery_ticket.php"] = call =>
            {
                UseTicket(call.Me, 1);
                FillStamina(call.Me);
                return new JsonObject { ["now_stamina"] = call.Me.NowStamina, ["previous_recovery_time"] = call.Me.PreviousRecoveryTime };
            };
            routes["ticket/expansion_box_ticket.php"] = call =>
            {
                UseTicket(call.Me, 2);
                ExpandBox(call.Me);
                return new JsonObject { ["box_limit"] = call.Me.BoxLimit };
            };
            routes["ticket/dungeon_continue_ticket.php"] = call => { UseTicket(call.Me, 4); return null; };
            routes["ticket/get_ticket_list.php"] = call => new JsonObject { ["ticket_lists"] = TicketList(call.Me), ["limit_ticket_lists"] = LimitTicketList(call.Me) };
            routes["ticket/open_ticket_dungeon.php"] = OpenTicketDungeon;
            routes["payment/get_stone_list.php"] = call => new JsonObject { ["products"] = samples["products"].DeepClone() };
            routes["payment/provision_add_stone.php"] = call => new JsonObject
            {
                ["pay_token"] = Guid.NewGuid().ToString("N"),
                ["product_name"] = call.Str("product_name"),
                ["platform_type"] = 2,
            };
            routes["payment/add_stone.php"] = AddStone;
            routes["payment/get_monthly_paid.php"] = call => new JsonObject
            {
                ["monthly_payments"] = call.Me.Purchases.Where(p => ((string)p["date"]).StartsWith(Date(TimeSpan.Zero).Substring(0, 7))).Sum(p => Int(p, "price")),
            };
            routes["payment/get_purchase_history.php"] = call =>
            {
                int bought = call.Me.Purchases.Sum(p => Int(p, "set_num"));
                return new JsonObject { ["buy_total"] = bought, ["free_total"] = Math.Max(0, call.Me.Stone - bought) };
            };
            routes["debug/set_state.php"] = call =>
            {
                if (call.Str("name").Length > 0) call.Me.Name = call.Str("name");
                if (call.Str("gold").Length > 0) call.Me.Gold = call.Int("gold");
                if (call.Str("stamina").Length > 0) call.Me.NowStamina = call.Int("stamina");
                return null;
            };
            routes["debug/set_stone.php"] = call => { call.Me.Stone = DebugStones; return null; };
        }

        const int DebugStones = 1000;

        static void FillStamina(User user)
        {
            Recover(user);
            user.NowStamina = Math.Max(user.NowStamina, user.MaxStamina);
            user.PreviousRecoveryTime = Now;
        }

        void ExpandBox(User user)
        {
            if (user.BoxLimit >= Constant("box_limit")) throw new Refused("これ以上ボックスを拡張できません");
            user.BoxLimit = Math.Min(user.BoxLimit + BoxExpansion, Constant("box_limit"));
        }

        /// <summary>A dungeon ticket (ticket_type 5) opens the dungeon_ticket_masters row its masters_id names for a day.</summary>
        JsonObject OpenTicketDungeon(Call call)
        {
            User user = call.Me;
            int ticketId = call.Int("ticket_masters_id");
            JsonObject ticket = Row("ticket_masters", ticketId);
            JsonObject dungeonTicket = ticket == null ? null : Row("dungeon_ticket_masters", Int(ticket, "masters_id"));
            if (ticket == null || Int(ticket, "ticket_type") != 5 || dungeonTicket == null) throw new Refused("ダンジョンチケットではありません");
            int have = user.Tickets.TryGetValue(ticketId, out int n) ? n : 0;
            Spend(ref have, 1, "チケット");
            user.Tickets[ticketId] = have;
            user.LimitTickets.RemoveAll(t => Int(t, "ticket_masters_id") == ticketId);
            var limit = new JsonObject
            {
                ["ticket_masters_id"] = ticketId,
                ["limit_count"] = Int(dungeonTicket, "limit_num"),
                ["limit_datetime"] = Date(TimeSpan.FromDays(1)),
            };
            user.LimitTickets.Add(limit);
            return new JsonObject { ["limit_ticket"] = limit.DeepClone() };
        }

        JsonObject AddStone(Call call)
        {
            User user = call.Me;
            JsonObject product = Sample("products").FirstOrDefault(p => (string)p["product_id"] == call.Str("product_id"));
            if (product == null || !PaidOrders.Remove(call.Str("order_id"))) throw new Refused("購入を確認できませんでした");
            user.Stone += Int(product, "set_num");
            user.Purchases.Add(new JsonObject
            {
                ["order_id"] = call.Str("order_id"),
                ["product_id"] = call.Str("product_id"),
                ["price"] = Int(product, "price"),
                ["set_num"] = Int(product, "set_num"),
                ["date"] = Date(TimeSpan.Zero),
            });
            return new JsonObject { ["stone_num"] = user.Stone, ["store_campaign_ids"] = new JsonArray() };
        }
    }
}
