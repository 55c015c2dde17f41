/*
 * End-to-end test that drives the client through the guild screens against the test server and
 * checks what the client shows and holds in GameData. Server-side role fields are set directly
 * between taps. This shows that founding and donating are refused without the currency and go
 * through once the server's role has it. A restart against the same server lets a second role
 * find, join and fund the guild the first one made.
 */
using Xunit;

public class GuildTests
{
    const string Apply = "GuildApplyWindow/", Row = "GuildApplyWindow/List/Grid/ApplyGuildItem(Clone)/", Main = "GuildMainWindow/";

    /// <summary>
    /// Fails with the screen dump as its message if the label doesn't read text within
    /// WaitForText's default 300 frames.
    /// </summary>
    static void WaitLabel(Game game, string path, string text)
    {
        Assert.True(game.WaitForText(path, text), game.host.Screen());
    }

    /// <summary>Founding costs 100 diamonds (a new role has none: the diamond box); the guild shows in the
    /// next role's list, which joins it and sees both members, then signs in and donates gold (a new role has none: the gold box) to the guild's funds.</summary>
    [Fact]
    public void A_role_founds_a_guild_for_diamonds_and_another_joins_it()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("guildFounder"));
            // Read from the town head so that it can be compared later with the first member row
            // in the guild's member list.
            string founder = game.Label("MainTownWindow/Head/Name");
            Assert.True(game.host.Tap("MainTownWindow/Buildings/Association"));
            Assert.True(game.host.WaitFor(Apply + "CreateBtn"), game.host.Screen());
            Assert.True(game.host.Tap(Apply + "CreateBtn"));
            Assert.True(game.host.Type(Apply + "CreatePanel/NameInput", "Knights"));
            Assert.True(game.host.Tap(Apply + "CreatePanel/CreateConfirmBtn"));
            Assert.True(game.host.WaitFor("ConfirmBox/Type_OK_Cancel/Cancel"), game.host.Screen());
            Assert.Equal("You need more diamonds. Recharge now?", game.Label("ConfirmBox/Content"));
            Assert.True(game.host.Tap("ConfirmBox/Type_OK_Cancel/Cancel"));
            Assert.Null(game.host.Find("GuildMainWindow"));
            // Only the server's role is changed: 150 diamonds less the 100 founding cost leaves
            // the 50 checked below.
            game.World.Find("guildFounder").diamond = 150;
            Assert.True(game.host.Tap(Apply + "CreatePanel/CreateConfirmBtn"));
            Assert.True(game.host.WaitFor(Main + "Info/Name"), game.host.Screen());
            Assert.Equal("Knights", game.Label(Main + "Info/Name"));
            Assert.Equal("Lv.1", game.Label(Main + "Info/Lv"));
            Assert.Equal("1/20", game.Label(Main + "Info/Members"));
            Assert.Equal(50, Singleton<GameData>.Instance.playerData.iDiamond);

            // The server keeps running, so the guild founded above is still in the list for the
            // next role.
            game.Restart();
            Assert.True(game.EnterTown("guildJoiner"));
            string joiner = game.Label("MainTownWindow/Head/Name");
            Assert.True(game.host.Tap("MainTownWindow/Buildings/Association"));
            WaitLabel(game, Row + "Name", "Knights");
            Assert.Equal("1/20", game.Label(Row + "MemberCnt"));
            Assert.True(game.host.Tap(Row + "ApplyBtn"));
            WaitLabel(game, Main + "Info/Members", "2/20");
            // Waited for rather than read at once, since the member rows may come in after the
            // count.
            WaitLabel(game, Main + "Members/Grid/MemberStateItem(Clone)[1]/Name", joiner);
            Assert.Equal(founder, game.Label(Main + "Members/Grid/MemberStateItem(Clone)/Name"));
            Assert.Equal("Master", game.Label(Main + "Members/Grid/MemberStateItem(Clone)/Duty"));
            Assert.True(game.host.Tap(Main + "SignInBtn"));
            // One sign-in raises the funds from 0 to 100, and the button is then disabled.
            WaitLabel(game, Main + "Info/Fund", "100");
            Assert.False(game.host.Find(Main + "SignInBtn").GetComponent<UIButton>().isEnabled);

            const string gift = "GuildDonateWindow/Items/Item1/";
            Assert.True(game.host.Tap(Main + "DonateBtn"));
            Assert.True(game.host.WaitFor(gift + "DonateBtn"), game.host.Screen());
            Assert.Equal("1000", game.Label(gift + "MoneyCnt"));
            Assert.True(game.host.Tap(gift + "DonateBtn"));
            Assert.True(game.host.WaitFor("ConfirmBox/Type_OK_Cancel/Cancel"), game.host.Screen());
            Assert.Equal("You need more gold. Buy gold now?", game.Label("ConfirmBox/Content"));
            Assert.True(game.host.Tap("ConfirmBox/Type_OK_Cancel/Cancel"));
            // Exactly the 1000 that the donation costs, so the client's gold ends at 0 and the
            // funds rise by 100 to 200.
            game.World.Find("guildJoiner").gold = 1000;
            Assert.True(game.host.Tap(gift + "DonateBtn"));
            WaitLabel(game, Main + "Info/Fund", "200");
            Assert.Equal(0L, Singleton<GameData>.Instance.playerData.iGold);
            // The sign-in's 100 guild gold plus 10 from the donation.
            Assert.Equal(110, Singleton<GameData>.Instance.playerData.iGuideGold);
            Assert.Empty(game.host.Exceptions);
        }
    }
}
