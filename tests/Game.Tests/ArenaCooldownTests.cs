/*
 * One end-to-end test. A second connection from LogInElsewhere creates the role Rival and requests
 * the arena, and the client then finds that role in its challenger list and challenges it. The
 * test checks the cooldown countdown, a clear refused for lack of diamonds, a paid clear and a
 * bought challenge, both in the UI and in the server role's fields. Diamonds are set directly on
 * the server role, so the balances trace 300 − 100 = 200, then 200 − 50 = 150.
 */
using System.Net.Sockets;
using LanveTo;
using Xunit;

public class ArenaCooldownTests
{
    /// <summary>A challenge starts a ten-minute cooldown; clearing it costs 100 diamonds (refused without them), a bought challenge 50.</summary>
    [Fact]
    public void A_challenge_starts_a_cooldown_that_diamonds_clear_and_challenges_are_bought()
    {
        using (var game = new Game())
        {
            // The rival's connection is disposed once its requests are answered; the rest of the
            // test only needs its role on the server.
            using (TcpClient other = game.LogInElsewhere("cdrival"))
            {
                Game.Request(other, new C2G_CREATE_ROLE { name = "Rival", career = 1 }, ProtoID.G2C_CREATE_RESP);
                Game.Request(other, new C2W_ARENA(), ProtoID.W2C_ARENA);
            }
            Assert.True(game.EnterTown("cdplayer"));
            GameServer.Role me = game.World.Find("cdplayer");
            Assert.True(game.host.Tap("MainTownWindow/Buildings/DieArena") && game.host.Tap("PVPEntrance/Arena"));
            Assert.True(game.WaitForText("ArenaWindow/ChallengerWidget/ChanllengerInfoItem0/NameLab", "Rival"), game.host.Screen());
            Assert.True(game.host.Tap("ArenaWindow/ChallengerWidget/ChanllengerInfoItem0/ChallengBtn"));
            Assert.True(game.host.WaitFor("ArenaSuccess/ConfirmBtn"), game.host.Screen());
            Assert.True(game.host.Tap("ArenaSuccess/ConfirmBtn") && game.host.WaitFor("ArenaWindow/ChallengTimes"));
            // The countdown text may not be there at once, so this polls for up to 300 frames
            // until a ten-minute cooldown shows it has started ticking (00:09:xx).
            for (int i = 0; i < 300 && !game.Label("ArenaWindow/ChallengTimes").StartsWith("Next challenge in 00:09:"); i++)
                game.host.Frames(1);
            Assert.StartsWith("Next challenge in 00:09:", game.Label("ArenaWindow/ChallengTimes"));
            // While the cooldown runs, the buy-challenge button is absent; it appears only once
            // the cooldown is cleared.
            Assert.Null(game.host.Find("ArenaWindow/BuyTimeBtn"));

            Assert.True(game.host.Tap("ArenaWindow/BuyCDBtn"));
            Assert.True(game.WaitForText("ConfirmBox/Content", "Clear the cooldown?"), game.host.Screen());
            Assert.Equal("x100", game.Label("ConfirmBox/Icon/IconTips"));
            Assert.True(game.host.Tap("ConfirmBox/Type_OK_Cancel/Confirm"));
            Assert.True(game.WaitForText("ConfirmBox/Content", "You need more diamonds. Recharge now?"), game.host.Screen());
            Assert.True(game.host.Tap("ConfirmBox/Type_OK_Cancel/Cancel"));
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("Not enough diamonds."));
            // The refused clear leaves the server's cooldown end time set.
            Assert.True(me.arenaCdEnd > 0);

            me.diamond = 300;
            Assert.True(game.host.Tap("ArenaWindow/BuyCDBtn"));
            Assert.True(game.WaitForText("ConfirmBox/Content", "Clear the cooldown?"), game.host.Screen());
            Assert.True(game.host.Tap("ConfirmBox/Type_OK_Cancel/Confirm"));
            // Clearing the cooldown shows 4 challenges left; buying one raises that to 5, and
            // arenaBuys counts the purchase.
            Assert.True(game.WaitForText("ArenaWindow/ChallengTimes", "Challenges left: 4"), game.host.Screen());
            Assert.NotNull(game.host.Find("ArenaWindow/BuyTimeBtn"));
            Assert.Equal(200, me.diamond);

            Assert.True(game.host.Tap("ArenaWindow/BuyTimeBtn"));
            Assert.True(game.WaitForText("ConfirmBox/Content", "Buy one more challenge?"), game.host.Screen());
            Assert.Equal("x50", game.Label("ConfirmBox/Icon/IconTips"));
            Assert.True(game.host.Tap("ConfirmBox/Type_OK_Cancel/Confirm"));
            Assert.True(game.WaitForText("ArenaWindow/ChallengTimes", "Challenges left: 5"), game.host.Screen());
            Assert.Equal(150, me.diamond);
            Assert.Equal(1, me.arenaBuys);
            Assert.Empty(game.host.Exceptions);
        }
    }
}
