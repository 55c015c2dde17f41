/*
 * Checks the wing screens end to end, with the server-side role edited directly to set up each
 * case. LogIn restarts the client before logging in, so a fresh client loads whatever was changed
 * on the role. One test marks parts 1 to 8 refined and runs the heaven dungeon once. It then
 * refines parts 9 and 10 and upgrades the wing. The other test links two roles as friends and
 * follows one feather through three steps: A asks for it, B gives it on the gift tab, and A
 * receives it and refines a part.
 */
using System.Linq;
using System.Net.Sockets;
using Xunit;

public class WingTests
{
    const string Hero = "EquipWindow/MiddleWidget/EquipIconContainer/", Wing = "WingMainWindow/", Gift = "FriendWindows/Gift/";

    /// <summary>
    /// Restarting first makes the client load the role's current server state, including edits made
    /// directly on the role.
    /// </summary>
    static void LogIn(Game game, string account)
    {
        game.Restart();
        Assert.True(game.LogIn(account) && game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
    }

    static void OpenWings(Game game)
    {
        Assert.True(game.host.Tap("MainWindow/Common/EquipBtn"));
        Assert.True(game.host.WaitFor(Hero + "Grid/Wings"), game.host.Screen());
        Assert.True(game.host.Tap(Hero + "Grid/Wings"));
        Assert.True(game.host.WaitFor(Wing + "Dungeon_Button"), game.host.Screen());
    }

    /// <summary>
    /// Polls for up to 300 frames until a tip whose text contains the given string has been shown.
    /// It checks once more at the end, so it returns false instead of failing when the tip never
    /// appears.
    /// </summary>
    static bool Tipped(Game game, string tip)
    {
        for (int i = 0; i < 300 && !TipsManager.Instance.shown.Any(t => t.msg.Contains(tip)); i++)
            game.host.Frames(1);
        return TipsManager.Instance.shown.Any(t => t.msg.Contains(tip));
    }

    /// <summary>Refines the chosen part and waits until the feathers have landed and the part shows refined.</summary>
    static void Refine(Game game, int part)
    {
        Assert.True(game.host.Tap(Wing + "Slots/SlotButton_" + part));
        Assert.True(game.host.Tap(Wing + "Slots/Choose/LeftBtn"), game.host.Screen());
        // This loop gives up after 300 frames without failing, so it is the WaitFor on the part's
        // Effect below that fails when refining did not happen.
        for (int i = 0; i < 300 && game.host.Find(Wing + "Slots/SlotButton_" + part + "/Sprite2") != null; i++)
            game.host.Frames(1);
        Assert.True(game.host.WaitFor(Wing + "Slots/SlotButton_" + part + "/Effect"), game.host.Screen());
    }

    /// <summary>Parts 1 to 8 are refined; one heaven run drops one of each heaven feather, which refine parts 9 and 10 and
    /// pay for the wing's next level (the upgrade is refused while a part is left).</summary>
    [Fact]
    public void Heaven_feathers_refine_the_last_parts_and_the_wing_goes_up_a_level()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("winger"), game.host.Screen());
            GameServer.Role role = game.World.Find("winger");
            // wingSigns is indexed from 0, so index p marks part p+1; for example, index 3 is part
            // 4, as the friend test checks after Refine(game, 4).
            for (int p = 0; p < 8; p++)
                role.wingSigns[p] = 1;
            // Logs in again after editing wingSigns directly, so the client shows parts 1 to 8
            // already refined.
            LogIn(game, "winger");
            OpenWings(game);
            Assert.True(game.host.Tap(Wing + "Dungeon_Button"));
            // The free-run counter starts at 0/3 and reads 1/3 after one run.
            Assert.True(game.WaitForText("WingDunWindow/Free/Value", "0/3"), game.host.Screen());
            Assert.True(game.host.Tap("WingDunWindow/Go_Button"));
            Assert.True(game.host.WaitFor("WingRwdWindow/Items/Item4"), game.host.Screen());
            Assert.Equal("ItemName_10096", game.host.Find("WingRwdWindow/Items/Item3/Icon/Sprite").GetComponent<UISprite>().spriteName);
            Assert.Equal("1/3", game.Label("WingDunWindow/Free/Value"));
            Assert.True(game.host.Tap("WingRwdWindow/OK_Button"));
            Assert.True(game.host.Tap("WingDunWindow/Close_Button"));

            // Refining only part 9 leaves part 10 unrefined, so the upgrade tap must be refused
            // with a tip.
            Refine(game, 9);
            Assert.True(game.host.Tap(Wing + "Repair_Button"));
            Assert.True(Tipped(game, "Refine every part first."), game.host.Screen());
            Refine(game, 10);
            // The expected label includes its colour markup tags.
            Assert.Equal("[00dd1f]1[ffffff]/1", game.Label(Wing + "Bottom2/Ask_Button3/Text"));
            Assert.True(game.host.Tap(Wing + "Repair_Button"));
            Assert.True(game.WaitForText(Wing + "Title", "Wings Lv.1"), game.host.Screen());
            Assert.True(game.WaitForText(Wing + "Attrs/Text1", "Max HP  +110"), game.host.Screen());
            Assert.Equal(1, role.wingLv);
            // The items in this id range are checked to be gone after the upgrade.
            Assert.DoesNotContain(role.items, i => i.itemId >= 10094 && i.itemId <= 10096);

            Assert.True(game.host.Tap(Wing + "Back_Button"));
            Assert.True(game.WaitForText(Hero + "Grid/Wings/WingsLv", "Lv.1"), game.host.Screen());
            Assert.NotNull(game.host.Find("EquipWindow/MiddleWidget/HeroAnimation/SkeletonUtility-Root/root/WingAnimation"));
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>A asks its friend B for a friends' feather; B gives it on the friends screen's gift tab; A receives it
    /// there and refines the part that needs it. A heaven feather is not asked of friends.</summary>
    [Fact]
    public void A_friend_gives_the_feather_asked_for_and_it_refines_a_part()
    {
        using (var game = new Game())
        {
            // Role B is created on a separate connection, so it exists on the server before the
            // friendship is set up. That connection is disposed right away.
            using (TcpClient other = game.LogInElsewhere("featherB"))
                Game.Request(other, new LanveTo.C2G_CREATE_ROLE { name = "Bertram", career = 1, sex = 0 }, LanveTo.ProtoID.G2C_CREATE_RESP);
            Assert.True(game.EnterTown("featherA"), game.host.Screen());
            GameServer.Role a = game.World.Find("featherA"), b = game.World.Find("featherB");
            // The friendship is added on both roles, directly on the server and before either
            // client logs in.
            a.friends.Add(b.id);
            b.friends.Add(a.id);
            LogIn(game, "featherA");
            OpenWings(game);
            Assert.True(game.host.Tap(Wing + "Bottom2/Ask_Button1"));
            // Ask_Button1 is refused with this tip, which is why asking a friend is tried with
            // Ask_Button4 instead.
            Assert.True(Tipped(game, "This feather drops in the heaven."), game.host.Screen());
            Assert.True(game.host.Tap(Wing + "Bottom2/Ask_Button4"));
            Assert.True(game.WaitForText("WingAskWindow/Grid/Item(Clone)/Name", "Bertram"), game.host.Screen());
            Assert.Equal("0/5", game.Label("WingAskWindow/Times"));
            Assert.True(game.host.Tap("WingAskWindow/Grid/Item(Clone)/AskBtn"));
            Assert.True(game.WaitForText("WingAskWindow/Times", "1/5"), game.host.Screen());
            // Once B has been asked, B's row is removed from the ask list, so B cannot be asked
            // twice.
            Assert.Null(game.host.Find("WingAskWindow/Grid/Item(Clone)"));

            LogIn(game, "featherB");
            Assert.True(game.host.Tap("MainTownWindow/Buttons/Mehr"));
            Assert.True(game.host.WaitFor("FriendWindows/Tabs/Gift"), game.host.Screen());
            Assert.True(game.host.Tap("FriendWindows/Tabs/Gift"));
            Assert.True(game.host.WaitFor(Gift + "Scroll/Wrap/fitem0/ReplyBtn"), game.host.Screen());
            Assert.Equal(a.name, game.Label(Gift + "Scroll/Wrap/fitem0/Name"));
            Assert.True(game.host.Tap(Gift + "Scroll/Wrap/fitem0/ReplyBtn"));
            Assert.True(game.WaitForText(Gift + "Give", "Given today: 1/5"), game.host.Screen());
            // Once the only pending request has been answered, the gift list shows its empty
            // state.
            Assert.True(game.host.WaitFor(Gift + "NoGift"), game.host.Screen());

            LogIn(game, "featherA");
            Assert.True(game.host.Tap("MainTownWindow/Buttons/Mehr"));
            Assert.True(game.host.WaitFor("FriendWindows/Tabs/Gift"), game.host.Screen());
            Assert.True(game.host.Tap("FriendWindows/Tabs/Gift"));
            Assert.True(game.host.WaitFor(Gift + "Scroll/Wrap/fitem0/GetBtn"), game.host.Screen());
            Assert.True(game.host.Tap(Gift + "Scroll/Wrap/fitem0/GetBtn"));
            Assert.True(game.WaitForText(Gift + "Receive", "Received today: 1/5"), game.host.Screen());
            // Item 10097 should be in A's items, stack 1, straight after it is received.
            Assert.Contains(a.items, i => i.itemId == 10097 && i.stack == 1);
            Assert.True(game.host.Tap("FriendWindows/CloseBtn"));
            // Two frames pass so that the friends window is closed before the equip button is
            // tapped.
            game.host.Frames(2);
            OpenWings(game);
            Refine(game, 4);
            Assert.Equal(1, a.wingSigns[3]);
            Assert.DoesNotContain(a.items, i => i.itemId == 10097);
            Assert.Empty(game.host.Exceptions);
        }
    }
}
