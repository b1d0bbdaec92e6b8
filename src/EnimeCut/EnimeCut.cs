/*
 * Draws a two-point line from press to release when the collider is a trigger, and cutEnime pulses
 * the object's scale before restoring it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace Assets.Script.EnimeCut
{

    public class EnimeCut : MonoBehaviour
    {
        LineRenderer linerend;
        Vector3 firstTouchPostion;
        bool firstPostionTouched;

        // Start is called before the first frame update
        void Start()
        {
            linerend = GetComponent<LineRenderer>();
        }

        private void OnMouseDown()
        {
            Debug.Log("down");
            // Trigger colliders only; the flag set here lets OnMouseUp draw only for a press that
            // began on a trigger.
            if (GetComponent<Collider2D>().isTrigger)
            {
                firstPostionTouched = true;
                // The touch is turned from screen pixels into world space, where the line is drawn.
                firstTouchPostion = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Both endpoints are pinned at z -200, so the line's depth is the same whatever
                // the camera depth.
                firstTouchPostion.z = -200;
            }
        }

        private void OnMouseUp()
        {
            if (GetComponent<Collider2D>().isTrigger && firstPostionTouched)
            {
                // Resizes the line to exactly two points, dropping any earlier ones.
                linerend.SetVertexCount(2);
                linerend.SetPosition(0, firstTouchPostion);
                Vector3 releasePostion = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                linerend.SetPosition(1, new Vector3(releasePostion.x, releasePostion.y, -200));
                firstPostionTouched = false;
            }
        }


        public void cutEnime()
        {
            StartCoroutine(countTime());
        }

        IEnumerator countTime()
        {
            Vector3 initialScale = transform.localScale;
            yield return new WaitForSeconds(1);
            // Each step tweens to 1.1 × the current scale, so the growth compounds: after five
            // steps it is about 1.61 × the start. The scale then snaps back to initialScale.
            for (int x = 0; x < 5; x++)
            {
                transform.DOScale(transform.localScale * 1.1f, 0.5f);
                yield return new WaitForSeconds(0.5f);
            }
            transform.localScale = initialScale;
        }
    }
}
