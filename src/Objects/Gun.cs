/*
 * Handles one gun tile during a drag. A press starts a gun chain in MainObject's static state.
 * Hovering over a gun that borders the last chained tile appends it with a quieter click, and
 * returning to the previous tile drops the newest entry. Update keeps isSelected only while some
 * entry shares this tile's index and then restores the cached color. It also resets the click
 * volume to full once no sound is playing.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace Assets.Script.Objects
{
    public class Gun : MainObject
    {
         void Start()
        {
            // Captured at start so Update can undo any tint once the tile leaves the chain.
            color = GetComponent<Renderer>().material.color;
            positionX = transform.position.x;
            positionY = transform.position.y;


            name = ObjectNames.gun;
        }

        private void OnMouseDown()
        {
            // Pressing a gun that is already selected does nothing, so it is not added to the list
            // again.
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
            mousePress = true;
            touchedObject = string.Empty;
            touchedIndex = -10;
        }

        private void OnMouseOver()
        {
            if (touchedObject == name)
            {
                // Adjacency is measured from the last chained tile, so the drag must move one
                // neighbour at a time.
                if (indexHandler(index) && !isSelected)
                {
                    if (AudioController.AudioControl.sound)
                    {
                        // Example: with two tiles chained, the volume is 1 - 0.5 = 0.5. With four
                        // it would be 0, so 0.3 is used.
                        if(1f - 0.25f*touchedList.Count<0.3f)
                            clickAudio.volume = 0.3f;
                        else
                            clickAudio.volume = 1f - 0.25f*touchedList.Count;
                        clickAudio.PlayOneShot(clip);
                    }

                    isSelected = true;
                    touchedList.Add(this);
                    if (!selectionDelay)
                        StartCoroutine(selectionHandler());
                }


                // When the pointer goes back over the second-to-last tile, the newest entry is
                // removed.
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
                // Scans the whole list, so the result does not depend on where in the chain this
                // gun sits.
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
            // The two z rotations start 0.2 s apart, giving a wobble in both directions, while the
            // scale and z-position punches run for 0.5 s alongside.
            transform.DOPunchRotation(new Vector3(0, 0, 45), 0.2f);
            transform.DOPunchScale((transform.localScale * 1.1f), .5f);
            transform.DOPunchPosition(new Vector3(0, 0, -3), 0.5f);
            transform.DOPunchRotation(new Vector3(0, 0, -45), 0.3f).SetDelay(0.2f);
            yield return new WaitForSeconds(0.7f);
            selectionDelay = false;
        }
    }
}
