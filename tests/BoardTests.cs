/*
 * Runs the Game scene through Play.Run with a script of wait, drag, click and show commands, often
 * from a save folder made by Play.Saved, and checks the text dumps the show commands leave.
 * Play.Text, Play.Board and Count read single values, the kind in each cell and matching line
 * counts out of a dump, and Shown(1) or Shown(2) picks the dump of a later show command. The last
 * test skips scripts and drives Engine with pointer events to watch the chain's line and markers.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Assets.Script;
using Assets.Script.Objects;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Board play in the Game scene, from known boards written in the game's save format.</summary>
    public class BoardTests
    {
        // Level 1 at full health: the seven swords lift EnemyProb over 49 once 18 tiles stand, so
        // the 19th tile placed, the gun in cell 12, comes as an enemy.
        internal const string EnemyInTheMiddle = "sssh h csssh csghh ccg+b hhg+b";

        // Coins in 0, 1, 4, 5, 10; a gun in 6; few swords, so no enemy comes.
        internal const string CoinCorner = "cchgc cg+sb cbh+g hsbg+ +hsbh";

        /// <summary>
        /// Counts dump lines holding, after any indent, nothing but a match of name, which is
        /// itself a regular expression: with ShieldCell\d+ a line "    ShieldCell3" counts, while a
        /// line that goes on with quoted text does not.
        /// </summary>
        internal static int Count(string shown, string name) => Regex.Matches(shown, "^ *" + name + "$", RegexOptions.Multiline).Count;

        [Fact]
        public void NewGameStartsAFullValidatedBoardAtZeroScoreLevelOneFullHealth()
        {
            Play play = Play.Run("Game", "wait 3;show");
            string shown = play.Shown();
            var board = Play.Board(shown);
            // The board must hold exactly cells 0 to 24 with one kind each, and the dump must have
            // 25 lines of a bare number under four spaces.
            Assert.Equal(Enumerable.Range(0, 25), board.Keys.OrderBy(cell => cell));
            Assert.All(board.Values, kinds => Assert.Single(kinds));
            Assert.Equal(25, Regex.Matches(shown, @"^    \d+$", RegexOptions.Multiline).Count);
            Assert.Equal("0", Play.Text(shown, "Score"));
            Assert.Equal("0", Play.Text(shown, "Coins"));
            Assert.Equal("1", Play.Text(shown, "Level"));
            Assert.Equal("100", Play.Text(shown, "Health"));
            // The game itself writes "globel Count 25" to standard output.
            Assert.Contains("globel Count 25", play.Output);
            Assert.Equal(string.Empty, play.Errors);
        }

        [Fact]
        public void ChainsStopAtTheEdgeAtAnotherKindAndOnMovingBackAndShortOnesChangeNothing()
        {
            string saved = Play.Saved(CoinCorner);
            // 4 → 5 wraps across the edge; 6 is a gun; moving back onto 0 undoes 1.
            Play play = Play.Run("Game", "wait 3;drag 4 5 10;wait 1;drag 0 1 6;wait 1;drag 0 1 0 5;wait 1;show;drag 0 1 5 0;wait 3;show Hud", saved);
            Assert.Equal("0", Play.Text(play.Shown(), "Coins"));
            Assert.Equal("0", Play.Text(play.Shown(), "Score"));
            Assert.Equal("coin", Play.Board(play.Shown())[4].Single());
            // A tile already in the chain is not taken twice: 0 1 5 0 is a chain of three.
            Assert.Equal("3", Play.Text(play.Shown(1), "Coins"));
            Assert.Equal("9", Play.Text(play.Shown(1), "Score"));
        }

        [Fact]
        public void EachChainPaysItsEffectWithBulletsCappedAtSix()
        {
            string saved = Play.Saved("bbbbb +++bb ccchh gghsc sghcs", health: 50);
            // On this board 5 to 7 are + tiles, 10 to 12 coins, 13, 14 and 17 hearts, and 0 to 4,
            // 8 and 9 bullets, so the drags are chains of three +, three coins, three hearts and
            // seven bullets.
            Play play = Play.Run("Game", "wait 3;drag 5 6 7;wait 3;drag 10 11 12;wait 3;drag 14 13 17;wait 3;drag 0 1 2 3 4 9 8;wait 4;show Hud", saved);
            string hud = play.Shown();
            // 56 is the saved 50 plus 6 from three hearts, and the 18 shield cells come from the
            // one chain of three + tiles.
            Assert.Equal("56", Play.Text(hud, "Health"));
            Assert.Equal("3", Play.Text(hud, "Coins"));
            Assert.Equal(18, Count(hud, @"ShieldCell\d+"));
            Assert.Equal("+6", Play.Text(hud, "Bullets"));
            Assert.Equal(6, Count(hud, "Bullet[1-6]"));
            // 48 fits sixteen chained tiles (3 + 3 + 3 + 7) at three points each, the same rate as
            // the 9 for three coins in the chain test.
            Assert.Equal("48", Play.Text(hud, "Score"));

            // Three more bullets chained as soon as the board is free, while the six icons still
            // appear: the count stays at six.
            Play again = Play.Run("Game", "wait 3;drag 0 1 2 3 4 9 8;wait 1.8;drag 20 21 22;wait 3;show Hud", Play.Saved("bbbbb chcbb gchgc h+gch bbb+g", health: 50));
            // The drag 1.8 seconds after the bullet chain comes while the six icons are still
            // appearing; it must not be refused with a "busy" line, yet Bullets stays at +6.
            Assert.DoesNotContain("busy", again.Output);
            Assert.Equal("+6", Play.Text(again.Shown(), "Bullets"));
        }

        [Fact]
        public void GunChainShootsEnemiesPayingTheirValueInBullets()
        {
            string saved = Play.Saved("sssss ssccc hhhhh ghccb gggbb");
            Play play = Play.Run("Game", "wait 3;show Grid;drag 19 24 23;wait 6;drag 20 21 22;wait 6;show Hud", saved);
            // The first dump, taken before any drag, already shows cell 15 as an enemy; drag 19 24
            // 23 is three bullets and drag 20 21 22 three guns.
            Assert.Equal("enime", Play.Board(play.Shown())[15].Single());
            Assert.Equal("+1", Play.Text(play.Shown(1), "Bullets"));
            Assert.Equal("28", Play.Text(play.Shown(1), "Score"));
        }

        [Fact]
        public void SwordChainKillsEnemiesShowsTheTalentAndFillsTheBarToTheNextLevel()
        {
            string saved = Play.Saved(EnemyInTheMiddle, bar: 20);
            Play play = Play.Run("Game", "wait 3;show Grid;drag 6 7 12 11;wait 1;show Talent;wait 6;show", saved);
            // Shown(0) is the grid before the drag, with the enemy in cell 12 inside the sword
            // chain 6 7 12 11. One second later the talent window reads "Good hunt", and with the
            // bar saved at 20 the kill lifts the game to level 2 and opens PowerWindow.
            Assert.Equal("enime", Play.Board(play.Shown())[12].Single());
            Assert.Contains("Talent4 \"Good hunt\"", play.Shown(1));
            string after = play.Shown(2);
            Assert.Equal("32", Play.Text(after, "Score"));
            Assert.Equal("2", Play.Text(after, "Level"));
            Assert.Contains("  PowerWindow", after);
        }

        [Fact]
        public void EnemiesLeftAttackTheShieldFirstThenHealth()
        {
            // At level 1 the enemy left by a chain that misses it takes 2 health; after drag 3 4 9
            // the shield takes the hit instead, and 6 shield cells are left.
            Play open = Play.Run("Game", "wait 3;drag 5 10 15;wait 6;show Hud", Play.Saved(EnemyInTheMiddle));
            Assert.Equal("98", Play.Text(open.Shown(), "Health"));
            Play shielded = Play.Run("Game", "wait 3;drag 3 4 9;wait 6;show Hud", Play.Saved(EnemyInTheMiddle));
            Assert.Equal("100", Play.Text(shielded.Shown(), "Health"));
            Assert.Equal(6, Count(shielded.Shown(), @"ShieldCell\d+"));

            // The whole shield fades out at the end of a break and shows again at the next one,
            // here an attack that the shield left by the first one holds.
            var ui = Play.Here<UIControl>("Game", "wait 3;drag 3 4 9;wait 6", Play.Saved(EnemyInTheMiddle));
            var whole = ui.allSheild.GetComponent<UnityEngine.UI.Image>();
            Assert.Equal(0f, whole.color.a);
            // Calling updateAttack(0, 0) and running 2.5 seconds must bring the whole shield back,
            // active and opaque.
            ui.updateAttack(0, 0);
            Engine.Run(2.5f);
            Assert.True(ui.allSheild.activeSelf);
            Assert.Equal(1f, whole.color.a);
        }

        [Fact]
        public void HealthAtZeroEndsTheGameWithScoreLevelAndButtons()
        {
            // Level 12 enemies are worth 4: the one left takes the last 4 health.
            Play play = Play.Run("Game", "wait 3;drag 5 10 15;wait 8;show;click Again;wait 4;show Hud", Play.Saved(EnemyInTheMiddle, health: 4, level: 12, score: 120));
            string shown = play.Shown(0);
            Assert.Equal("129", Play.Text(shown, "FinalScore"));
            Assert.Equal("12", Play.Text(shown, "Bounty"));
            Assert.Contains("    Again\n    Spread\n    GiveUp", shown);
            Assert.DoesNotContain("  Hud", shown);
            // The lost game is no longer the saved one: Again starts a new game.
            string again = play.Shown(1);
            Assert.Equal("100", Play.Text(again, "Health"));
            Assert.Equal("1", Play.Text(again, "Level"));
            Assert.Equal("0", Play.Text(again, "Score"));
        }

        [Fact]
        public void BoardWithNoChainIsReshuffled()
        {
            // Play.Kind reads the kind saved for a cell in this string; after four seconds at
            // least one of the 25 cells must hold something else.
            const string noChain = "cshg+ gbcsh +shbc bgc+s hs+gb";
            Play play = Play.Run("Game", "wait 4;show Grid", Play.Saved(noChain, health: 50));
            var board = Play.Board(play.Shown());
            Assert.Equal(25, board.Count);
            Assert.Contains(Enumerable.Range(0, 25), cell => board[cell].Single() != Play.Kind(noChain, cell));
        }

        [Fact]
        public void HintMarksAChainAfterIdling()
        {
            // There is no hint at 5 seconds but there is one by 8.8; a hint shows as a Hint(Clone)
            // entry in the HintGrid dump.
            Play play = Play.Run("Game", "wait 5;show HintGrid;wait 3.8;show HintGrid", Play.Saved(CoinCorner));
            Assert.DoesNotContain("Hint(Clone)", play.Shown(0));
            Assert.Contains("Hint(Clone)", play.Shown(1));
        }

        [Fact]
        public void LineAndMarkersFollowTheChainAndClearOnRelease()
        {
            // persistentDataPath reads GAME_DATA_DIR, so the game loads the saved CoinCorner board
            // from this folder.
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Play.Saved(CoinCorner));
            global::Player.Scenes.Register();
            Engine.Open("Game");
            Engine.Run(3);
            GameObject grid = Engine.Roots.Single(go => go.name == "Grid");
            Transform markers = Engine.Roots.Single(go => go.name == "Markers").transform;
            var line = Engine.Roots.Single(go => go.name == "Line").GetComponent<LineRenderer>();
            // Tiles are found by their MainObject.index, the cell number, not by child order under
            // Grid.
            GameObject Tile(int cell) => grid.transform.Cast<Transform>().Single(tile => tile.GetComponent<MainObject>().index == cell).gameObject;
            void Touch(int cell, bool press = false)
            {
                if (press)
                    Engine.PointerDown(Tile(cell));
                else
                    Engine.PointerMove(Tile(cell));
                // 0.06 seconds of frames lets the game act on each press or move before the next
                // one.
                Engine.Run(0.06f);
            }

            Touch(0, true);
            Touch(1);
            Touch(5);
            Assert.Equal(3, markers.childCount);
            Assert.Equal(3, line.positionCount);
            // The third line point sits on tile 5, the last cell touched.
            Assert.Equal(Tile(5).transform.position.x, line.GetPosition(2).x);
            // Touching 1 again steps back, so cell 5 leaves the chain along with its marker and
            // line point.
            Touch(1);
            Assert.Equal(2, markers.childCount);
            Assert.Equal(2, line.positionCount);
            Engine.PointerUp();
            Engine.Run(0.06f);
            Assert.Equal(0, markers.childCount);
            // On release the markers are gone and the line's first point is parked at (1000, 1000,
            // 0).
            Assert.Equal(new Vector3(1000, 1000, 0), line.GetPosition(0));
        }
    }
}
