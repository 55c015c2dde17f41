using System.Linq;
using System.Net.Sockets;
using LanveTo;
using Xunit;

public class SuitTests
{
    const string Win = "SuitComposeWindow/", Rows = Win + "SuitPanel/Scroll/Grid/", Grab = "SuitGrabWindow/";

    /// <summary>Makes the roles (warriors) of the accounts over bare connections and gives each its gold.</summary>
    static void Create(Game game, params (string account, string name, int gold)[] roles)
    {
        foreach (var (account, name, gold) in roles)
        {
            using (TcpClient other = game.LogInElsewhere(account))
                Game.Request(other, new C2G_CREATE_ROLE { name = name, career = 1 }, ProtoID.G2C_CREATE_RESP);
            game.World.FindByName(name).gold = gold;
        }
    }

    static void LogIn(Game game, string account)
    {
        Assert.True(game.LogIn(account) && game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
    }

    static int Count(GameServer.Role role, short itemId)
    {
        return role.items.Where(i => i.itemId == itemId).Sum(i => i.stack);
    }

    /// <summary>Fragments bought in the world shop: three helm fragments make the Titan Helm; the other two armour fragments are grabbed from
    /// another role that bought two (equal scores: the grabber wins), the first from its profile, a new session's grab asking nothing.</summary>
    [Fact]
    public void Fragments_compose_a_suit_piece_and_a_missing_fragment_is_grabbed_from_another_role()
    {
        using (var game = new Game())
        {
            Create(game, ("suitkeeper", "Keeper", 1000), ("suitor", "Suitor", 2000));
            GameServer.Role keeper = game.World.FindByName("Keeper"), me = game.World.FindByName("Suitor");
            LogIn(game, "suitkeeper");
            game.Buy(24002, 2);
            game.Restart();
            LogIn(game, "suitor");
            game.Buy(24001, 3);
            game.Buy(24002, 1);
            Assert.Equal(0, me.gold);

            // The keeper leads the ranking: its profile's Suit tab grabs a fragment at once; once its fight ends, the result opens the suits.
            Assert.True(game.host.Tap("MainTownWindow/Buttons/Rank") && game.host.WaitFor("RankingWindow/List/Grid/Template(Clone)/Icon"));
            Assert.True(game.host.Tap("RankingWindow/List/Grid/Template(Clone)/Icon") && game.host.Tap("FriendEquipWindow/Tabs/Suit"));
            Assert.True(game.host.WaitFor("FriendEquipWindow/Windos/Suit/Suit/Group/Grid/Fragment/RobBtn"), game.host.Screen());
            Assert.True(game.host.Tap("FriendEquipWindow/Windos/Suit/Suit/Group/Grid/Fragment/RobBtn"));
            Assert.True(game.WaitForText("EliteSuccess/Panel/Center/Items/Item/Count", "x1"), game.host.Screen());
            for (int i = 0; i < 300 && BattleLogic.Instance.CurrentStatus == BattleStateStatus.Fight; i++)
                game.host.Frames(1);
            Assert.True(game.host.Tap("EliteSuccess/Panel/CloseBtn") && game.host.WaitFor(Win + "Tabs/Warrior") && game.host.Tap(Win + "Tabs/Warrior"));
            Assert.True(game.host.WaitFor(Rows + "item1/ComBtn"), game.host.Screen());
            Assert.Equal("Titan Helm", game.Label(Rows + "item1/Name"));
            Assert.Equal("Titan Armour", game.Label(Rows + "item2/Name"));
            Assert.Equal("[ff0000]2[-]/3", game.Label(Rows + "item2/Count"));
            Assert.True(game.host.Tap(Rows + "item1/ComBtn"));
            for (int i = 0; i < 300 && game.host.Find(Rows + "item1") != null; i++)
                game.host.Frames(1);
            Assert.Null(game.host.Find(Rows + "item1"));
            Assert.Contains(me.equips, e => e.itemId == 24101 && e.rdmAttrs.Count == 4);
            Assert.Equal(0, Count(me, 24001));

            Assert.True(game.host.Tap(Rows + "item2/GrabBtn"));
            Assert.True(game.WaitForText(Grab + "Scroll/Grid/Target/Name", "Keeper"), game.host.Screen());
            Assert.True(game.WaitForText(Grab + "Times/Count", "Grabs left: 4"), game.host.Screen());
            Assert.True(game.host.Tap(Grab + "Scroll/Grid/Target/GrabBtn"));
            Assert.True(game.WaitForText("EliteSuccess/Panel/Center/Items/Item/Count", "x1"), game.host.Screen());
            Assert.Equal(3, Count(me, 24002));
            Assert.Equal(0, Count(keeper, 24002));
            Assert.Equal(me.name, keeper.suitRecords[0].name);
            Assert.Equal(3, me.suitGrabs);
            Assert.True(game.host.Tap("EliteSuccess/Panel/CloseBtn"));
            // The grab was a fight on the battle screen; closing its result opens the suits anew, the armour ready to compose.
            Assert.True(game.WaitForText(Rows + "item1/Name", "Titan Armour"), game.host.Screen());
            // Back in the town, the suits show the armour ready to compose.
            Assert.True(game.host.Tap(Win + "BackBtn") && game.host.WaitFor("PVPEntrance/suit") && game.host.Tap("PVPEntrance/suit"));
            Assert.True(game.host.WaitFor(Rows + "item1/ComBtn"), game.host.Screen());
            Assert.Equal("Titan Armour", game.Label(Rows + "item1/Name"));

            // The keeper grabs one back from the player by name (its profile's fragments); the player's records show it.
            using (TcpClient other = game.LogInElsewhere("suitkeeper"))
                Game.Request(other, new C2W_SUITSHARD_ROB_TARGET_PLAYER { targetId = me.id, shardId = 24002 }, ProtoID.W2C_SUITSHARD_ROB_TARGET_RESULT);
            Assert.True(game.host.Tap(Win + "Tabs/Record"));
            Assert.True(game.WaitForText(Win + "Recorder/Scroll/Grid/Rec/Name", "Keeper"), game.host.Screen());
            Assert.NotNull(game.host.Find(Win + "Recorder/Scroll/Grid/Rec/Lost"));
            Assert.Equal(2, Count(me, 24002));
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>With no grabs left, a grab first buys one: refused without the 50 diamonds (the fragment stays with its holder); with them, AddBtn buys one.</summary>
    [Fact]
    public void With_no_grabs_left_a_grab_is_refused_without_the_diamonds_to_buy_one()
    {
        using (var game = new Game())
        {
            Create(game, ("suitkeeper", "Keeper", 1000), ("suitor", "Suitor", 500));
            GameServer.Role keeper = game.World.FindByName("Keeper"), me = game.World.FindByName("Suitor");
            me.suitGrabs = 0;
            LogIn(game, "suitkeeper");
            game.Buy(24002, 2);
            game.Restart();
            LogIn(game, "suitor");
            game.Buy(24002, 1);
            Assert.True(game.host.Tap("MainTownWindow/Buildings/DieArena") && game.host.Tap("PVPEntrance/suit"));
            Assert.True(game.host.WaitFor(Rows + "item2/GrabBtn") && game.host.Tap(Rows + "item2/GrabBtn"));
            Assert.True(game.WaitForText(Grab + "Times/Count", "Grabs left: 0"), game.host.Screen());
            Assert.True(game.WaitForText(Grab + "Scroll/Grid/Target/Name", "Keeper"), game.host.Screen());

            Assert.True(game.host.Tap(Grab + "Scroll/Grid/Target/GrabBtn"));
            Assert.True(game.WaitForText("ConfirmBox/Content", "Buy one more grab?"), game.host.Screen());
            Assert.Equal("x50", game.Label("ConfirmBox/Icon/IconTips"));
            Assert.True(game.host.Tap("ConfirmBox/Type_OK_Cancel/Confirm"));
            Assert.True(game.WaitForText("ConfirmBox/Content", "You need more diamonds. Recharge now?"), game.host.Screen());
            Assert.True(game.host.Tap("ConfirmBox/Type_OK_Cancel/Cancel"));
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("Not enough diamonds."));
            Assert.Equal(2, Count(keeper, 24002));
            Assert.Empty(keeper.suitRecords);

            me.diamond = 50;
            Assert.True(game.host.Tap(Rows + "item2/GrabBtn"));
            Assert.True(game.WaitForText(Grab + "Times/Count", "Grabs left: 0"), game.host.Screen());
            Assert.True(game.host.Tap(Grab + "Times/AddBtn"));
            Assert.True(game.WaitForText("ConfirmBox/Content", "Buy one more grab?"), game.host.Screen());
            Assert.True(game.host.Tap("ConfirmBox/Type_OK_Cancel/Confirm"));
            Assert.True(game.WaitForText(Grab + "Times/Count", "Grabs left: 1"), game.host.Screen());
            Assert.Equal(0, me.diamond);
            Assert.Empty(game.host.Exceptions);
        }
    }
}
