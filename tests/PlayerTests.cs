/*
 * A fresh main menu run through NewBorn reaches the tutorial, whose board must fill cells 0 to 24
 * with one tile each while nothing reaches standard error.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class PlayerTests
    {
        [Fact]
        public void NewBornAfterTheIntroOpensTheTutorialWithOneTileInEachCell()
        {
            Play play = Play.Run("Mainmenu", "wait 3.5;click NewBorn;wait 4;show");
            Assert.StartsWith("show\nscene Tutorial", play.Shown());
            var board = Play.Board(play.Shown());
            Assert.Equal(Enumerable.Range(0, 25), board.Keys.OrderBy(cell => cell));
            Assert.All(board.Values, kinds => Assert.Single(kinds));
            Assert.Equal(string.Empty, play.Errors);
        }
    }
}
