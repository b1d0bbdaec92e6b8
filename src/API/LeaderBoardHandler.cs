/*
 * Fills the leaderboard screen. A loading screen stays up until APICaller delivers rankings, which
 * are written into the text children of two parent objects, one row per entry, with the top row
 * pulsing. A 10-second timer returns to the main menu if no rankings arrive. setScore and setRank
 * show the player's own values.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Assets.Script.API.JSON;
namespace Assets.Script.API
{
    public class LeaderBoardHandler : MonoBehaviour
    {
        public GameObject nameObjectParent;
        public GameObject scoreObjectParent;
        public bool isLeaderBoard;

        public TextMeshProUGUI score;
        public TextMeshProUGUI rank;
        public GameObject loadingScreen;
        /// <summary>
        /// Set once rankings arrive. The timeout checks it before leaving the scene.
        /// </summary>
        bool waitTimeBool;

        private void Start()
        {
            waitTimeBool = false;
            if (isLeaderBoard)
            {
                loadingScreen.SetActive(true);
            }
        }

        public void buttonClick(string scene)
        {
            SceneManager.LoadScene(scene);
        }
        public void addValues(LeaderBoard[] names)
        {
            waitTimeBool = true;
            loadingScreen.SetActive(false);
            // Every row is cleared first, so a shorter list leaves no old entries behind.
            foreach (Transform child in nameObjectParent.transform)
            {

                child.GetComponent<TextMeshProUGUI>().text = string.Empty;

            }
            foreach (Transform child in scoreObjectParent.transform)
            {

                child.GetComponent<TextMeshProUGUI>().text = string.Empty;

            }
            // Entry i goes to child i of each parent, so both parents need at least as many
            // children as there are entries, or GetChild throws.
            for (int i = 0; i < names.Length; i++)
            {

                // Names under 11 characters are shown whole and longer ones are cut to 7. For
                // example, a 12-character name becomes the rank, a dot and its first 7 characters.
                if (names[i].userNickName.Count() < 11)
                    nameObjectParent.transform.GetChild(i).GetComponent<TextMeshProUGUI>().text = (i + 1) + "." + names[i].userNickName;
                else
                    nameObjectParent.transform.GetChild(i).GetComponent<TextMeshProUGUI>().text = (i + 1) + "." + names[i].userNickName.Substring(0, 7);
                scoreObjectParent.transform.GetChild(i).GetComponent<TextMeshProUGUI>().text = names[i].score;
            }

            // SetLoops(-1) repeats the one-second tweens forever, so the top row keeps pulsing.
            // Child 0 must exist even when the list is empty.
            scoreObjectParent.transform.GetChild(0).transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 1).SetLoops(-1);

            scoreObjectParent.transform.GetChild(0).GetComponent<TextMeshProUGUI>().DOColor(new Color(1f, 0.29f, 0.0666f), 1).SetLoops(-1);

            nameObjectParent.transform.GetChild(0).transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 1).SetLoops(-1);

            nameObjectParent.transform.GetChild(0).GetComponent<TextMeshProUGUI>().DOColor(new Color(1f, 0.29f, 0.0666f), 1).SetLoops(-1);
        }
        public void setScore(string score)
        {
            this.score.text = score;
        }
        public void setRank(string rank)
        {
            this.rank.text = rank;
        }

        public void countWaitTime()
        {
            StartCoroutine(waitTime());
        }

        IEnumerator waitTime()
        {
            yield return new WaitForSeconds(10);
            if (!waitTimeBool)
            {

                SceneManager.LoadScene("Mainmenu");

            }
        }
        private void FixedUpdate()
        {
        }
    }

}
