/*
 * Talks to the game's HTTP API: login posts the user ID and, when no token comes back, registers
 * the ID with the nickname, then fetches the leaderboard and the player's own score. Every request
 * runs as a coroutine on this MonoBehaviour. Results go to the LeaderBoardHandler on the same
 * GameObject, which also supplies the isLeaderBoard flag and a 10-second timeout. The token is
 * static, so every instance shares it and later requests send it as the Authorization header.
 * Network errors are only logged, leaving the login state unchanged.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;
using Assets.Script.API.JSON;



namespace Assets.Script.API
{
    public class APICaller : MonoBehaviour
    {
        /// <summary>
        /// Holds the token from the login or register response and is sent raw as the Authorization
        /// header. It is assigned before the null check, so after a login with no token it stays
        /// null until registration succeeds.
        /// </summary>
        public static string userToken = string.Empty;
        /// <summary>
        /// Set true when login returns a token, or when the register request gets a response that
        /// is not a network error.
        /// </summary>
        public static bool isLoggedIn = false;
        public static int userRating;
        public static int userCoins;
        string userID = string.Empty;

        public APICaller()
        {
        }
        

        /// <summary>
        /// FBLogin calls this with the Facebook ID and first name. It returns at once, and the
        /// requests finish in later frames.
        /// </summary>
        public void login(string userID, string nickName)
        {
            this.userID = userID;
            StartCoroutine(loginUser(userID, nickName));
   
        }

        IEnumerator loginUser(string id, string nickName)
        {
            Debug.Log(id + "dfasjkldfhsk" + nickName);
            WWWForm form = new WWWForm();

            form.AddField("userID", id);

            UnityWebRequest www = UnityWebRequest.Post(APIConstants.URI + "login", form);
            www.SetRequestHeader("content-type", "application/x-www-form-urlencoded");
            yield return www.Send();

            if (www.isNetworkError)
            {
                Debug.Log(www.error);
            }
            else
            {

                // HTTP error statuses are not network errors, so their bodies also reach this
                // parse. A body without a token key leaves token null, which leads to
                // registration.
                string json = (www.downloadHandler.text);
                UserLogin user = JsonUtility.FromJson<UserLogin>(json);
                userToken = user.token;
                if (user.token == null)
                {
                    WWWForm regform = new WWWForm();

                    regform.AddField("userID", id);
                    regform.AddField("userNickName", nickName);

                    UnityWebRequest wwwreg = UnityWebRequest.Post(APIConstants.URI + "register", regform);
                    wwwreg.SetRequestHeader("content-type", "application/x-www-form-urlencoded");
                    yield return wwwreg.Send();
                    if (wwwreg.isNetworkError)
                    {
                        Debug.Log(wwwreg.error);
                    }
                    else
                    {

                        isLoggedIn = true;
                        string regJson = (wwwreg.downloadHandler.text);
                        UserRegister userReg = JsonUtility.FromJson<UserRegister>(regJson);
                        userToken = userReg.token;
                        Debug.Log("dsaddsakdfsdfsd");
                        // The leaderboard is requested only after a token exists, since both of
                        // its requests send it.
                        StartCoroutine(leaderBoard());
                    }
                    wwwreg.Dispose();
                }
                else
                {
                    isLoggedIn = true;
                    {

                        Debug.Log("dsaddsakd");
                        StartCoroutine(leaderBoard());
                    }
                }

            }
            www.Dispose();
        }

        IEnumerator leaderBoard()
        {
            // Does nothing in scenes whose handler is not marked as a leaderboard.
            if (GetComponent<LeaderBoardHandler>().isLeaderBoard)
            {
                // Runs alongside the rankings request below, and each fills its own part of the
                // screen.
                StartCoroutine(getUserScore());
                // Starts the timeout that returns to the main menu unless addValues runs within 10
                // seconds.
                GetComponent<LeaderBoardHandler>().countWaitTime();
                UnityWebRequest www = UnityWebRequest.Get(APIConstants.URI + "getScores/:limit=10");
                www.SetRequestHeader("Authorization", userToken);
                yield return www.Send();

                if (www.isNetworkError)
                {
                    Debug.Log(www.error);
                }
                else
                {
                    string rankingOfUsers = (www.downloadHandler.text);
                    Debug.Log(rankingOfUsers);
                    LeaderBoard[] user = FromJson<LeaderBoard>(rankingOfUsers);

                    GetComponent<LeaderBoardHandler>().addValues(user);
                }
                www.Dispose();
            }


        }


        /// <summary>
        /// JsonUtility cannot read a top-level array, so the response must be an object whose
        /// playerRanks field holds the array. T's field names must match the element keys.
        /// </summary>
        public static T[] FromJson<T>(string json)
        {
            Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(json);

            return wrapper.playerRanks;
        }

        /// <summary>
        /// Same wrapping, for responses whose array sits under a score key.
        /// </summary>
        public static T[] FromJsonGetScore<T>(string json)
        {
            getScoreWrapper<T> wrapper = JsonUtility.FromJson<getScoreWrapper<T>>(json);

            return wrapper.score;
        }

        IEnumerator getUserScore()
        {
            UnityWebRequest www = UnityWebRequest.Get(APIConstants.URI + "getScore");
            www.SetRequestHeader("Authorization", userToken);
            yield return www.Send();

            if (www.isNetworkError)
            {
                Debug.Log(www.error);
            }
            else
            {
                string score = (www.downloadHandler.text);
                // Score and rank arrive as strings and are shown as they are.
                Score userScore = JsonUtility.FromJson<Score>(score);
                GetComponent<LeaderBoardHandler>().setScore(userScore.score);
                GetComponent<LeaderBoardHandler>().setRank(userScore.rank);
            }
            www.Dispose();
        }
        [Serializable]
        private class Wrapper<T>
        {
            public T[] playerRanks;

        }
        private class getScoreWrapper<T>
        {
            public T[] score;

        }


    }
}
