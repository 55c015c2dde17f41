/*
 * Drives the arena screen from start to finish. A second connection first creates the role Rival
 * and requests its arena view. The player then enters town, opens the arena, beats Rival and sees
 * the two cup sprites swap. Next, the server-side arena rows are edited directly: clearing the
 * cooldown allows a refresh and a second win that changes no place. Zeroing the challenges and
 * refreshing again makes the next challenge end in a refusal tip. The helpers WaitLabel and Sprite
 * read the live UI by its hierarchy path.
 */
using System.Linq;
using System.Net.Sockets;
using LanveTo;
using Xunit;

public class ArenaTests
{
    /// <summary>
    /// Me is the path prefix of the player's rank icon and Foe the prefix of the first challenger
    /// entry (index 0), so every challenge below targets that top row.
    /// </summary>
    const string Me = "ArenaWindow/RoleInfoWidget/RoleInfoItem/Mercenary/RankIcon/", Foe = "ArenaWindow/ChallengerWidget/ChanllengerInfoItem0/";

    [Fact]
    public void A_won_challenge_swaps_the_places_and_with_no_challenges_left_the_arena_refuses()
    {
        using (var game = new Game())
        {
            // The rival's socket is disposed before the player logs in, but its role and arena
            // place stay in game.World for the rest of the test.
            using (TcpClient other = game.LogInElsewhere("arenarival"))
            {
                Game.Request(other, new C2G_CREATE_ROLE { name = "Rival", career = 1 }, ProtoID.G2C_CREATE_RESP);
                // Requesting the arena for the rival places it in the arena ahead of the player,
                // which is why the player starts with SilverCup and Rival with GoldCup.
                Game.Request(other, new C2W_ARENA(), ProtoID.W2C_ARENA);
            }
            Assert.True(game.EnterTown("arenaplayer"));
            Assert.True(game.host.Tap("MainTownWindow/Buildings/DieArena") && game.host.Tap("PVPEntrance/Arena"));
            WaitLabel(game, Foe + "NameLab", "Rival");
            Assert.Equal("SilverCup", Sprite(game, Me + "RankSprite"));
            Assert.Equal("GoldCup", Sprite(game, Foe + "RankSprite"));
            Assert.Equal("Challenges left: 5", game.Label("ArenaWindow/ChallengTimes"));

            Assert.True(game.host.Tap(Foe + "ChallengBtn"));
            Assert.True(game.host.WaitFor("ArenaSuccess/Text"), game.host.Screen());
            Assert.Equal("You rose to place 1 in the arena", game.Label("ArenaSuccess/Text"));
            Assert.True(game.host.Tap("ArenaSuccess/ConfirmBtn"));
            WaitLabel(game, Foe + "NameLab", "Rival");
            Assert.Equal("GoldCup", Sprite(game, Me + "RankSprite"));
            Assert.Equal("SilverCup", Sprite(game, Foe + "RankSprite"));
            // After the win the player owns arena row 0 and one of the five challenges is spent,
            // so arenaTimes drops from 5 to 4.
            Assert.Equal(4, game.World.arena[0].arenaTimes);

            // A won challenge that changes no place shows its result.
            game.World.arena[0].arenaCdEnd = 0;
            // The arenaCdEnd reset above clears the cooldown, so this refresh is answered and the
            // list is rebuilt.
            Assert.True(game.host.Tap("ArenaWindow/RefreshBtn"));
            WaitLabel(game, Foe + "NameLab", "Rival");
            // A few frames pass after the refreshed list shows before the challenge button is
            // tapped.
            game.host.Frames(5);
            Assert.True(game.host.Tap(Foe + "ChallengBtn"));
            Assert.True(game.host.WaitFor("EliteSuccess/Panel/CloseBtn"), game.host.Screen());
            Assert.True(game.host.Tap("EliteSuccess/Panel/CloseBtn"));
            // The player was already first, so beating Rival in second place leaves row 0
            // unchanged.
            Assert.Equal("arenaplayer", game.World.arena[0].account);

            // With no challenges left and no cooldown, the refresh shows 0 remaining and the next
            // tap is answered only by a tip; Rival still in row 1 proves no fight changed the
            // order.
            game.World.arena[0].arenaTimes = 0;
            game.World.arena[0].arenaCdEnd = 0;
            Assert.True(game.host.Tap("ArenaWindow/RefreshBtn"));
            WaitLabel(game, "ArenaWindow/ChallengTimes", "Challenges left: 0");
            Assert.True(game.host.Tap(Foe + "ChallengBtn"));
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("No challenges left today"));
            Assert.Equal("Rival", game.World.arena[1].name);
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>
    /// Finds the object at path and returns its UISprite's sprite name; the cup checks compare
    /// these names.
    /// </summary>
    static string Sprite(Game game, string path)
    {
        return game.host.Find(path).GetComponent<UISprite>().spriteName;
    }

    /// <summary>
    /// Fails the test with a dump of the current screen when the label never reaches the text.
    /// </summary>
    static void WaitLabel(Game game, string path, string text)
    {
        Assert.True(game.WaitForText(path, text), game.host.Screen());
    }

}
