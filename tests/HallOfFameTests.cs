/*
 * Starts the game server, GameServer.dll, as a child process for each test and checks the hall of
 * fame and score posting against it. The constructor waits for the server's first output line,
 * which must announce that it is listening, before any request is sent; Dispose kills the process
 * and waits for it to exit. Post sends form-encoded calls under the v1 base address with the token
 * as a raw Authorization header. Play.Run's user argument names the signed-in player, and with
 * none the sign-in is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using Xunit;

namespace Tests
{
    /// <summary>The hall of fame and score posting, against the server stand-in.</summary>
    public class HallOfFameTests : IDisposable
    {
        readonly Process server;
        readonly HttpClient http = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:4000/v1/") };

        public HallOfFameTests()
        {
            server = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "GameServer.dll") + "\"") { RedirectStandardOutput = true });
            Assert.StartsWith("game server stand-in listening", server.StandardOutput.ReadLine());
        }

        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
        }

        string Post(string call, Dictionary<string, string> form, string token = null)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, call) { Content = new FormUrlEncodedContent(form) };
            request.Headers.TryAddWithoutValidation("Authorization", token);
            // Send blocks until the reply arrives, and the body comes back as text whatever the
            // status.
            return http.Send(request).Content.ReadAsStringAsync().Result;
        }

        [Fact]
        public void SignedInUserSeesTheTopScoresAndOwnScoreAndRank()
        {
            string registered = Post("register", new Dictionary<string, string> { ["userID"] = "max", ["userNickName"] = "Maximiliano" });
            // register answers with JSON holding a token, which updateScore then takes as its
            // Authorization header.
            string token = Newtonsoft.Json.Linq.JObject.Parse(registered)["token"].ToString();
            Post("updateScore", new Dictionary<string, string> { ["score"] = "300" }, token);

            Play play = Play.Run("HallOfFame", "wait 1;show", user: "Alice Hunter");
            string shown = play.Shown();
            // Names are cut in the table: "Maximiliano" shows as "1.Maximil" and "Alice Hunter" as
            // "2.Alice". Alice has never scored, so she ranks second with 0.
            Assert.Equal("1.Maximil", Play.Text(shown, "Name1"));
            Assert.Equal("300", Play.Text(shown, "Score1"));
            Assert.Equal("2.Alice", Play.Text(shown, "Name2"));
            Assert.Equal("0", Play.Text(shown, "Score2"));
            Assert.Equal("0", Play.Text(shown, "MyScore"));
            Assert.Equal("2", Play.Text(shown, "MyRank"));
            Assert.DoesNotContain("  Loading", shown);
            Assert.Contains("profile image", play.Output);
        }

        [Fact]
        public void GameOverPostsTheScoreOfTheSignedInUser()
        {
            string data = Play.Saved(BoardTests.EnemyInTheMiddle, health: 4, level: 12, score: 120);
            // The script opens the hall of fame, goes back, continues the saved game at level 12
            // with 4 health, loses it to the enemy left by drag 5 10 15 and gives up. The score of
            // 129 must then be posted and top the table.
            Play play = Play.Run("Mainmenu", "wait 3.5;click HallOfFame;wait 2;click Back;wait 3.5;click Continue;wait 4;drag 5 10 15;wait 8;click GiveUp;wait 3.5;click HallOfFame;wait 2;show", data, "Alice Hunter");
            Assert.Equal("129", Play.Text(play.Shown(), "MyScore"));
            Assert.Equal("1.Alice", Play.Text(play.Shown(), "Name1"));
            Assert.Equal("129", Play.Text(play.Shown(), "Score1"));
        }

        [Fact]
        public void CancelledSignInGoesBackToTheMenu()
        {
            // With no user the hall of fame goes straight back to the main menu, whose scene name
            // opens the dump.
            Assert.StartsWith("show\nscene Mainmenu", Play.Run("HallOfFame", "wait 0.1;show").Shown());
        }
    }
}
