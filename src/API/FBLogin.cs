/*
 * After Facebook login, asks the Graph API for the user's ID, name and profile picture URL. It
 * passes the ID and first name to the APICaller on the same GameObject and shows the downloaded
 * picture in imageProf. If the name request fails, a leaderboard scene goes back to the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using Facebook.Unity;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace Assets.Script.API
{
    public class FBLogin : FBLogInRequiredBehaviour 
    {
        public Image imageProf;



        protected override void OnLogIn()
        {

            FB.API("me", Facebook.Unity.HttpMethod.GET, resultAPI);
            // redirect=false makes the response JSON that carries data.url, instead of the image
            // itself.
            FB.API("me/picture?g&width=320&height=320&redirect=false", Facebook.Unity.HttpMethod.GET, DisplayProfilePicture);

        }
        private void resultAPI(IGraphResult result)
        {
            if (result.Error != null)
            {
                print("Error " + result.Error);
                OnBackToMenu();
                return;
            }
            string id = result.ResultDictionary["id"].ToString();
            // Only the first space-separated word of the name is used, so a name without spaces is
            // passed whole.
            string[] nickName = result.ResultDictionary["name"].ToString().Split(' ');
            GetComponent<APICaller>().login(id, nickName[0]);

        }
        protected override void OnLogInAPI()
        {
        }

        private void DisplayName(IGraphResult result)
        {
            print(result.RawResult);

            if (result.Error != null)
            {
                print("Error retrieving name");
                return;
            }
            else
            {
            }
        }
        void DisplayProfilePicture(IGraphResult result)
        {


            if (result.Error == null)
            {
                Dictionary<string, object> data = (Dictionary<string, object>)result.ResultDictionary["data"];


                string url = (string)data["url"];

                StartCoroutine(FetchPictureFromURL(imageProf, url));




            }
            else
            {
                print("Error " + result.Error);
            }
        }

        public override void OnBackToMenu()
        {
            // Outside leaderboard scenes, an error leaves the current scene loaded.
            if (GetComponent<LeaderBoardHandler>().isLeaderBoard)
            {

                SceneManager.LoadScene("Mainmenu");
            }
        }

        IEnumerator FetchPictureFromURL(Image img, string url)
        {
            WWW www = new WWW(url);
            yield return www;
            // The sprite always takes a fixed 300 by 300 region from the texture's lower-left
            // corner, whatever size was downloaded.
            img.sprite = Sprite.Create(www.texture, new Rect(0, 0, 300, 300), Vector2.zero);
            print("profile image");
        }

        public void cancelButtonClicked(string scene)
        {
            SceneManager.LoadScene(scene);
        }


    }
}
