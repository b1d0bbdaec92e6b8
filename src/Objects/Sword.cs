/*
 * Handles sword tiles, whose chains can also take in enemies, because Enime accepts a chain whose
 * starting kind is sword. A press starts the chain and records the kind and index in MainObject's
 * statics. Hovering appends a neighbouring sword or backtracks one step, and release resets the
 * kind and index. Update keeps isSelected in step with touchedList, restores the color and resets
 * the click volume when the clip has ended.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace Assets.Script.Objects
{
    public class Sword : MainObject
    {
        void Start()
        {
            // Cached for Update to restore after deselection.
            color = GetComponent<Renderer>().material.color;
            positionX = transform.position.x;
            positionY = transform.position.y;

            name = ObjectNames.sword;
        }

        private void OnMouseDown()
        {
            // A second press on a selected sword does not add it to the list again.
            if (!isSelected)
            {
                vibrateHandler();
                if (AudioController.AudioControl.sound)
                    clickAudio.PlayOneShot(clip);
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
            touchedObject = string.Empty;
            touchedIndex = -10;
            mousePress = true;
        }

        private void OnMouseOver()
        {
            if (touchedObject == name)
            {
                // Adjacency is taken from the last chained tile, which may be an enemy that joined
                // this sword chain.
                if (indexHandler(index) && !isSelected)
                {
                   
                    if (AudioController.AudioControl.sound)
                    {
                        // Example: with three tiles chained, 1 - 0.75 = 0.25 is below 0.3, so the
                        // volume is 0.3.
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


                // Returning over the tile before the newest removes the newest entry, once per
                // hover frame until this sword is last.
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
                // Matched by index, so the sword stays selected while its slot is anywhere in the
                // chain.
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
            // Allows the next selection animation only after every tween above has finished.
            yield return new WaitForSeconds(0.7f);
            selectionDelay = false;
        }
    }
}
