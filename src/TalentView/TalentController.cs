/*
 * Shows feedback panels and move hints over the board. viewTalent picks one child panel of
 * talentView from a count, punches the view's scale and hides it after one second. showCombination
 * clears old hint markers, waits 7.5 seconds while watching MainObject.touchedList, and if the
 * player never touched, plays a sound and pulses each board object whose index is in the list,
 * with a temporary marker.
 */
using Assets.Script.AudioController;
using Assets.Script.Objects;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Script.TalentView
{
    public class TalentController : MonoBehaviour
    {
        public GameObject talentView;
        public GameObject selecter;
        public GameObject parentGrid;
        // Start is called before the first frame update
        void Start()
        {
            // Hidden at start; viewTalent shows it and waitTime hides it again.
            talentView.SetActive(false);
        }

        public void viewTalent(string name, int count)
        {

            if (name == ObjectNames.enime)
            {
                // Every panel is hidden first so only the one matched below shows; with a count
                // below 4 none is shown, yet the empty view is still activated and hidden after a
                // second.
                foreach (Transform child in talentView.transform)
                {
                    child.gameObject.SetActive(false);
                }

                bool openedTalent = false;
                if (count == 4)
                {
                    talentView.transform.GetChild(0).gameObject.SetActive(true);
                    openedTalent = true;
                }
                else if (count == 5)
                {
                    talentView.transform.GetChild(1).gameObject.SetActive(true);
                    openedTalent = true;
                }
                else if(count == 6)
                {
                    talentView.transform.GetChild(2).gameObject.SetActive(true);
                    openedTalent = true;
                }
                else if(count >= 7)
                {
                    talentView.transform.GetChild(3).gameObject.SetActive(true);
                    openedTalent = true;
                }
                if (openedTalent) {
                    // Punch of 1.5 on each axis for 1 second with one vibration; the starting
                    // scale is written back on completion.
                    Vector3 initilaScale = talentView.transform.localScale;
                    talentView.transform.DOPunchScale(new Vector3(1.5f, 1.5f, 1.5f), 1f, 1, 1).OnComplete(() =>
                    {
                        talentView.transform.localScale = initilaScale;
                    });
                }
                talentView.SetActive(true);
                    StartCoroutine(waitTime(1f));
                
            }
           
        }

        /// <summary>
        /// Deactivates talentView after the delay; viewTalent passes 1 second.
        /// </summary>
        IEnumerator waitTime(float time)
        {
            yield return new WaitForSeconds(time);
            talentView.SetActive(false);
        }

        public void showCombination(List<int> array)
        {
            StartCoroutine(showArray(array));
        }

        IEnumerator showArray(List<int> array)
        {
            foreach (Transform child in parentGrid.transform)
            {
                Destroy(child.gameObject);
            }
            bool mouseDown = false;
            // 30 waits of 0.25 s give 7.5 s, and polling at every step catches touches that begin
            // and end within the wait.
            for (int i = 0; i < 30; i++)
            {
                yield return new WaitForSeconds(0.25f);
                //If the player touches the board while waiting, the hint is not shown
                if (MainObject.touchedList.Count > 0)
                {
                    mouseDown = true;
                }
            }
            // The hint needs both no touch during the wait and none at this moment.
            if (MainObject.touchedList.Count == 0 && !mouseDown)
            {
                GetComponent<AudioControl>().selectionPlay();
                foreach (Transform child in GetComponent<ObjectController>().parent.transform)
                {
                    MainObject mainObject = child.GetComponent<MainObject>();
                    foreach (int item in array)
                    {
                        if (mainObject.index == item)
                        {
                            GameObject marker = Instantiate(selecter, child.transform.position, Quaternion.identity);
                            marker.transform.SetParent(parentGrid.transform);
                            Vector3 scale = child.transform.localScale;
                                // Grows the object to 1.5 times its scale over 0.5 s and snaps it
                                // back, then a 0.5 s tween to the same scale only delays removal,
                                // so each marker lasts about one second.
                                child.transform.DOScale(scale* 1.5f, 0.5f).OnComplete(() => {
                                    child.transform.localScale = scale;
                                    child.transform.DOScale(scale, 0.5f).OnComplete(() => {
                                        Destroy(marker);
                                    });
                                    
                                    });
                            
                        }
                    }

                }
            }
        }
    }
}
