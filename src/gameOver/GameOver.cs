/*
 * On game over, hides the game UI, grows the end buttons in, shows the final score and level,
 * posts the score when logged in, and resets the score text, the level and the saved "Born" flag.
 */
using Assets.Script.API;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;

namespace Assets.Script.gameOver
{
    /*Game over method which is fired during game over
 */
    public class GameOver : MonoBehaviour
    {

        public TextMeshProUGUI score, bounty;
        public GameObject rebirthButton,spreadButton,giveUpButton,UICanvas;

        // Start is called before the first frame update
        void Start()
        {
            // A 0.001 s tween hides the buttons almost at once, so gameOverView can grow them from
            // zero.
            rebirthButton.transform.DOScale(0, 0.001f);
            spreadButton.transform.DOScale(0, 0.001f);
            giveUpButton.transform.DOScale(0, 0.001f);
        }

        public void gameOverView()
        {

            UICanvas.SetActive(false);
            rebirthButton.transform.DOScale(1, 0.5f);
            // Staggered delays of 0, 0.1 and 0.3 s make the three buttons pop in one after
            // another.
            spreadButton.transform.DOScale(1, 0.5f).SetDelay(0.1f);
            giveUpButton.transform.DOScale(1, 0.5f).SetDelay(0.3f);

            score.text = GetComponent<UIControl>().score.text;
            // The score string is passed in before the reset below, so the upload gets the final
            // score, not "0".
            StartCoroutine(loginUser(GetComponent<UIControl>().score.text));
            // Shows the level reached, read before it is set to 0.
            bounty.text = LevelController.level + string.Empty;
            
            GetComponent<UIControl>().score.text = 0+string.Empty;
            LevelController.level = 0;           
            // The game that is over is no longer the saved game.
            PlayerPrefs.SetInt("Born", 0);


        }



        public void buttonPressed(string scene)
        {

            UnityEngine.SceneManagement.SceneManager.LoadScene(scene);



        }


        IEnumerator loginUser(string value)
        {
            // Uploads only when logged in, with one attempt.
            if (APICaller.isLoggedIn)
            {


                var form = new WWWForm();
                form.AddField("score", value);

                var www = UnityWebRequest.Post(APIConstants.URI + "updateScore", form);

                www.SetRequestHeader("Authorization", APICaller.userToken);


                // isNetworkError covers connection failures only, so an HTTP error status takes
                // the else branch and logs the response body.
                yield return www.Send();

                if (www.isNetworkError)
                {
                    Debug.Log(www.error);

                }
                else
                {
                    Debug.Log(www.downloadHandler.text + "dasdjsahj");
                }
                // Releases the request once its result has been logged.
                www.Dispose();

            }
        }
    }
}
