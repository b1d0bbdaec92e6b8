/*
 * Makes a bullet tile part of the drag chain kept in MainObject's static fields. A press starts a
 * bullet chain. Hovering over a bullet next to the last chained tile appends it, and sliding back
 * onto the previous tile drops the newest entry. Release clears the chain's kind and index but
 * leaves touchedList for other code to empty. Each frame, Update checks whether this tile's index
 * is still listed and restores the cached color once it is not.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace Assets.Script.Objects
{
    public class Bullet : MainObject
    {
        private void Start()
        {
            // Cached once so Update can put the original material color back after the tile leaves
            // the chain.
            color = GetComponent<Renderer>().material.color;
            positionX = transform.position.x;
            positionY = transform.position.y;

            name = ObjectNames.bullet;
        }

        private void OnMouseDown()
        {
            if (!isSelected)
            {
                vibrateHandler();
                if (AudioController.AudioControl.sound)
                    clickAudio.PlayOneShot(clip);

                touchedObject = name;
                touchedIndex = index;
                touchedList.Add(this);

                // Skips the punch tweens while a previous set on this tile is still running.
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
                        // Volume drops by a quarter for each tile already chained, with a floor of
                        // 0.3: one tile gives 0.75, two give 0.5, and three give a raw 0.25, which
                        // is raised to 0.3.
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


                // Backtracking: if this tile is second to last, the pointer has come back to it,
                // so the newest entry is removed. With chain 7, 8, 9 and the pointer on 8, tile 9
                // is dropped, and 9's own Update then clears its selection.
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
                foreach (var item in touchedList)
                {
                    if (index == item.index)
                        stillTouched = true;
                }

                isSelected = stillTouched;
            }

            if (!isSelected)
            {
                GetComponent<Renderer>().material.color = color;
            }
        }

        IEnumerator selectionHandler()
        {
            selectionDelay = true;
            transform.DOPunchRotation(new Vector3(0, 0, 45), 0.2f);
            transform.DOPunchScale((transform.localScale * 1.1f), .5f);
            transform.DOPunchPosition(new Vector3(0, 0, -3), 0.5f);
            transform.DOPunchRotation(new Vector3(0, 0, -45), 0.3f).SetDelay(0.2f);
            yield return new WaitForSeconds(0.7f);
            selectionDelay = false;
        }
    }
}
