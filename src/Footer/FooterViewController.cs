/*
 * Drives a footer panel that slides between two marker objects, a settings panel that slides in
 * and out, sound and vibration toggles stored in AudioControl's static flags, and a quit dialog.
 * footerUp and settingUp change only inside tween OnComplete callbacks. A tap during a 0.5 s slide
 * therefore still sees the old state and starts the same move again. In the settings panel, child
 * 1 holds the sound icons and child 2 holds the vibration icons; in each, child 0 shows "on" and
 * child 1 shows "off".
 */
using Assets.Script.AudioController;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Script.Footer
{
    public class FooterViewController : MonoBehaviour
    {
        public GameObject initialPostion, endPostion, footer,footerOpenButton,backImage,canvas,quitView;
        public GameObject settingView;
        /// <summary>
        /// True only once the footer has reached endPostion; false again after it returns to
        /// initialPostion.
        /// </summary>
        private bool footerUp;

        private bool settingUp;

        [Header("Loadin Image")]
        public GameObject loading;
        public GameObject loadImage,startMoveObject,middleMoveObject,endMoveObject;


        [Header("setting Image")]
        public GameObject setting;
        public GameObject settingStartPos, settingEndPos;
        /// <summary>
        /// Local copies of AudioControl's static flags; settingButtonClicked reloads them before
        /// drawing icons.
        /// </summary>
        private bool sound = true,vibrate=true;

        [Header("Audio sourse")]
        public GameObject audioSource;

        // Start is called before the first frame update

        void Start()
        {
            quitView.SetActive(false);
            footer.transform.GetChild(0).gameObject.SetActive(false);
            // The audio source object is active exactly when the static sound flag is on.
            audioSource.SetActive(AudioControl.sound);
            setting.SetActive(false);
            loading.SetActive(false);
            canvas.SetActive(true);
            backImage.SetActive(false);
            footerUp = false;
            footerOpenButton.SetActive(true);
            // settingEndPos is the hidden spot; settingButtonClicked slides to settingStartPos to
            // show the panel.
            setting.transform.position = settingEndPos.transform.position;
            vibrate = AudioControl.vibrate;

        }

        public void footerOpen()
        {
            // The click sound plays only when sound is on, and needs an AudioControl on this
            // GameObject.
            if (AudioControl.sound)
                GetComponent<AudioControl>().gunShootPlay();

            loading.SetActive(false);

            if (!footerUp)
            {
                // Opening the footer resets settings to closed and un-tints its button, so the
                // next settings tap slides the panel in.
                settingUp = false;
                settingView.GetComponent<Image>().color = Color.white;

                setting.transform.position = settingEndPos.transform.position;
                footer.transform.DOMove(endPostion.transform.position, 0.5f, true).OnComplete(()=> {

                    // The canvas hides and the back image shows only after the slide ends, not
                    // when it starts.
                    canvas.SetActive(false);
                    footerUp = true;
                    backImage.SetActive(true);
                    footerOpenButton.SetActive(false);
                    setting.transform.position = settingEndPos.transform.position;

                });
            }
            else
            {
                // Closing reverses the open step: the canvas and open button come back once the
                // footer reaches initialPostion.
                footer.transform.DOMove(initialPostion.transform.position, 0.5f, true).OnComplete(() =>
                {
                    canvas.SetActive(true);
                    footerUp = false;
                    backImage.SetActive(false);
                    footerOpenButton.SetActive(true);
                });
            }
        }

        public void soundButtonClicked()
        {
            if (AudioControl.sound)
                GetComponent<AudioControl>().gunShootPlay();

            if (sound==true)
            {
                sound = false;
                // Sound off: shows the "off" icon (child 1) and hides the "on" icon (child 0).
                setting.transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(false);
                setting.transform.GetChild(1).transform.GetChild(1).gameObject.SetActive(true);

            }
            else
            {
                sound = true;
                setting.transform.GetChild(1).transform.GetChild(1).gameObject.SetActive(false);
                setting.transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(true);

            }
            // Also written to the static flag, so other AudioControl users and the next Start
            // follow this choice.
            audioSource.SetActive(sound);
            AudioControl.sound = sound;
        }

        public void VibrateButtonClicked()
        {
            if (AudioControl.sound)
                GetComponent<AudioControl>().gunShootPlay();

            if (vibrate == true)
            {
                vibrate = false;
                setting.transform.GetChild(2).transform.GetChild(0).gameObject.SetActive(false);
                setting.transform.GetChild(2).transform.GetChild(1).gameObject.SetActive(true);

            }
            else
            {
                vibrate = true;
                setting.transform.GetChild(2).transform.GetChild(1).gameObject.SetActive(false);
                setting.transform.GetChild(2).transform.GetChild(0).gameObject.SetActive(true);

            }
            // Only the static flag changes; no vibration call is made here.
            AudioControl.vibrate = vibrate;
        }


        public void settingButtonClicked(GameObject settigButton)
        {
            if (AudioControl.sound)
                GetComponent<AudioControl>().gunShootPlay();

            // The static flags may have changed elsewhere, so they are reloaded before the icons
            // are drawn.
            sound = AudioControl.sound;
            vibrate = AudioControl.vibrate;

            setting.SetActive(true);
            if (sound)
            {

                setting.transform.GetChild(1).transform.GetChild(1).gameObject.SetActive(false);
                setting.transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(true);
            }
            else if (!sound)
            {
                setting.transform.GetChild(1).transform.GetChild(1).gameObject.SetActive(true);
                setting.transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(false);

            }

            if (vibrate)
            {
                setting.transform.GetChild(2).transform.GetChild(1).gameObject.SetActive(false);
                setting.transform.GetChild(2).transform.GetChild(0).gameObject.SetActive(true);

            }
            else if (!vibrate)
            {

                setting.transform.GetChild(2).transform.GetChild(1).gameObject.SetActive(true);
                setting.transform.GetChild(2).transform.GetChild(0).gameObject.SetActive(false);

            }

            loading.SetActive(false);

            // Gray marks the button while the panel is out; white marks it once the panel is
            // hidden.
            if (!settingUp)
            {
                settigButton.GetComponent<Image>().color = Color.gray;
                setting.transform.DOMove(settingStartPos.transform.position, 0.5f, true).OnComplete(() => {
                    settingUp = true;
                    
                });

            }
            else
            {

                settigButton.GetComponent<Image>().color = Color.white;
                setting.transform.DOMove(settingEndPos.transform.position, 0.5f, true).OnComplete(() => {
                    settingUp = false;
                    
                });
            }
        }
        #region QUIT

        public void exitButtonClick()
        {
            footer.SetActive(false);
            quitView.SetActive(true);
            // A zero-length scale to 0 followed by a 0.3 s grow to 1 makes the dialog pop in.
            quitView.transform.DOScale(new Vector3(0, 0, 0), 0).OnComplete(()=> {
                quitView.transform.DOScale(new Vector3(1, 1, 1), 0.3f);
            
            });

        }

        public void exitYesPressed()
        {

            // Ignored when running in the Unity editor.
            Application.Quit();

        }

        public void exitNoPressed()
        {
            // Brings back the footer that exitButtonClick hid.
            footer.SetActive(true);
            quitView.SetActive(false);
            
        }

        #endregion
    }
}
