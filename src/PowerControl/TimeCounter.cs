/*
 * Shows a power's description while its icon is pressed and measures how long the press lasts. The
 * panel slide works as in PowerController and shares the static discriptionShows counter with it,
 * so the latest showing from either class is the one that slides the panel out.
 */
using Assets.Script.AudioController;
using Assets.Script.Objects;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Assets.Script.PowerControl
{
   public class TimeCounter : MonoBehaviour
    {
        public  GameObject powerdiscription,powerDislastPos,powerDisFirstPos;
        public int index;
        float time;
        // Counts the times the shared description panel was shown, by an icon or a power: only
        // the latest showing slides it back.
        internal static int discriptionShows;
        /// <summary>
        /// getTime returns the press start time while the icon is held and the held duration after
        /// release; for example, down at 12.0 and up at 12.7 gives 0.7.
        /// </summary>
        private void OnMouseDown()
        {
            time = Time.time;
            print(time);
            powerDiscriptionShow(index);
        }
        private void OnMouseUp()
        {
            print(time);
            time = Time.time - time;
        }
        public float getTime()
        {
            return time;
        }
        private void powerDiscriptionShow(int index)
        {
            powerdiscription.transform.DOKill();
            powerdiscription.transform.position = powerDislastPos.transform.position;
            powerdiscription.SetActive(true);
            foreach (Transform obj in powerdiscription.transform)
            {
                obj.gameObject.SetActive(false);
            }

            StartCoroutine(powerViewControl(index));
        }
        private IEnumerator powerViewControl(int index)
        {
            int show = ++discriptionShows;
            int count = 0;
            foreach (Transform obj in powerdiscription.transform)
            {
                if (count == index)
                {
                    obj.gameObject.SetActive(true);
                    break;
                }
                count++;
            }
            powerdiscription.transform.DOMove(powerDisFirstPos.transform.position, 0.3f, true).OnComplete(delegate () { });
            yield return new WaitForSeconds(2);
            if (show == discriptionShows)
                powerdiscription.transform.DOMove(powerDislastPos.transform.position, 0.5f, true);
        }
    }
}
