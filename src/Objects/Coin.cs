/*
 * Gives coin tiles the same press, drag and backtrack handling as the other tile kinds, building
 * the shared touchedList one adjacent coin at a time. Its Update clears isSelected once the coin's
 * index has left the list. Unlike the other kinds, it never writes the cached color back to the
 * material.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace Assets.Script.Objects
{
    public class Coin : MainObject
    {
        /// <summary>
        /// Static, so one value is shared by every coin.
        /// </summary>
        public static int coinValue = 1;

        void Start()
        {
            color = GetComponent<Renderer>().material.color;
            positionX = transform.position.x;
            positionY = transform.position.y;
            rotateZ = transform.rotation.z;
            name = ObjectNames.coin;
        }

        private void OnMouseDown()
        {
            if (!isSelected)
            {
                if (AudioController.AudioControl.sound)
                    clickAudio.PlayOneShot(clip);
                vibrateHandler();
                // Only tiles whose name equals this string will extend the chain in OnMouseOver.
                touchedObject = name;
                touchedIndex = index;
                touchedList.Add(this);

                if (!selectionDelay)
                    StartCoroutine(selectionHandler());

                isSelected = true;
                mousePress = false;
            }
        }

        private void OnMouseUp()
        {
            mousePress = true;
            touchedObject = string.Empty;
            touchedIndex = -10;
        }

        private void OnMouseOver()
        {
            if (touchedObject == name)
            {
                if (indexHandler(index) && !isSelected)
                {
                    if (AudioController.AudioControl.sound)
                    {
                        // Count is read before this coin is appended. The second tile of a chain
                        // plays at 0.75, and the fourth and later tiles play at the 0.3 floor.
                        if (1f - 0.25f * touchedList.Count < 0.3f)
                            clickAudio.volume = 0.3f;
                        else
                            clickAudio.volume = 1f - 0.25f * touchedList.Count;
                        clickAudio.PlayOneShot(clip);
                    }

                    isSelected = true;
                    touchedList.Add(this);
                    if (!selectionDelay)
                        StartCoroutine(selectionHandler());
                }


                // Runs on every hover frame. Resting on the second-to-last coin trims the newest
                // entry, after which this coin is last and the check stops matching.
                if (touchedList.Count > 1)
                {
                    if (touchedList[touchedList.Count - 2].index == index)
                    {
                        touchedList.RemoveAt(touchedList.Count - 1);
                    }
                }
            }
        }


        private void Update()
        {
            if (!clickAudio.isPlaying) clickAudio.volume = 1f;

           if (isSelected)
            {
                bool stillTouched = false;
                // Matches by grid index, not by reference, so any entry with the same index keeps
                // this coin selected.
                foreach (var item in touchedList)
                {
                    if (index == item.index)
                        stillTouched = true;
                }

                isSelected = stillTouched;
            }
        }

        IEnumerator selectionHandler()
        {
            selectionDelay = true;

            transform.DOPunchRotation(new Vector3(0, 0, 45), 0.2f);
            transform.DOPunchScale((transform.localScale * 1.1f), .5f);
            transform.DOPunchPosition(new Vector3(0, 0, -3), 0.5f);
            transform.DOPunchRotation(new Vector3(0, 0, -45), 0.3f).SetDelay(0.2f);
            // Waits 0.7 s, which outlasts the 0.5 s punches and the delayed rotation (0.2 s delay
            // plus 0.3 s), before another selection may animate.
            yield return new WaitForSeconds(0.7f);

            selectionDelay = false;
        }
    }
}
