/*
 * Seeds the server role with one item 10301 and 100 diamonds after its first login. It then
 * restarts the client, so the next login loads them. The bag is driven through a potion's detail
 * window (closed, reopened, then used) and two capacity expansions, the second failing for lack of
 * diamonds. Until polls a condition once a frame, and the two constants hold the UI paths of the
 * bag window and its first consumable cell.
 */
using Xunit;

public class BagTests
{
    /// <summary>
    /// Cell is the icon button of the first cloned consumable cell in the item tab's grid; only one
    /// consumable is held, so it is the potion.
    /// </summary>
    private const string Pack = "PackWindow/", Cell = "PackWindow/ItemContain/ItemWidget/ScrollView/Grid/PackConsumeItem(Clone)/Cover/IconBtn";

    /// <summary>
    /// Advances one frame per failed check for at most 300 frames, then evaluates done once more,
    /// so a condition met on the last frame still counts and false means it never held.
    /// </summary>
    private static bool Until(Game game, System.Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++)
            game.host.Frames(1);
        return done();
    }

    /// <summary>A potion's detail closes back to the bag; used from its detail window it pays its R2CfgGift row; one expansion costs 100 diamonds, the next one lacks them.</summary>
    [Fact]
    public void The_bag_uses_a_potion_and_expands_for_diamonds()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("bagger"));
            var role = game.World.Find("bagger");
            role.items.Add(new LanveTo.INFO_ITEM { itemGuid = game.World.NewGuid(), itemId = 10301, stack = 1 });
            role.diamond = 100;
            // The role's items and diamonds were changed on the server after login; restarting and
            // logging in again makes the client load them.
            game.Restart();
            Assert.True(game.LogIn("bagger") && game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
            // The bag reply sets capcity to 50; waiting for it keeps the bag count below from
            // being read before the reply.
            Assert.True(Until(game, () => Singleton<GameData>.Instance.capcity == 50), "the bag's reply did not come");
            Assert.True(game.host.Tap("MainWindow/Common/PackBtn"));
            Assert.True(game.WaitForText(Pack + "EquipContain/EquipWidget/BagBg/Num", "0/50"), game.host.Screen());

            Assert.True(game.host.Tap(Pack + "Tabs/ItemTab"));
            Assert.True(game.host.WaitFor(Cell), game.host.Screen());
            Assert.True(game.host.Tap(Cell));
            Assert.True(game.host.WaitFor("GoodsDetailWindow/Type5/Type5Use"), game.host.Screen());
            Assert.Equal("Small Potion", game.Label("GoodsDetailWindow/Center1/NameNum"));
            Assert.True(game.host.Tap("GoodsDetailWindow/CloseBtn"));
            // The cell is tapped again only once the previous detail window has gone, so the tap
            // opens a fresh detail.
            Assert.True(Until(game, () => game.host.Find("GoodsDetailWindow") == null) && game.host.Tap(Cell), game.host.Screen());
            Assert.True(game.host.WaitFor("GoodsDetailWindow/Type5/Type5Use"), game.host.Screen());
            Assert.True(game.host.Tap("GoodsDetailWindow/Type5/Type5Use"));
            Assert.True(game.host.WaitFor("GoodsGetWindow/Type2/Contain/Scroll View/Gird/RewardItemPrefab(Clone)"), game.host.Screen());
            Assert.True(Until(game, () => game.host.Find("GoodsDetailWindow") == null), game.host.Screen());
            // Using the potion pays 20 gold to the client and 50 experience to the server role,
            // and removes its only stack from the items list.
            Assert.Equal(20L, Singleton<GameData>.Instance.playerData.iGold);
            Assert.Equal(50L, role.expr);
            Assert.Empty(role.items);

            Assert.True(game.host.Tap(Pack + "AddBtn"));
            Assert.True(game.host.WaitFor("CommonPopWindow/Type3/Type3Confirm"), game.host.Screen());
            Assert.Contains("15 expansions", game.Label("CommonPopWindow/Type3/Instruction1"));
            Assert.True(game.host.Tap("CommonPopWindow/Type3/Type3Confirm"));
            // One expansion raises capacity from 50 to 60 and spends all 100 diamonds, leaving
            // role.diamond at 0.
            Assert.True(Until(game, () => Singleton<GameData>.Instance.capcity == 60), game.host.Screen());
            Assert.True(game.host.Tap(Pack + "Tabs/EquipTab"));
            Assert.True(Until(game, () => game.host.Find(Pack + "EquipContain") != null));
            Assert.Equal("0/60", game.Label(Pack + "EquipContain/EquipWidget/BagBg/Num"));
            Assert.Equal(0, role.diamond);

            Assert.True(game.host.Tap(Pack + "AddBtn"));
            Assert.True(game.host.WaitFor("CommonPopWindow/Type3/Type3Confirm"), game.host.Screen());
            Assert.True(game.host.Tap("CommonPopWindow/Type3/Type3Confirm"));
            // With 0 diamonds the second confirm ends in the recharge prompt, and bagCapacity
            // stays at 60.
            Assert.True(game.host.WaitFor("ConfirmBox/Type_OK_Cancel/Confirm"), game.host.Screen());
            Assert.Equal("You need more diamonds. Recharge now?", game.Label("ConfirmBox/Content"));
            Assert.Equal(60, role.bagCapacity);
            Assert.Empty(game.host.Exceptions);
        }
    }
}
