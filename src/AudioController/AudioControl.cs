/*
 * Plays the game's sound effects through one AudioSource. Each play method checks the static sound
 * flag, sets the source volume and fires its clip with PlayOneShot, so overlapping effects mix.
 * Clips are assigned per instance, while the settings flags are shared by all instances.
 */
using UnityEngine;

namespace Assets.Script.AudioController
{
    public class AudioControl : MonoBehaviour
    {
        public AudioSource audioSource;
        /// <summary>
        /// vibrate and sound are static, so Unity neither serializes them nor shows them in the
        /// Inspector. They keep their value across scene loads until code sets them, and vibrate is
        /// not read here.
        /// </summary>
        [Header("Setting")]
        public static bool vibrate = true;
        public static bool sound = true;

        public AudioClip coinPitch;
        public AudioClip sheildPitch;
        public AudioClip healthPitch;
        public AudioClip gunCollect;
        public AudioClip gunShoot;
        public AudioClip enimeKill;
        public AudioClip powerClick;
        public AudioClip coinLoss;
        public AudioClip enimeAttack;
        public AudioClip levelUp;
        public AudioClip selectionAudio;

        void Start()
        {
            

        }

        public void coinPitchPlay()
        {
            if (sound)
            {
                // Volume is set before each shot because enimyKillPlay lowers it.
                audioSource.volume = 1.0f;

                audioSource.PlayOneShot(coinPitch);
            }



        }
        public void powerClickedPlay()
        {
            if (sound)
            {
                audioSource.volume = 1.0f;
                audioSource.PlayOneShot(powerClick);
            }

        }
        public void sheildPitchPlay()
        {
            if (sound)
            {
                audioSource.volume = 1.0f;
                audioSource.PlayOneShot(sheildPitch);
            }
        }

        public void healthPitchPlay()
        {
            if (sound)
            {
                audioSource.volume = 1.0f;
                audioSource.PlayOneShot(healthPitch);
            }
        }
        public void gunCollectPlay()
        {
            if (sound)
            {
                audioSource.volume = 1.0f;
                audioSource.PlayOneShot(gunCollect);
            }
        }
        public void gunShootPlay()
        {
            if (sound)
            {
                audioSource.volume = 1.0f;
                audioSource.PlayOneShot(gunShoot);
            }
        }

        public void enimyKillPlay()
        {
            if (sound)
            {
                // Quieter than the other effects. Volume belongs to the source, so clips still
                // playing from it are also quieted until another method sets 1.0.
                audioSource.volume = 0.7f;
                audioSource.PlayOneShot(enimeKill);
            }
        }

        public void coinLossPlay()
        {
            if (sound)
            {
                audioSource.volume = 1.0f;

                audioSource.PlayOneShot(coinLoss);
            }
        }
        public void enimeAttackPlay()
        {

            if (sound)
            {
                audioSource.volume = 1.0f;

                audioSource.PlayOneShot(enimeAttack);
            }
        }

        public void levelUpPlay()
        {
            if (sound)
            {
                audioSource.volume = 1.0f;
                audioSource.PlayOneShot(levelUp);
            }
        }
        public void selectionPlay()
        {
            // As in every method here, nothing plays while sound is false, and clips already
            // playing are not stopped.
            if (sound)
            {
                audioSource.volume = 1.0f;
                audioSource.PlayOneShot(selectionAudio);
            }
        }

       

    }
}
