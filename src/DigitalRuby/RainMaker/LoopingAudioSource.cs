/*
 * Adds a looping AudioSource to the given script's GameObject and fades its volume toward a target
 * on each Update call made by the owner. Play starts playback from silence, while Stop only lowers
 * the target, so sound ends once the fade reaches zero.
 */
using UnityEngine;
namespace DigitalRuby.RainMaker
{
    public class LoopingAudioSource
    {
        public AudioSource AudioSource { get; private set; }
        public float TargetVolume { get; private set; }
        public LoopingAudioSource(MonoBehaviour script, AudioClip clip)
        {
            AudioSource = script.gameObject.AddComponent<AudioSource>();
            AudioSource.loop = true;
            AudioSource.clip = clip;
            AudioSource.playOnAwake = false;
            AudioSource.volume = 0.0f;
            AudioSource.Stop();
            TargetVolume = 1.0f;
        }
        public void Play(float targetVolume)
        {
            if (!AudioSource.isPlaying)
            {
                // A source that is not playing restarts from silence, so it fades in.
                AudioSource.volume = 0.0f;
                AudioSource.Play();
            }

            TargetVolume = targetVolume;
        }
        public void Stop()
        {
            TargetVolume = 0.0f;
        }
        public void Update()
        {
            if (AudioSource.isPlaying)
            {
                // Each frame closes the fraction deltaTime of the gap, e.g. from 0 toward 1 at
                // deltaTime 0.02 gives 0.02.
                float newVolume = Mathf.Lerp(AudioSource.volume, TargetVolume, Time.deltaTime);
                AudioSource.volume = newVolume;
                // Playback halts only when the volume is exactly zero.
                if (newVolume == 0.0f)
                {
                    AudioSource.Stop();
                }
            }
        }
    }
}
