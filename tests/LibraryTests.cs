/*
 * Tests for pieces outside the board rules: login JSON, the looping audio fade, sharing a
 * screenshot through the Android bridge, notifications, the Benchmark03 scene and the EnimeCut
 * line. The scene tests run Play.Run scripts, the audio test calls Update by hand, and the
 * EnimeCut test steps Engine one frame at a time.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Script.API;
using Assets.Script.AudioController;
using Assets.Script.EnimeCut;
using DigitalRuby.RainMaker;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LibraryTests
    {
        [Fact]
        public void LogInResultReadsTokenCoinsAndRating()
        {
            LogInResult result = LogInResult.Create("{\"token\":\"abc123\",\"coins\":40,\"rating\":7}");
            Assert.Equal("abc123", result.token);
            Assert.Equal(40, result.coins);
            Assert.Equal(7, result.rating);
        }

        [Fact]
        public void LoopingAudioSourceFadesInAndAfterStopFadesOut()
        {
            var rain = new LoopingAudioSource(new GameObject("Rain").AddComponent<AudioControl>(), new AudioClip());
            Assert.True(rain.AudioSource.loop);
            Assert.False(rain.AudioSource.isPlaying);
            // A new source is set to loop, but it is stopped and silent until Play.
            Assert.Equal(0f, rain.AudioSource.volume);

            rain.Play(0.8f);
            float previous = 0f;
            // Over 100 updates the volume rises every frame without reaching the 0.8 target, yet
            // passes 0.6; after Stop it falls every frame to under 0.1.
            for (int frame = 0; frame < 100; frame++)
            {
                rain.Update();
                Assert.True(rain.AudioSource.volume > previous && rain.AudioSource.volume < 0.8f);
                previous = rain.AudioSource.volume;
            }
            Assert.True(previous > 0.6f);

            rain.Stop();
            for (int frame = 0; frame < 100; frame++)
            {
                rain.Update();
                Assert.True(rain.AudioSource.volume < previous);
                previous = rain.AudioSource.volume;
            }
            Assert.True(previous < 0.1f);
        }

        [Fact]
        public void SpreadSharesAScreenshotThroughAnAndroidChooser()
        {
            string data = Play.Saved(BoardTests.EnemyInTheMiddle, health: 4, level: 12);
            // The game is lost first so that the Spread button exists, and the 0.5 seconds let the
            // screenshot be written at the end of a frame.
            Play play = Play.Run("Game", "wait 3;drag 5 10 15;wait 8;click Spread;wait 0.5", data);
            string file = Path.Combine(data, "screenshot.png");
            Assert.Contains("ScreenCapture.CaptureScreenshot " + file, play.Output);
            Assert.True(File.Exists(file));
            string chooser = play.Output.Split('\n').Single(line => line.StartsWith("Android: "));
            Assert.Contains("startActivity(android.content.Intent.createChooser", chooser);
            Assert.Contains("setAction(android.intent.action.SEND)", chooser);
            Assert.Contains("putExtra(android.intent.extra.STREAM, android.net.Uri.parse{new(file://" + file + ")})", chooser);
            Assert.Contains("setType(image/png)", chooser);
            Assert.Contains("putExtra(android.intent.extra.TEXT, Hello)", chooser);
        }

        [Fact]
        public void OpenedNotificationGoesToTheMainMenuFromAnyScene()
        {
            // The notification comes while the NewBorn scene is open, and the dump must then start
            // with the Mainmenu scene.
            Play play = Play.Run("Mainmenu", "wait 3.5;click NewBorn;wait 3;notify;wait 0.1;show");
            Assert.StartsWith("show\nscene Mainmenu", play.Shown());
        }

        [Fact]
        public void Benchmark03SpawnsTwelveAtSigns()
        {
            Play play = Play.Run("Benchmark03", "wait 0.1;show");
            // After 0.1 seconds there must be 12 objects named "New Game Object" showing the text
            // "@".
            Assert.Equal(12, BoardTests.Count(play.Shown(), "New Game Object \"@\""));
        }

        [Fact]
        public void EnimeCutDrawsFromPressToReleaseAndPulsesOnCutEnime()
        {
            // Points persistentDataPath at a new folder from Play.NewDataDir, so no earlier
            // PlayerPrefs file is read.
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Play.NewDataDir());
            global::Player.Scenes.Register();
            Engine.Open("Game");
            Engine.Frame();
            GameObject cut = Engine.Roots.Single(go => go.name == "EnimeCut");
            Engine.PointerDown(cut);
            Engine.Frame();
            Engine.PointerMove(Engine.Roots.Single(go => go.name == "BulletTarget"));
            Engine.Frame();
            Engine.PointerUp();
            Engine.Frame();
            var line = cut.GetComponent<LineRenderer>();
            // Pressing on EnimeCut and releasing over BulletTarget leaves a two-point line from
            // (0, 0, -200) to (0, -200, -200).
            Assert.Equal(2, line.positionCount);
            Assert.Equal(new Vector3(0, 0, -200), line.GetPosition(0));
            Assert.Equal(new Vector3(0, -200, -200), line.GetPosition(1));

            cut.GetComponent<EnimeCut>().cutEnime();
            // cutEnime pulses the object: 3.2 seconds in, it is scaled above 1.5, and by 3.6
            // seconds it is back to exactly one.
            Engine.Run(3.2f);
            Assert.True(cut.transform.localScale.x > 1.5f);
            Engine.Run(0.4f);
            Assert.Equal(Vector3.one, cut.transform.localScale);
        }
    }
}
