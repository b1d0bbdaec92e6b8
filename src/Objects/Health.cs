/*
 * Runs the drag-chain behaviour for a health tile. OnMouseDown opens a health chain and records
 * the kind and index in the statics. OnMouseOver adds neighbouring health tiles or trims the chain
 * on backtrack, and OnMouseUp clears the kind and index. Update ties isSelected to whether this
 * index still appears in touchedList and then puts the original color back. selectionHandler plays
 * the punch animation, and selectionDelay keeps it from overlapping.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace Assets.Script.Objects
{
    public class Health : MainObject
    {
      
        void Start()
        {
            // Kept so the tint can be undone after deselection.
            color = GetComponent<Renderer>().material.color;
            positionX = transform.position.x;
            positionY = transform.position.y;

            // The name field is compared against touchedObject, so a health chain only grows
            // through health tiles.
            name = ObjectNames.health;
        }

        private void OnMouseDown()
        {
            // The guard keeps a second press on this tile from adding it to the chain again.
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
                if (indexHandler(index) && !isSelected)
                {
                    if (AudioController.AudioControl.sound)
                    {
                        // The chain length before this tile sets the volume: 1 tile gives 0.75, 2
                        // give 0.5, and 3 or more give 0.3.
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


                // Example: with chain 3, 8, 13 and the pointer back on 8, the entry for 13 is
                // removed. Tile 13 loses its selection on its next Update.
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
            // PlayOneShot uses the source's current volume, so the volume goes back to full once
            // the click has ended.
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
            // Waits until all tweens, including the one delayed by 0.2 s, have had time to end.
            yield return new WaitForSeconds(0.7f);
            selectionDelay = false;
        }
    }
}
