/*
 * Drives the drag-chain behaviour for a shield tile. A press starts a sheild chain through
 * MainObject's statics. Hovering extends it with neighbouring sheild tiles or, on backtrack, trims
 * the newest entry. Release clears the chain's kind and index. Update drops the selection once
 * this index has left touchedList and restores the cached color. The click volume is reset in
 * OnMouseOver, not in Update.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace Assets.Script.Objects
{
    public class Sheild : MainObject
    {
        void Start()
        {
            // Cached here so deselection can undo the tint.
            color = GetComponent<Renderer>().material.color;
            positionX = transform.position.x;
            positionY = transform.position.y;

            name = ObjectNames.sheild;
        }

        private void OnMouseDown()
        {
            // A press on a shield already in the chain is ignored.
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
            // Only runs while the pointer is over this tile, so the volume may stay lowered until
            // it is hovered again.
            if (!clickAudio.isPlaying) clickAudio.volume = 1f;

            if (touchedObject == name)
            {
                if (indexHandler(index) && !isSelected)
                {
                    if (AudioController.AudioControl.sound)
                    {
                        // Count is taken before this tile is added: 1 gives 0.75, 2 gives 0.5, and
                        // 3 or more is held at 0.3.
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

                // Going back to the second-to-last tile removes the newest one, shortening the
                // chain by one step.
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
            if (isSelected)
            {
                bool stillTouched = false;
                // Compared by index, so this shield stays selected while any entry has its slot.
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
            // 0.7 s covers the longest tween (0.5 s) and the delayed rotation that ends at 0.5 s.
            yield return new WaitForSeconds(0.7f);
            selectionDelay = false;
        }
    }
}
