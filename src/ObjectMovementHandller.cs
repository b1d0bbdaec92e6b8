/*
 * Plays the exit animation for tiles leaving the board and destroys each tile when its animation
 * ends. ObjectController calls movementChoose for each removed chain tile and shootEnime for each
 * enemy hit by the gun. Coins, shields and health fly toward their UI boxes, enemies fade behind a
 * blood effect, and other kinds are removed at once. deltaTime holds the length set by the latest
 * animation to run, and ObjectController reads it to extend its input lock.
 */
using Assets.Script.Objects;
using DG.Tweening;
using System.Collections;
using UnityEngine;

namespace Assets.Script
{
    public class ObjectMovementHandller : MonoBehaviour
    {
        public GameObject coinBox;
        public GameObject bulletHoles;
        public GameObject sheildBox;
        public GameObject healthBox;
        public GameObject enimeBlood;
       
        /// <summary>
        /// Set to 0.6 by the fly animations and to 0.5 by a shot.
        /// </summary>
        public  float deltaTime;
        public void movementChoose(GameObject child,string name,int index)
        {

            if (name == ObjectNames.coin)
            {
                StartCoroutine(this.coinMove(child.gameObject));
            }
            else if (name == ObjectNames.sheild)
            {
                StartCoroutine(this.sheildMove(child.gameObject));
            }
            else if (name == ObjectNames.health)
            {
                StartCoroutine(this.healthMove(child.gameObject));
            }
            else if (name == ObjectNames.enime)
            {
               // With shadows on, a touched enemy uses up the power through shadowsButtonClicked
               // and is removed at once, marked -1, with no fade.
               if(PowerControl.PowerController.shadows)
                {
                    GetComponent<PowerControl.PowerController>().shadowsButtonClicked();
                    child.GetComponent<MainObject>().index = -1;
                    Destroy(child.gameObject);
                }
                else {

                    StartCoroutine(this.enimyClicked(child.gameObject));
                }
            }
            else
            {
                // Sword, gun, bullet and any other name are destroyed with no animation.
                Destroy(child.gameObject);
            }

        }

        public IEnumerator coinMove(GameObject moveble)
        {
            deltaTime = 0.6f;
            // Flies to the coin box at z -400 with a punch of scale and rotation while shrinking
            // to 90 %, and is destroyed when the 0.6 s tweens end.
            moveble.transform.DOMove(new Vector3(this.coinBox.transform.position.x, this.coinBox.transform.position.y, -400), 0.6f, true);
            moveble.transform.DOPunchScale(moveble.transform.localScale * (1f), 0.6f, 1, 1f);
            moveble.transform.DOPunchRotation(new Vector3(360f, 0, 0), 0.6f, 4, 1f);
            moveble.transform.DOScale(moveble.transform.localScale * (0.9f), 0.6f);
            GetComponent<AudioController.AudioControl>().coinPitchPlay();
            yield return new WaitForSeconds(0.6f);
            Destroy(moveble.gameObject);
        }

        public void shootEnime(GameObject enime, float waitTime)
        {
            StartCoroutine(this.shootAnimate(enime, waitTime));
        }

        IEnumerator shootAnimate(GameObject moveble, float waitTime)
        {
            // Shot k waits k + 0.5 s, and the bullet hole then stays 0.8 s. With shadows on, the
            // kill also drops a coin worth 5 that flies to the coin box and clears shadows, so
            // only one kill pays out.
            yield return new WaitForSeconds(waitTime + 0.5f);
            GetComponent<AudioController.AudioControl>().gunShootPlay();
            deltaTime = 0.5f;
            GameObject shootObject = Instantiate(bulletHoles, new Vector3(moveble.transform.position.x, moveble.transform.position.y, -10f), Quaternion.identity);
            yield return new WaitForSeconds(0.8f);
            if(PowerControl.PowerController.shadows)
            {
                GameObject tempCoin = Instantiate(GetComponent<ObjectController>().coin, moveble.transform.position, Quaternion.identity);
                GetComponent<CoinCounter>().coinCounter(5);
                PowerControl.PowerController.shadows = false;
               StartCoroutine(GetComponent<ObjectMovementHandller>().coinMove(tempCoin));
            }
            Destroy(shootObject.gameObject);
            Destroy(moveble.gameObject);
        }

        IEnumerator sheildMove(GameObject moveble)
        {
            deltaTime = 0.6f;
            moveble.transform.DOMove(new Vector3(this.sheildBox.transform.position.x, this.sheildBox.transform.position.y, -100), 0.6f, true);
            moveble.transform.DOPunchScale(moveble.transform.localScale * (3f), 0.6f, 1, 1f);
            moveble.transform.DOScale(moveble.transform.localScale * (0.7f), 0.6f);
            yield return new WaitForSeconds(0.6f);
            Destroy(moveble.gameObject);
        }
        IEnumerator healthMove(GameObject moveble)
        {
            GetComponent<AudioController.AudioControl>().healthPitchPlay();
            deltaTime = 0.6f;
            // The target takes x from healthBox, y from sheildBox and z -500.
            moveble.transform.DOMove(new Vector3(this.healthBox.transform.position.x, this.sheildBox.transform.position.y, -500), 0.6f, true);
            moveble.transform.DOPunchScale(moveble.transform.localScale * (3f), 0.6f, 1, 1f);
            moveble.transform.DOScale(moveble.transform.localScale * (0.7f), 0.6f);
            yield return new WaitForSeconds(0.6f);
            Destroy(moveble.gameObject);
        }
        IEnumerator enimyClicked(GameObject enime)
        {
            // The sprite fades over 1 s and is destroyed on completion, while the blood effect
            // lasts the same 1 s.
            enime.GetComponent<SpriteRenderer>().DOFade(0, 1f).OnComplete(() => {

                Destroy(enime.gameObject);
            });
            GetComponent<AudioController.AudioControl>().enimyKillPlay();
            GameObject tempEnimeBlood = Instantiate(enimeBlood, new Vector3(enime.transform.position.x, enime.transform.position.y, -10f), Quaternion.identity);
            yield return new WaitForSeconds(1f);
            Destroy(tempEnimeBlood.gameObject);
        }

    }
}
