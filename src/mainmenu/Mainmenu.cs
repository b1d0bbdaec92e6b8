/*
 * Runs the main menu screen. Start hides the buttons and loading visuals, then starts two
 * coroutines that run side by side: one reveals the menu buttons in a timed sequence, the other
 * flashes lightning forever at random intervals. The button handlers play a shot sound when the
 * cached sound flag is set, turn off the lightning object and particles, show the loading panel
 * and pass the scene name to LoadYourAsyncScene. That coroutine animates the loading image,
 * header, text and coin while the scene loads asynchronously. The quit panel reuses the same
 * loading panel and hunt image, animating them in and out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.Script.mainmenu
{
    public class Mainmenu : MonoBehaviour
    {
        public GameObject bookmarks;
        public GameObject newBorn;
        public GameObject guidence;
        public GameObject hallOfFlame;
        public GameObject header;
        public GameObject rainCollider;

        [Header("Lightning")]
        public GameObject huntWithoutLightning;
        public GameObject huntWithLightning;
        public GameObject backGroundWithoutLightning;
        public GameObject backgroundWithLigtning;
        public GameObject lightning;
        public GameObject particalSystem;

        [Header("Loading")]
        public GameObject loading;
        public GameObject loadHuntImage;
        public GameObject startHuntPos;
        public GameObject middleHuntPos;
        public GameObject endHuntpos;
        public GameObject huntHeader;
        public GameObject loadingText;
        public GameObject coin;

        [Header("Sound")] public GameObject backSound;
        /// <summary>
        /// Copied once from AudioControl.sound in Start, and every click handler tests this copy,
        /// so a change to the setting after Start is not picked up here.
        /// </summary>
        private bool sound;

        [Header("Quit view")] 
        public GameObject quitView;

        /// <summary>
        /// Shared by the lightning coroutine for both the flash count and the pause length.
        /// </summary>
        System.Random random = new System.Random();

        void Start()
        {
            coin.SetActive(false);
            quitView.SetActive(false);
            huntHeader.SetActive(false);
            // Shrinks the header to zero almost at once, so the DOScale(1, 0.5f) in
            // LoadYourAsyncScene later grows it from nothing.
            huntHeader.transform.DOScale(0,0.001f);
            
            loadingText.SetActive(false);
            loadingText.transform.DOScale(0,0.001f);
            
            sound = AudioController.AudioControl.sound;
            backSound.SetActive(sound);
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            
            particalSystem.SetActive(true);

            loading.SetActive(false);
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            rainCollider.SetActive(false);
            
            //HEADER
            header.GetComponent<Image>().DOFade(0, 0);

            //Buttons
            bookmarks.SetActive(false);
            newBorn.SetActive(false);
            guidence.SetActive(false);
            hallOfFlame.SetActive(false);
            // Both coroutines are started here and advance on the same frames, independently of
            // each other.
            StartCoroutine(buttonMovement());
            
            //Lightning
            StartCoroutine(lightningController());
        }

        /// <summary>
        /// Timeline: after 2.5 s the header fades in over 3 s and the rain collider turns on. The
        /// buttons then appear 0.2 s apart, with the last one at about 3.1 s. Each appearance gives
        /// a punch of 10% of its current scale for 0.2 s with one vibration.
        /// </summary>
        private IEnumerator buttonMovement()
        {
            //Wait
            yield return new WaitForSeconds(2.5f);


                header.GetComponent<Image>().DOFade(1, 3);
                rainCollider.SetActive(true);

            //BookMarks
            if (PlayerPrefs.GetInt("Born") != 0)
            {
                // GetInt returns 0 for a missing key, so on a fresh install the bookmarks stay
                // hidden. newBornButtonClicked also writes 0 to this key.
                bookmarks.SetActive(true);
                bookmarks.transform.DOPunchScale(bookmarks.transform.localScale * 0.1f, 0.2f, 1);
            }

            //New Born
            yield return new WaitForSeconds(0.2f);
            newBorn.SetActive(true);
            newBorn.transform.DOPunchScale(newBorn.transform.localScale * 0.1f, 0.2f, 1);

            //Guidence
            yield return new WaitForSeconds(0.2f);
            guidence.SetActive(true);
            guidence.transform.DOPunchScale(guidence.transform.localScale * 0.1f, 0.2f, 1);

            //Hall of Flame
            yield return new WaitForSeconds(0.2f);
            hallOfFlame.SetActive(true);
            hallOfFlame.transform.DOPunchScale(hallOfFlame.transform.localScale * 0.1f, 0.2f, 1);
        }

        private IEnumerator lightningController()
        {
            //lightning
            huntWithoutLightning.SetActive(true);
            huntWithLightning.SetActive(false);
            backgroundWithLigtning.SetActive(false);
            backGroundWithoutLightning.SetActive(true);
            lightning.SetActive(false);

            yield return new WaitForSeconds(2);

            while (true)
            {
                // The upper bound of Next is exclusive, so a burst has 1 to 3 flashes. Each flash
                // is 0.2 s lit plus 0.2 s dark, so a burst lasts 0.4 to 1.2 s.
                int loop = random.Next(1, 4);
                for (int x = 0; x < loop; x++)
                {
                    huntWithoutLightning.SetActive(false);
                    huntWithLightning.SetActive(true);
                    backgroundWithLigtning.SetActive(true);
                    backGroundWithoutLightning.SetActive(false);
                    lightning.SetActive(true);

                    yield return new WaitForSeconds(0.2f);

                    huntWithoutLightning.SetActive(true);
                    huntWithLightning.SetActive(false);
                    backgroundWithLigtning.SetActive(false);
                    backGroundWithoutLightning.SetActive(true);
                    lightning.SetActive(false);

                    // A dark pause between flashes keeps them apart.
                    yield return new WaitForSeconds(0.2f);
                }

                
                // Gives a whole number of seconds from 1 to 4 as the quiet gap before the next
                // burst.
                float rnd = random.Next(1, 5);
                yield return new WaitForSeconds(rnd);


                

            }
        }

        public  void buttonClick(string newScene)
        {
            if (sound)
            {
                // Expects an AudioControl component on the same GameObject as this menu.
                this.GetComponent<AudioController.AudioControl>().gunShootPlay();
            }
            

            lightning.SetActive(false);
            particalSystem.SetActive(false);
            loading.SetActive(true);
            StartCoroutine(LoadYourAsyncScene(newScene));
        }

        public void newBornButtonClicked(string scene)
        {
            if (sound)
            {
                this.GetComponent<AudioController.AudioControl>().gunShootPlay();
            }
            
            // A nonzero "Begin" loads the requested scene. Otherwise, including when the key is
            // missing, the player is sent to "Tutorial". Both branches reset "Born" to 0.
            if (PlayerPrefs.GetInt("Begin") != 0)
            {
                lightning.SetActive(false);
                particalSystem.SetActive(false);
                loading.SetActive(true);
                PlayerPrefs.SetInt("Born", 0);
                StartCoroutine(LoadYourAsyncScene(scene));
            }
            else
            {
                lightning.SetActive(false);
                particalSystem.SetActive(false);
                loading.SetActive(true);
                PlayerPrefs.SetInt("Born", 0);
                StartCoroutine(LoadYourAsyncScene("Tutorial"));
                
            }
        }

        public void sceneChange(string scene)
        {
            coin.SetActive(true);
            // Loops without end, but LoadYourAsyncScene hides the coin as its first step and shows
            // it again when the load begins.
            coin.transform.DOPunchRotation(new Vector3(0, 360, 0), 0.6f, 4, 1).SetLoops(-1);
            if (sound)
            {
                this.GetComponent<AudioController.AudioControl>().gunShootPlay();
            }
            

            lightning.SetActive(false);
            particalSystem.SetActive(false);
            loading.SetActive(true);
            StartCoroutine(LoadYourAsyncScene(scene));
        }
        
            
        /// <summary>
        /// Sequence: the hunt image jumps to the start point and slides to the middle over 1 s with
        /// snapping. At 0.5 s the header and text grow to full size over 0.5 s. At 1 s the coin
        /// reappears and the scene load begins. LoadSceneAsync uses single mode by default, so this
        /// menu scene is unloaded once the load completes.
        /// </summary>
        IEnumerator LoadYourAsyncScene(string scene)
        {
            coin.SetActive(false);
            huntHeader.SetActive(true);
            loadingText.SetActive(true);
            
            loadHuntImage.transform.position = startHuntPos.transform.position;
            
            loadHuntImage.transform.DOMove(middleHuntPos.transform.position, 1, true);
            
            yield return new WaitForSeconds(0.5f);
            
            huntHeader.transform.DOScale(1,0.5f);
            loadingText.transform.DOScale(1,0.5f);
            
            yield return new WaitForSeconds(0.5f);
            coin.SetActive(true);
            var loadOperation = SceneManager.LoadSceneAsync(scene);
            // Each frame until the load finishes, another punch rotation tween is started on the
            // coin.
            while (!loadOperation.isDone)
            {
                coin.transform.DOPunchRotation(new Vector3(0, 360, 0), 0.6f, 4, 1);
                yield return null;
            }

        }

        private void loadViewHandle(float progress)
        {
            // Places the image linearly along the path from start to end, offset by 0.1. For
            // example, a progress of 0.5 puts it 60% of the way along, and 0.9 puts it at the end
            // point.
            loadHuntImage.transform.position = (startHuntPos.transform.position + (progress + 0.1f) * (endHuntpos.transform.position - startHuntPos.transform.position));
        }

        public void quitButtonPresed()
        {
            particalSystem.SetActive(false);
            loading.SetActive(true);
            quitView.SetActive(true);
            loadHuntImage.transform.position = startHuntPos.transform.position;
            loadHuntImage.transform.DOMove(middleHuntPos.transform.position, 0.5f, true);
            // Setting the scale to zero first makes the panel pop in from nothing over 0.5 s, even
            // if an earlier close left it at another scale.
            quitView.transform.DOScale(new Vector3(0,0,0), 0.1f).OnComplete(() =>
            {
                quitView.transform.DOScale(new Vector3(1,1,1),0.5f);
            });
        }

        public void quitGame()
        {
            // Application.Quit has no effect in the Unity editor. It only closes a built player.
            Application.Quit();
        }

        public void notQuitGame()
        {
            particalSystem.SetActive(true);
            // The loading panel is hidden only after the image has slid back, so it stays visible
            // during the 0.5 s move.
            loadHuntImage.transform.DOMove(startHuntPos.transform.position, 0.5f, true).OnComplete(
                () =>
                {
                    loading.SetActive(false);
                });
            // Mirrors quitButtonPresed in reverse: the panel is snapped to full size, shrunk over
            // 0.5 s, and deactivated only after the shrink finishes.
            quitView.transform.DOScale(new Vector3(1,1,1), 0.1f).OnComplete(() =>
            {
                quitView.transform.DOScale(new Vector3(0,0,0),0.5f).OnComplete(() =>
                {
                    quitView.SetActive(false);
                });
            });
        }
        
        
    }
}
