using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Runs the player as a user does: a scene, typed commands, the output read back.</summary>
    public class Play
    {
        public string Output, Errors;

        public static string NewDataDir() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"))).FullName;

        public static Play Run(string scene, string commands, string dataDir = null, string user = null)
        {
            var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Player.dll") + "\" " + scene)
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.Environment["GAME_DATA_DIR"] = dataDir ?? NewDataDir();
            start.Environment["GAME_API_HOST"] = "127.0.0.1";
            start.Environment["FB_USER_ID"] = user == null ? string.Empty : user.Split(' ')[0].ToLowerInvariant();
            start.Environment["FB_USER_NAME"] = user ?? string.Empty;
            using Process player = Process.Start(start);
            var errors = player.StandardError.ReadToEndAsync();
            player.StandardInput.Write(commands.Replace(";", "\n") + "\n");
            player.StandardInput.Close();
            string output = player.StandardOutput.ReadToEnd();
            Assert.True(player.WaitForExit(120000), "the player did not end");
            return new Play { Output = output, Errors = errors.Result };
        }

        /// <summary>
        /// Runs the player in this process, so that a test can then read the objects of the scene
        /// left open (Engine.Roots).
        /// </summary>
        public static T Here<T>(string scene, string commands, string dataDir)
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
            TextReader input = Console.In;
            TextWriter output = Console.Out;
            Console.SetIn(new StringReader(commands.Replace(";", "\n")));
            Console.SetOut(TextWriter.Null);
            try
            {
                global::Player.Program.Main(new[] { scene });
            }
            finally
            {
                Console.SetIn(input);
                Console.SetOut(output);
            }
            return UnityEngine.Engine.Roots.Select(root => root.GetComponent<T>()).First(found => found != null);
        }

        /// <summary>The output of the n-th show command (0 = first).</summary>
        public string Shown(int n = 0)
        {
            string[] parts = Regex.Split(Output, @"^> ", RegexOptions.Multiline).Where(p => p.StartsWith("show")).ToArray();
            return n < 0 ? parts[parts.Length + n] : parts[n];
        }

        /// <summary>The board in a shown tree: cell → kinds of the tiles standing in it.</summary>
        public static Dictionary<int, List<string>> Board(string shown)
        {
            var board = new Dictionary<int, List<string>>();
            foreach (Match tile in Regex.Matches(shown, @"\[(\w+) (-?\d+)\]"))
            {
                int cell = int.Parse(tile.Groups[2].Value);
                if (!board.ContainsKey(cell))
                    board[cell] = new List<string>();
                board[cell].Add(tile.Groups[1].Value);
            }
            return board;
        }

        /// <summary>The text an object shows, as `show` prints it.</summary>
        public static string Text(string shown, string name) =>
            Regex.Match(shown, "^ *" + name + " \"([^\"]*)\"", RegexOptions.Multiline).Groups[1].Value;

        /// <summary>
        /// Writes a saved game in the game's own save format, as SaveState stores it: the 25
        /// kinds by cell (row by row, letters c s h g + b e for coin, sword, sheild, gun, health,
        /// bullet, enime), health, coins, level with its bar, score.
        /// </summary>
        public static string Kind(string board, int cell) => Kinds[board.Replace(" ", string.Empty)[cell]];

        static readonly Dictionary<char, string> Kinds = new Dictionary<char, string> { ['c'] = "coin", ['s'] = "sword", ['h'] = "sheild", ['g'] = "gun", ['+'] = "health", ['b'] = "bullet", ['e'] = "enime" };

        public static string Saved(string board, int health = 100, int coins = 0, int level = 1, int bar = 0, int score = 0)
        {
            string dir = NewDataDir();
            var prefs = new Dictionary<string, object> { ["Born"] = 1, ["Begin"] = 1, ["Health"] = health, ["Coin"] = coins, ["Level"] = level * 24 + bar, ["Score"] = score };
            for (int i = 0; i < 25; i++)
                prefs[i.ToString()] = Kind(board, i);
            File.WriteAllText(Path.Combine(dir, "PlayerPrefs.json"), Newtonsoft.Json.JsonConvert.SerializeObject(prefs));
            return dir;
        }
    }
}
