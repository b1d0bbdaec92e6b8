/*
 * Each test starts the player as a separate process through Play.Run and reads what each show
 * command printed with Shown(n), counted from 0 in the order the shows ran. A run without a data
 * directory gets a fresh empty one. Passing the directory from Play.Saved or from an earlier run
 * carries that saved game into the new process. Waits of 3 to 4 seconds let the intro or a scene
 * change finish before the next click.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>Main menu, tutorial, guide, settings footer, save and continue.</summary>
    public class MenuTests
    {
        [Fact]
        public void IntroShowsTheButtonsAndContinueOnlyWithASavedGame()
        {
            // The first show runs before any wait, while the intro still plays; the second runs
            // after 3.5 seconds.
            Play fresh = Play.Run("Mainmenu", "show;wait 3.5;show");
            Assert.DoesNotContain("NewBorn", fresh.Shown(0));
            Assert.Contains("  NewBorn\n  Guide\n  HallOfFame\n", fresh.Shown(1));
            Assert.DoesNotContain("Continue", fresh.Shown(1));
            // Play.Saved writes Born and Begin into PlayerPrefs.json, and that saved game is what
            // puts Continue above NewBorn.
            Assert.Contains("  Continue\n  NewBorn\n", Play.Run("Mainmenu", "wait 3.5;show", Play.Saved(BoardTests.CoinCorner)).Shown());
        }

        [Fact]
        public void LightningFlashes()
        {
            Play play = Play.Run("Mainmenu", string.Concat(Enumerable.Repeat("wait 0.1;show Lightning;", 80)));
            // Eighty rounds of 0.1 seconds cover eight seconds; the test passes if at least one of
            // the 80 shows printed the Lightning object rather than a not-shown message.
            Assert.Contains(Enumerable.Range(0, 80), i => play.Shown(i).StartsWith("show Lightning\nLightning"));
        }

        [Fact]
        public void QuitDialogStaysOnNoAndQuitsOnYes()
        {
            Play play = Play.Run("Mainmenu", "wait 3.5;click Quit;wait 1;show QuitDialog;click QuitNo;wait 1;show QuitDialog;click Quit;wait 1;click QuitYes;wait 1;show");
            Assert.Contains("QuitYes", play.Shown(0));
            Assert.Contains("is not shown", play.Shown(1));
            Assert.EndsWith("Application.Quit\n", play.Output);
        }

        [Fact]
        public void NewBornGoesStraightToTheGameOnceBringItOnEndedTheTutorial()
        {
            // Both runs share one data directory, so the second process sees what the tutorial run
            // stored.
            string data = Play.NewDataDir();
            Play tutorial = Play.Run("Mainmenu", "wait 3.5;click NewBorn;wait 3;show;click BringItOn;wait 0.1;show", data);
            Assert.StartsWith("show\nscene Tutorial", tutorial.Shown(0));
            Assert.StartsWith("show\nscene Game", tutorial.Shown(1));
            Assert.StartsWith("show\nscene Game", Play.Run("Mainmenu", "wait 3.5;click NewBorn;wait 3;show", data).Shown());
        }

        [Fact]
        public void TutorialAndGuideButtonsChangeScenesWithoutSaving()
        {
            Play play = Play.Run("Guidence", "click Tutorial;wait 3;click TutorialMainMenu;wait 3.5;show;click Guide;wait 3;click MainMenu;wait 0.1;show");
            Assert.StartsWith("show\nscene Mainmenu", play.Shown(0));
            Assert.DoesNotContain("Continue", play.Shown(0));
            Assert.StartsWith("show\nscene Mainmenu", play.Shown(1));
            // Each typed command is echoed after "> ", and no message such as a hidden-button
            // report sits between these three, so each click was accepted.
            Assert.Contains("> click Guide\n> wait 3\n> click MainMenu", play.Output);
        }

        [Fact]
        public void FooterOpensTogglesSoundAndVibrationForTheNextSceneAndAsksBeforeExit()
        {
            // Show indexes: 0 footer open, 1 settings after both toggles, 2 exit dialog, 3 footer
            // closed, 4 main menu, 5 settings again in the continued game, which must still read
            // Off.
            Play play = Play.Run("Game", "wait 1;click FooterOpen;wait 1;show FooterHost;click Settings;click Sound;click Vibrate;wait 1;show SettingsPanel;"
                + "click Exit;show FooterHost;click ExitNo;click FooterClose;wait 1;show FooterHost;click MainMenu;wait 4;show;click Continue;wait 3;click FooterOpen;wait 1;click Settings;wait 1;show SettingsPanel;click Exit;click ExitYes;show");
            Assert.Contains("  FooterClose\n", play.Shown(0));
            Assert.DoesNotContain("FooterOpen\n", play.Shown(0));
            Assert.Contains("Sound\n    Off \"sound off\"\n  Vibrate\n    Off \"vibrate off\"", play.Shown(1));
            Assert.Contains("ExitDialog", play.Shown(2));
            Assert.DoesNotContain("  Footer\n", play.Shown(2));
            Assert.Contains("  FooterOpen\n", play.Shown(3));
            Assert.DoesNotContain("ExitDialog", play.Shown(3));
            Assert.DoesNotContain("Music", play.Shown(4));
            Assert.Contains("Sound\n    Off \"sound off\"\n  Vibrate\n    Off \"vibrate off\"", play.Shown(5));
            Assert.EndsWith("Application.Quit\n", play.Output);
        }

        [Fact]
        public void MainMenuButtonSavesTheGameAndContinueRestoresItAfterARestart()
        {
            string data = Play.Saved(BoardTests.CoinCorner, health: 90, coins: 7, score: 50);
            Play first = Play.Run("Game", "wait 3;drag 0 1 5;wait 3;show;click MainMenu;wait 2;show", data);
            Assert.StartsWith("show\nscene Mainmenu", first.Shown(1));
            Play again = Play.Run("Mainmenu", "wait 3;click Continue;wait 4;show", data);
            foreach (string figure in new[] { "Score", "Coins", "Health", "Level" })
                Assert.Equal(Play.Text(first.Shown(0), figure), Play.Text(again.Shown(), figure));
            // Both runs read 10 coins against the 7 saved, so the drag earned 3 and the MainMenu
            // click wrote the new total over what Play.Saved stored.
            Assert.Equal("10", Play.Text(again.Shown(), "Coins"));
            var saved = Play.Board(first.Shown(0));
            var restored = Play.Board(again.Shown());
            // Indexing saved[cell] throws for a cell without tiles, so this also requires all 25
            // cells in both boards.
            Assert.All(Enumerable.Range(0, 25), cell => Assert.Equal(saved[cell], restored[cell]));
        }
    }
}
