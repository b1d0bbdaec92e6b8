using Assets.Script.API;
using Assets.Script.AudioController;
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
            Assert.Equal(0f, rain.AudioSource.volume);

            rain.Play(0.8f);
            float previous = 0f;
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
    }
}
