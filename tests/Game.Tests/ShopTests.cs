using Xunit;

public class ShopTests
{
    private const string Goods = "EXShopWindow/Animation/Offset/Panel/NormalScrollView/Wrap/GroupPrefab(Clone)/Grid/";

    private static int InBag(short itemId)
    {
        return Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(itemId);
    }

    /// <summary>A new role has no gold: the free potion goes to the bag, the 500-gold scroll takes the not-enough-gold path.</summary>
    [Fact]
    public void The_shop_sells_its_goods_into_the_bag_for_their_price()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("shopper"));
            Assert.True(game.host.Tap("MainTownWindow/Buildings/Shop"));
            Assert.True(game.host.WaitFor(Goods + "ItemPrefab(Clone)[1]/BUY_Button"), game.host.Screen());
            Assert.Equal("Small Potion", game.Label(Goods + "ItemPrefab(Clone)/ItemTitle/Text"));
            Assert.Equal("0", game.Label(Goods + "ItemPrefab(Clone)/Price/Text"));
            Assert.Equal("Strength Scroll", game.Label(Goods + "ItemPrefab(Clone)[1]/ItemTitle/Text"));
            Assert.Equal("500", game.Label(Goods + "ItemPrefab(Clone)[1]/Price/Text"));
            Assert.Equal("0", game.Label("EXShopWindow/Animation/Offset/Panel/BottomPanel/CoinTitle/Text"));

            Assert.True(game.host.Tap(Goods + "ItemPrefab(Clone)/BUY_Button"));
            for (int i = 0; i < 300 && InBag(10301) == 0; i++)
                game.host.Frames(1);
            Assert.Equal(1, InBag(10301));

            Assert.True(game.host.Tap(Goods + "ItemPrefab(Clone)[1]/BUY_Button"));
            Assert.True(game.host.WaitFor("ConfirmBox/Type_OK_Cancel/Confirm"), game.host.Screen());
            Assert.Equal("You need more gold. Buy gold now?", game.Label("ConfirmBox/Content"));
            Assert.Equal(0, InBag(10302));
            Assert.Equal(0L, Singleton<GameData>.Instance.playerData.iGold);

            // The boost and pack tabs, with no goods of their kind, show empty lists.
            Assert.True(game.host.Tap("ConfirmBox/Type_OK_Cancel/Cancel"));
            Assert.True(game.host.Tap("EXShopWindow/Animation/Offset/Panel/TopPanel/TAB/Buff"));
            Assert.True(game.host.Tap("EXShopWindow/Animation/Offset/Panel/TopPanel/TAB/Pack"));
            game.host.Frames(5);
            Assert.Null(game.host.Find("EXShopWindow/Animation/Offset/Panel/PackScrollView/Wrap/GroupPrefab(Clone)/Grid/ItemPrefab(Clone)"));
            Assert.Empty(game.host.Exceptions);
        }
    }
}
