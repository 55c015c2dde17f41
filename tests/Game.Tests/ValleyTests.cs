/*
 * Drives the valley battle from sign-up to result by moving a clock the test controls and checking
 * the screens at each step. A rival role is made and signed up on a separate connection first, and
 * only then does the player sign up through the UI. The server's valley clock is then moved to
 * 20:05 and later to 22:30. After each move the test reads the rank list, the round history, the
 * camp scores and finally the winning camp.
 */
using System;
using System.Net.Sockets;
using LanveTo;
using Xunit;

public class ValleyTests
{
    const string Win = "ValleyBattleField/";

    /// <summary>At 9:00 the rival signs up first (light camp), the player second (dark camp); by 20:05 three
    /// rounds are fought, each lost to the rival (equal scores: the first signed up wins); after 22:00 the light camp has won.</summary>
    [Fact]
    public void Signed_up_roles_fight_the_other_camp_in_rounds_and_the_rank_lists_their_wins()
    {
        using (var game = new Game())
        {
            DateTime day = DateTime.UtcNow.Date;
            // day is today's UTC midnight, so the server sees 9:00 until valleyClock is swapped
            // again.
            game.World.valleyClock = () => day.AddHours(9);
            // The rival must sign up before the player does, because the first to sign up joins
            // the light camp and also wins every round with equal scores.
            using (TcpClient other = game.LogInElsewhere("valleyrival"))
            {
                Game.Request(other, new C2G_CREATE_ROLE { name = "Rival", career = 1 }, ProtoID.G2C_CREATE_RESP);
                Game.Request(other, new C2W_VALLEY_SIGN_UP(), ProtoID.W2C_VALLEY_SIGN_UP);
            }
            Assert.True(game.EnterTown("valleyplayer"));
            Assert.True(game.host.Tap("MainTownWindow/Buildings/DieArena") && game.host.Tap("PVPEntrance/Valley"));
            Assert.True(game.WaitForText(Win + "SignUp/BtnSignUp/Label", "Sign up"), game.host.Screen());
            Assert.True(game.host.Tap(Win + "SignUp/BtnSignUp"));
            Assert.True(game.WaitForText(Win + "SignUp/BtnSignUp/Label", "Signed up"), game.host.Screen());
            Assert.Equal("You fight for the dark camp", game.Label(Win + "MidIntroduction"));

            game.World.valleyClock = () => day.AddHours(20).AddMinutes(5);
            Assert.True(game.host.Tap(Win + "BtnRank"));
            Assert.True(game.WaitForText("ValleyRank/Grid/ValleyRankItem/Name", "Rival"), game.host.Screen());
            Assert.Equal("3", game.Label("ValleyRank/Grid/ValleyRankItem/Win"));
            // Index [1] is the second rank row, so it is the player here.
            Assert.Equal("No.2", game.Label("ValleyRank/Grid/ValleyRankItem[1]/Rank"));
            Assert.Equal("0", game.Label("ValleyRank/Grid/ValleyRankItem[1]/Win"));
            Assert.True(game.host.Tap("ValleyRank/CloseBtn"));
            Assert.True(game.WaitForText(Win + "Other/StatusHint", "The battle is on"), game.host.Screen());
            Assert.Equal("Lost to Rival", game.Label(Win + "Rounds/Scroll/Grid/ValleyBattleItem[2]/Content"));
            Assert.Equal("Light camp: 3", game.Label(Win + "Top/Light"));
            Assert.Equal("Your wins: 0", game.Label(Win + "Top/WinCount"));

            game.World.valleyClock = () => day.AddHours(22).AddMinutes(30);
            // The rank window is opened and then closed again so that the valley window is read
            // after the clock has passed 22:00.
            Assert.True(game.host.Tap(Win + "BtnRank") && game.host.WaitFor("ValleyRank/CloseBtn") && game.host.Tap("ValleyRank/CloseBtn"));
            Assert.True(game.WaitForText(Win + "Completed/WinCamp", "The light camp won"), game.host.Screen());
            Assert.Equal(58, game.World.FindByName("Rival").valleyWins);
            Assert.Empty(game.host.Exceptions);
        }
    }
}
