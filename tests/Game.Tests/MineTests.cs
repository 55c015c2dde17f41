/*
 * Tests of mine warfare. The client plays one role through the mine window, and a second
 * connection from LogInElsewhere plays another role by sending requests straight to the server and
 * waiting for each reply's protocol id. Checks read the window's labels and tips as well as the
 * server's role fields. Gold is set directly on world roles to control what a robbery can afford.
 */
using System.Net.Sockets;
using LanveTo;
using Xunit;

public class MineTests
{
    const string Win = "MineWarfareWindow/";

    /// <summary>The player's gold mine (1100 at level 1) is robbed of a tenth by another role; the player sees the robbery in its records,
    /// robs the robber's mine back from the robber's profile (50 gold) and collects the 90% left of its own once done.</summary>
    [Fact]
    public void A_robbed_mine_shows_the_robber_who_is_robbed_back_and_the_rest_is_collected()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("mineowner"));
            GameServer.Role me = game.World.Find("mineowner");
            Assert.True(game.host.Tap("MainTownWindow/Buildings/DieArena") && game.host.Tap("PVPEntrance/Mine"));
            Assert.True(game.host.Tap(Win + "Mine/StartBtn"));
            // Starting shows the mine at 100% holding 1100 gold, and the start button is gone
            // while mining.
            Assert.True(game.WaitForText(Win + "Mine/Percent", "100%"), game.host.Screen());
            Assert.Equal("1100", game.Label(Win + "Mine/Num"));
            Assert.Null(game.host.Find(Win + "Mine/StartBtn"));

            using (TcpClient other = game.LogInElsewhere("minerobber"))
            {
                // The other role is created and given 50 gold, the rob price. It starts its own
                // mine, finds a victim and robs it, after which the client's mine drops to 90% and
                // a tip reports the robbery.
                Game.Request(other, new C2G_CREATE_ROLE { name = "Robber", career = 1 }, ProtoID.G2C_CREATE_RESP);
                game.World.FindByName("Robber").gold = 50;
                Game.Request(other, new C2W_MINE_START_MINING(), ProtoID.W2C_MINE_RET_MINE_INFO);
                Game.Request(other, new C2W_MINE_FIND_VICTIM(), ProtoID.W2C_MINE_VICTIM_INFO);
                Game.Request(other, new C2W_MINE_ROB(), ProtoID.W2C_MINE_RET_ROB_LOOT);
            }
            Assert.True(game.WaitForText(Win + "Mine/Percent", "90%"), game.host.Screen());
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("Your mine was robbed!"));

            Assert.True(game.host.Tap(Win + "Tab2"));
            Assert.True(game.WaitForText(Win + "Records/Grid/Record(Clone)/Name", "Robber"), game.host.Screen());
            // The record shows the robber and its loot, a tenth of 1100, which is 110. Revenge
            // opens the robber's profile, whose mine also holds 110.
            Assert.Equal("110", game.Label(Win + "Records/Grid/Record(Clone)/Num"));
            Assert.NotNull(game.host.Find(Win + "Records/Grid/Record(Clone)/Win"));
            Assert.True(game.host.Tap(Win + "Records/Grid/Record(Clone)/RevengeBtn"));
            Assert.True(game.WaitForText("FriendEquipWindow/Windos/Mine/Mine/Coin", "110"), game.host.Screen());
            // Gold is set to exactly the 50 price, so after paying it and looting 110 the role
            // holds 110. The robber's mine stays at 90%.
            me.gold = 50;
            Assert.True(game.host.Tap("FriendEquipWindow/Windos/Mine/Mine/RobBtn"));
            Assert.True(game.WaitForText("EliteSuccess/Panel/Center/Items/Item/Count", "x110"), game.host.Screen());
            Assert.Equal(110, me.gold);
            Assert.Equal(90, game.World.FindByName("Robber").minePercent);
            Assert.True(game.host.Tap("EliteSuccess/Panel/CloseBtn") && game.host.Tap("FriendEquipWindow/CloseBtn"));

            // Moving mineEnd to now finishes the mine, so the harvest button appears. Harvesting
            // adds the remaining 90%, 990, to the 110, and the client's gold agrees at 1100.
            me.mineEnd = GameServer.World.Now();
            Assert.True(game.host.Tap(Win + "Tab0"));
            Assert.True(game.host.WaitFor(Win + "Mine/HarvestBtn"), game.host.Screen());
            Assert.True(game.host.Tap(Win + "Mine/HarvestBtn"));
            Assert.True(game.host.WaitFor(Win + "Mine/StartBtn"), game.host.Screen());
            Assert.Equal(110 + 990, me.gold);
            Assert.Equal(1100L, Singleton<GameData>.Instance.playerData.iGold);
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>With no mine being mined the search finds nothing; once another role mines, the search shows its mine, and a robbery without the price in gold is refused.</summary>
    [Fact]
    public void Finding_a_mine_is_refused_until_another_role_mines_and_robbing_it_needs_the_gold()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("minefinder"));
            Assert.True(game.host.Tap("MainTownWindow/Buildings/DieArena") && game.host.Tap("PVPEntrance/Mine"));
            Assert.True(game.host.WaitFor(Win + "Mine/StartBtn") && game.host.Tap(Win + "Tab1"));
            // With no other role mining, the search ends in a tip and shows no victim panel; the
            // loop polls the tips for up to 300 frames.
            Assert.True(game.host.Tap(Win + "Robbery/FindBtn"));
            for (int i = 0; i < 300 && !TipsManager.Instance.shown.Exists(t => t.msg.Contains("No mine to rob was found")); i++)
                game.host.Frames(1);
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("No mine to rob was found"));
            Assert.Null(game.host.Find(Win + "Robbery/Victim"));

            using (TcpClient other = game.LogInElsewhere("mineowner"))
            {
                // Once another role mines, the search shows it with 110 gold to take at a price of
                // 50.
                Game.Request(other, new C2G_CREATE_ROLE { name = "Owner", career = 1 }, ProtoID.G2C_CREATE_RESP);
                Game.Request(other, new C2W_MINE_START_MINING(), ProtoID.W2C_MINE_RET_MINE_INFO);
            }
            Assert.True(game.host.Tap(Win + "Robbery/FindBtn"));
            Assert.True(game.WaitForText(Win + "Robbery/Victim/Name", "Owner"), game.host.Screen());
            Assert.Equal("110", game.Label(Win + "Robbery/Victim/Gold"));
            Assert.Equal("50", game.Label(Win + "Robbery/Victim/Price"));
            // This role's gold is never set, and the robbery is refused: a tip says so and the
            // owner's mine stays at 100%.
            Assert.True(game.host.Tap(Win + "Robbery/Victim/RobberyBtn"));
            for (int i = 0; i < 300 && !TipsManager.Instance.shown.Exists(t => t.msg.Contains("Not enough gold")); i++)
                game.host.Frames(1);
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("Not enough gold"));
            Assert.Equal(100, game.World.FindByName("Owner").minePercent);
            // Closing the window removes it and returns to the town screen.
            Assert.True(game.host.Tap(Win + "CloseBtn"));
            Assert.Null(game.host.Find("MineWarfareWindow"));
            Assert.NotNull(game.host.Find("MainTownWindow/Head/Name"));
            Assert.Empty(game.host.Exceptions);
        }
    }
}
