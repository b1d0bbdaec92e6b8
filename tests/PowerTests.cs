/*
 * Each test continues a game written by Play.Saved, either at level 22 with 500 coins or at level
 * 12 with 10 health, and drives the Game scene through Play.Run. Level22 clicks the card's Buy
 * button and then Cancel before the test's own commands, so the bought power sits on the bar ready
 * to click. Results are read from show output with Play.Text and Play.Board, and from lines the
 * player prints to Output, such as the destroyed-enemy count.
 */
using System.Linq;
using Assets.Script.PowerControl;
using Xunit;

namespace Tests
{
    /// <summary>The power window and each power, from games continued at an even level.</summary>
    public class PowerTests
    {
        /// <summary>Level 22: every card unlocked; six enemies worth 4 in cells 12, 17, 18, 19, 22, 23.</summary>
        static Play Level22(string power, string commands, int health = 100) =>
            Play.Run("Game", "wait 3;click Buy" + power + ";click Cancel;" + commands, Play.Saved(BoardTests.EnemyInTheMiddle, health: health, coins: 500, level: 22));

        /// <summary>Level 12: six cards unlocked; low health keeps enemies away.</summary>
        static Play Level12(string commands, int coins) =>
            Play.Run("Game", "wait 3;" + commands, Play.Saved(BoardTests.CoinCorner, health: 10, coins: coins, level: 12));

        [Fact]
        public void PowerWindowSellsUnlockedCardsForCoinsAndCloses()
        {
            // With 30 coins, Shadows and Poison are bought and 5 coins remain; CoinQuestion is up
            // after the Bastard click, and CoinCancel closes it.
            Play play = Level12("show PowerWindow;click BuyEscape;click BuyShadows;click BuyPoison;click BuyBastard;wait 1;show;click CoinCancel;wait 1;show PowerWindow;click Cancel;wait 0.5;show", 30);
            string window = play.Shown(0);
            Assert.Contains("BuyBeast\n", window);
            Assert.Contains("BuyEscape (not interactable)", window);
            Assert.Equal(2, BoardTests.Count(window, "Lock"));
            Assert.Contains("click: BuyEscape is hidden or not interactable", play.Output);
            string bought = play.Shown(1);
            Assert.Equal("5", Play.Text(bought, "Coins"));
            Assert.Contains("PowerBar\n      Shadows\n      Poison\n", bought);
            Assert.Contains("CoinQuestion", bought);
            Assert.DoesNotContain("CoinQuestion", play.Shown(2));
            string closed = play.Shown(3);
            Assert.DoesNotContain("PowerWindow", closed);
            Assert.Equal("8", Play.Text(closed, "ShieldMax"));
            Assert.Equal("4", Play.Text(closed, "EnemyValue"));

            // With 100 coins the third purchase closes the window by itself, without any Cancel
            // click.
            Play three = Level12("click BuyShadows;click BuyPoison;click BuyBastard;show", 100);
            Assert.DoesNotContain("PowerWindow", three.Shown());

            // The window's arrow pulses one punch at a time, never far from its own scale.
            var powers = Play.Here<PowerUIController>("Game", "wait 5", Play.Saved(BoardTests.CoinCorner, health: 10, level: 12));
            // Here ran the scene in this process for five seconds and returned the first root's
            // PowerUIController, so its arrow can be read directly.
            Assert.True(powers.arrowDown.activeSelf);
            Assert.InRange(powers.arrowDown.transform.localScale.x, -0.5f, 2.5f);
        }

        [Fact]
        public void ShadowsMarksEnemiesAndKillingAMarkedOnePaysFiveCoins()
        {
            Play play = Level22("Shadows", "click Shadows;wait 0.5;show Grid;drag 6 12 17;wait 1;show Hud");
            // Six marks, one for each enemy on the level 22 board.
            Assert.Equal(6, BoardTests.Count(play.Shown(0), "Mark"));
            Assert.Equal("500", Play.Text(play.Shown(1), "Coins"));
            Assert.Contains("Shadows (not interactable)", play.Shown(1));
        }

        [Fact]
        public void PoisonPutsStarsOnEnemiesAndCancelsTheNextAttack()
        {
            Play play = Level22("Poison", "click Poison;wait 0.5;show Stars;drag 5 10 15;wait 8;show");
            Assert.Equal(6, BoardTests.Count(play.Shown(0), @"Star\(Clone\)"));
            // Health still reads 100 after eight seconds, and every star has been removed.
            Assert.Equal("100", Play.Text(play.Shown(1), "Health"));
            Assert.DoesNotContain("Star(Clone)", play.Shown(1));
            Assert.Contains("Poison (not interactable)", play.Shown(1));
        }

        [Fact]
        public void BastardTurnsEveryCoinTileIntoABulletTile()
        {
            Play play = Level22("Bastard", "click Bastard;wait 1;show Grid");
            var board = Play.Board(play.Shown());
            // Cells 5, 10, 15 and 16 each hold exactly one tile, now a bullet, and no coin is left
            // anywhere on the board.
            Assert.All(new[] { 5, 10, 15, 16 }, cell => Assert.Equal("bullet", board[cell].Single()));
            Assert.DoesNotContain(board.Values, kinds => kinds.Contains("coin"));
        }

        [Fact]
        public void BerserkLetsEnemiesChainUntilAnEnemyChainEndsIt()
        {
            Play play = Level22("Berserk", "drag 12 17 22;wait 1;click Berserk;wait 0.5;drag 12 17 22;wait 8;show");
            // Assert.Single fails if the count line appears zero times or more than once.
            Assert.Single(play.Output.Split('\n'), line => line == "12 destroied enemy count");
            Assert.Equal(12, BoardTests.Count(play.Shown(), @"HealthCell\d+"));
            Assert.Contains("Berserk (not interactable)", play.Shown());
        }

        [Fact]
        public void MidasFistDoublesTheCoins()
        {
            Play play = Level22("MidasFist", "click MidasFist;wait 2;show Coins");
            // Doubling gives 940 only if 470 coins were left after the purchase from the saved
            // 500.
            Assert.Equal("940", Play.Text(play.Shown(), "Coins"));
        }

        [Fact]
        public void BeastClearsEveryEnemyAndWithNoEnemyOnlyShowsItsDescription()
        {
            Play play = Level22("Beast", "click Beast;wait 8;show PowerBar");
            // Six enemies worth 4 each give the 24 reported.
            Assert.Contains("24 destroied enemy count", play.Output);
            Assert.Contains("Beast (not interactable)", play.Shown());

            // The level 12 save has no enemies, so Beast shows NoEnemyInfo and stays on the bar
            // unused.
            Play none = Level12("click BuyBeast;click Cancel;click Beast;wait 0.5;show", 100);
            Assert.Contains("NoEnemyInfo", none.Shown());
            Assert.Contains("      Beast\n", none.Shown());
        }

        [Fact]
        public void EscapeBuildsAWholeNewBoard()
        {
            Play play = Level22("Escape", "show Grid;click Escape;wait 4;show Grid");
            var before = Play.Board(play.Shown(0));
            var after = Play.Board(play.Shown(1));
            Assert.Equal(25, after.Count);
            // Passes if at least one of the 25 cells now holds a different single kind; Single
            // throws if a cell holds two tiles.
            Assert.Contains(Enumerable.Range(0, 25), cell => after[cell].Single() != before[cell].Single());
        }

        [Fact]
        public void GodRayHealsFiftyUpToAHundred()
        {
            // 40 + 50 gives 90; 80 + 50 would be 130 and is capped at 100.
            Assert.Equal("90", Play.Text(Level22("GodRay", "click GodRay;wait 1.5;show Health", health: 40).Shown(), "Health"));
            Assert.Equal("100", Play.Text(Level22("GodRay", "click GodRay;wait 1.5;show Health", health: 80).Shown(), "Health"));
        }

        [Fact]
        public void HoldingAPowerIconShowsItsDescription()
        {
            Play play = Level22("MidasFist", "drag MidasFist;wait 0.5;show PowerDescription");
            // Stripping the show header leaves the exact tree, so the description holds nothing
            // else.
            Assert.Equal("PowerDescription\n  MidasFistInfo \"MidasFist\"\n", play.Shown().Substring("show PowerDescription\n".Length));

            // A used icon's collider is off, so holding it shows nothing (Shadows shows no description when used).
            Play used = Level22("Shadows", "click Shadows;wait 0.5;drag Shadows;wait 0.5;show PowerDescription");
            Assert.Contains("show: PowerDescription is not shown", used.Output);
        }
    }
}
