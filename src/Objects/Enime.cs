/*
 * Lets enemy tiles join a chain that a sword press started, or a chain of enemies while
 * PowerController.berserk is set. A press on an enemy still starts a chain under the enemy name,
 * but other enemies extend it only in berserk. Adjacency, click volume and backtracking work
 * through MainObject.indexHandler and the shared touchedList. Update restores the cached color
 * once this index is gone from the list.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using Assets.Script.AudioController;
using Assets.Script.PowerControl;

namespace Assets.Script.Objects
{
    public class Enime : MainObject
    {
        public int value;

        void Start()
        {
            color = GetComponent<Renderer>().material.color;

            positionX = transform.position.x;
            positionY = transform.position.y;

            name = ObjectNames.enime;
        }

        private void OnMouseDown()
        {
            if (!isSelected)
            {
                vibrateHandler();
                // The click is gated by the sound setting, and vibrateHandler applies the vibrate
                // setting separately.
                if (AudioControl.sound)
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

            // The volume reset sits here rather than in Update, so it only happens while the
            // pointer is over this enemy.
            if (!clickAudio.isPlaying) clickAudio.volume = 1f;

            // Checks the kind that started the chain, not the kind of the last tile. A sword chain
            // therefore accepts enemies at any step, mixed with more swords.
            if (touchedObject == ObjectNames.sword || (PowerController.berserk && touchedObject == ObjectNames.enime))
            {
                if (indexHandler(index) && !isSelected)
                {
                    if (AudioControl.sound)
                    {
                        // Count is read before adding this enemy: one tile already chained gives
                        // 0.75, and three or more give the 0.3 floor.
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

                // Returning to the tile before the newest one removes the newest. This undoes one
                // step per hover frame until this enemy is last.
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
                // Compared by index, so the enemy stays selected while any list entry shares its
                // slot.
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
            // selectionDelay stays true for 0.7 s, enough for every tween above to finish.
            yield return new WaitForSeconds(0.7f);
            selectionDelay = false;
        }
    }
}
