/*
 * Keeps a bullet count capped at 6 and shows it as a "+n" label and as lit icons. bulletControl
 * sets the count and switches the six bullet fields at once. bulletChildControl sets the same
 * count but reveals icons through two coroutines that run side by side: bulletMove swings
 * bulletbox out to bulletLastPostion and back, and bulletShake turns on bulletbox children one at
 * a time. Start must run first, because it records the resting position and scale that bulletMove
 * returns to.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using DG.Tweening;
using Assets.Script.API;
using Assets.Script.AudioController;

namespace Assets.Script
{
    public class BulletContontroller : MonoBehaviour
    {
        /*This class is used adding bullets in game screen
         * Text box is used to show the count of bullets present in the screen 
         */
        public TextMeshProUGUI bulletText;
        public GameObject bullet1;
        public GameObject bullet2;
        public GameObject bullet3;
        public GameObject bullet4;
        public GameObject bullet5;
        public GameObject bullet6;

        public GameObject bulletbox;
        /// <summary>
        /// Current bullet count, shared by both add paths and read by getBulletCount; both paths
        /// clamp it at 6 on the high side only.
        /// </summary>
        private int value;
        public GameObject bulletLastPostion;
        private Vector3 firstBulletPostion;
        private Vector3 firstBulletScale;
        /// <summary>
        /// Written by bulletMove as 0.2 × (new bullets + 3), so 3 new bullets give 1.2.
        /// </summary>
        public float deltaTime;

        void Start()
        {
            // Hides every child of bulletbox, so the box starts empty to match the "+0" label.
            bulletRefersh();
            bulletText.text = "+" + 0;
            // Before Start runs these hold Vector3.zero, and bulletMove would shrink and move the
            // box there.
            firstBulletPostion = bulletbox.transform.position;
            firstBulletScale = bulletbox.transform.localScale;

        }

        public void bulletControl(int bulletValue)
        {
            // A negative bulletValue lowers the count as given: 5 plus -2 gives 3, while 4 plus 5
            // clamps to 6.
            if (value + bulletValue > 6)
            {
                value = 6;
            }
            else
            {
                value += bulletValue;
            }

            if (value < 7)
            {
                bulletText.text = "+" + value;

                // Each branch lights the first value icons and darkens the rest, so 3 lights
                // bullet1 to bullet3; a count outside 0 to 6 matches no branch and leaves the
                // icons as they were.
                if (value == 0)
                {
                    bullet1.SetActive(false);
                    bullet2.SetActive(false);
                    bullet3.SetActive(false);
                    bullet4.SetActive(false);
                    bullet5.SetActive(false);
                    bullet6.SetActive(false);
                }

                if (value == 1)
                {
                    bullet1.SetActive(true);
                    bullet2.SetActive(false);
                    bullet3.SetActive(false);
                    bullet4.SetActive(false);
                    bullet5.SetActive(false);
                    bullet6.SetActive(false);
                }

                if (value == 2)
                {
                    bullet1.SetActive(true);
                    bullet2.SetActive(true);
                    bullet3.SetActive(false);
                    bullet4.SetActive(false);
                    bullet5.SetActive(false);
                    bullet6.SetActive(false);
                }

                if (value == 3)
                {
                    bullet1.SetActive(true);
                    bullet2.SetActive(true);
                    bullet3.SetActive(true);
                    bullet4.SetActive(false);
                    bullet5.SetActive(false);
                    bullet6.SetActive(false);
                }

                if (value == 4)
                {
                    bullet1.SetActive(true);
                    bullet2.SetActive(true);
                    bullet3.SetActive(true);
                    bullet4.SetActive(true);
                    bullet5.SetActive(false);
                    bullet6.SetActive(false);
                }

                if (value == 5)
                {
                    bullet1.SetActive(true);
                    bullet2.SetActive(true);
                    bullet3.SetActive(true);
                    bullet4.SetActive(true);
                    bullet5.SetActive(true);
                    bullet6.SetActive(false);
                }

                if (value == 6)
                {
                    bullet1.SetActive(true);
                    bullet2.SetActive(true);
                    bullet3.SetActive(true);
                    bullet4.SetActive(true);
                    bullet5.SetActive(true);
                    bullet6.SetActive(true);
                }
            }
        }

        /// <summary>
        /// This computes the clamped target and takes it as the count at once, so a second call
        /// during the animation adds to it; bulletShake shows the new icons one by one.
        /// </summary>
        public void bulletChildControl(int bulletValue)
        {
            /*Method for calling bullet Move and bullet shake Method */

            int target = 0;

            // Same upper clamp as bulletControl: value 5 plus 4 gives target 6.
            if(value+ bulletValue > 6)
            {
                target = 6;
            }
            else
            {
                target = (value + bulletValue);
            }
            // Passes only the number of new bullets, e.g. value 2 plus 3 gives target 5, so
            // bulletMove gets 3.
            StartCoroutine(bulletMove(target- value));
            // Icons from the current count up to target are turned on one by one.
            StartCoroutine(bulletShake(value, target));
            // Both coroutines start before their first wait, so bulletShake's closing label reads
            // this new total, not the starting count.
            value = target;

        }

        /// <summary>
        /// Deactivates each direct child of bulletbox; only Start calls it.
        /// </summary>
        private void bulletRefersh()
        {
            /*Method for Bullet refresh*/
            foreach (Transform child in bulletbox.transform)
            {
                child.gameObject.SetActive(false);
            }
        }

        public int getBulletCount()
        {
            return value;
        }


        /// <summary>
        /// Hold time is 0.3 × (n + 3). For 3 new bullets that is 1.8 s, while bulletShake needs 0.2
        /// + 0.3 × 3 = 1.1 s, so the box always returns 0.7 s after the last icon lights.
        /// </summary>
        IEnumerator bulletMove(int bulletValue)
        {
            deltaTime = 0.2f*(bulletValue + 3);
            bulletbox.transform.DOScale(firstBulletScale * 3, 0.3f);
            bulletbox.transform.DOMove(bulletLastPostion.transform.position, 0.3f, true);
            bulletbox.transform.DOPunchRotation(new Vector3(0,0,360), 0.3f,2,0);

            yield return new WaitForSeconds((0.3f * (bulletValue+3)));
            // Spins the opposite way to the outbound punch, then shrinks and moves back to the
            // values stored in Start.
            bulletbox.transform.DOPunchRotation(new Vector3(0, 0, -360), 0.3f,2,0);
            bulletbox.transform.DOScale(firstBulletScale, 0.3f);
            bulletbox.transform.DOMove(firstBulletPostion, 0.3f, true);
            
        }

        /// <summary>
        /// from is the first child index and count is the exclusive end index (the target total),
        /// not a number of bullets.
        /// </summary>
        IEnumerator bulletShake(int from, int count)
        {
            
            yield return new WaitForSeconds(0.2f);

            // from 2 and count 5 light children 2, 3 and 4, one every 0.3 s after a 0.2 s start
            // delay; bulletbox needs at least count children or GetChild throws.
            for (int x = from; x < count; x++)
            {
                yield return new WaitForSeconds(0.3f);
                bulletbox.transform.GetChild(x).gameObject.SetActive(true);
                // The punch size is taken from bullet1's scale, not from the child's own scale.
                bulletbox.transform.GetChild(x).DOPunchScale(bullet1.transform.localScale * 10, 0.3f, 1, 0);
                bulletbox.transform.GetChild(x).DOPunchRotation(new Vector3(0, 0, 360), 0.3f,1,0);
                // An AudioControl is needed on this same GameObject; it plays once per icon.
                this.GetComponent<AudioControl>().gunCollectPlay();
            }
            bulletText.text = "+" + value;

        }
    }
}
