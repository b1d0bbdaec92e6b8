/*
 * Runs the power shop shown between levels. On even levels, powerLevelController waits a given
 * time, then unlocks the first powerCount entries of powerSelectingWindow and opens powerUIWindow.
 * activePower buys an entry: it takes the entry's coin cost, shows the matching slot in
 * selectivePower (the in-game buttons PowerController disables after use) and plays a coin
 * animation. After three purchases the window closes. FixedUpdate enlarges the entry matching the
 * scroll position and chooses which guide arrow to show, and cancelClicked closes the window after
 * setting the shield and enemy labels to LevelController's values.
 */
using Assets.Script.AudioController;
using Assets.Script.Objects;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Script.PowerControl
{
    /// <summary>
    /// this class controls everything about power view ui power structur 
    /// </summary>
    public class PowerUIController : MonoBehaviour
    {
        public ScrollRect scroll;
        /// <summary>
        /// Counts purchases in the current window; it is reset to 0 when it reaches 3 and in
        /// cancelClicked.
        /// </summary>
        private int buttonCount;//no of button clicked
        public GameObject selectivePower;//powers that put to game
        public GameObject powerSelectingWindow, powerUIWindow;//power grid,whole window
        private int destroyEnemyCount;//to calculate enemy destoru=ing count 
        public GameObject coinPurchase;
        [Header("power grid")]
        public GameObject shadows, escape, poison, godasRay, beast, midsFist, benserk, bastard;//all power images

        [Header("power Arrow")]
        /// <summary>
        /// power guid arrows
        /// </summary>
        public GameObject arrowUp, arrowDown;
        private void Start()
        {//deatil colora hide
            arrowDown.SetActive(false);
            arrowUp.SetActive(false);
        }
        /// <summary>
        /// Turns the scroll position into a step from 0 to 10; for example, y 0.42 gives 4.
        /// </summary>
        private void FixedUpdate()
        {
            //deac power horization
            int index = (int)(10 * scroll.normalizedPosition.y);
            int count = 0;
            // Odd steps (for example, 0.3 gives 3) change no scales, so the previous highlight
            // stays.
            if(index % 2 == 0)// normal position
            {
                foreach (Transform obj in powerSelectingWindow.transform)
                {
                    // Step 10 (top) highlights child 1, step 4 highlights child 4 and step 0
                    // (bottom) highlights child 6; every other child is set to 0.95.
                    if(-index / 2 + 6 == count)
                    {
                        obj.transform.localScale = new Vector3(1, 1, 1);//active power
                        count++;
                        continue;
                    }
                    obj.transform.localScale = new Vector3(0.95f,0.95f,0.95f);//deacutivating power
                    count++;
                }
            }
            
            /// calculating clamp value
            if(index<4)
            {
                // Below step 4 (scroll under 0.4) the up arrow shows; otherwise the down arrow
                // shows.
                arrowDown.SetActive(false);
                arrowUp.SetActive(true);
                // One punch at a time: a new one each step would start from an already punched
                // scale.
                if (!DOTween.IsTweening(arrowUp.transform))
                    arrowUp.transform.DOPunchScale(arrowUp.transform.localScale * 1.3f, 0.5f, 1, 0);
            }
            else
            {
                arrowDown.SetActive(true);
                arrowUp.SetActive(false);
                if (!DOTween.IsTweening(arrowDown.transform))
                    arrowDown.transform.DOPunchScale(arrowUp.transform.localScale * 1.3f, 0.5f, 1, 0);
            }

        }
        /// <summary>
        /// deavtive view in selective power
        /// </summary>
        public void deactivePowers()
        {
            // Hides only the first 8 children; any further children of selectivePower keep their
            // state.
            int count = 0;
            foreach (Transform obj in selectivePower.transform)
            {
                if(count==8)
                {
                    break;
                }
                obj.gameObject.SetActive(false);
                count++;
            }
        }
        /// <summary>
        /// active power view in selective power
        /// </summary>
        /// <param name="gameObject"></param>
        public void activePower(GameObject gameObject)
        {
            if (AudioControl.sound == true)
            {
                GetComponent<AudioControl>().powerClickedPlay();
            }
            
            // Re-enables the first 8 active power buttons on every purchase attempt, including any
            // that a used power had disabled.
            powerButtonClickedEnable();
            PowerDetails details = gameObject.GetComponent<PowerDetails>();
            // coinCount() > cost - 1 means at least cost coins: with cost 20, 20 coins buy the
            // power and 19 do not.
            if (GetComponent<CoinCounter>().coinCount()>details.coinCost-1 && buttonCount<3)
            {
                GetComponent<CoinCounter>().coinCounter( -details.coinCost);
                // details.index names both the slot shown here and the entry hidden in
                // powerSelectingWindow, so the two child lists must keep the same order.
                selectivePower.transform.GetChild(details.index).gameObject.SetActive(true);
                powerSelectingWindow.transform.GetChild(details.index).gameObject.SetActive(false);
                StartCoroutine(coinMove(details.coinCost,gameObject));
                buttonCount++;
            }
            else if (buttonCount < 3)
            {
                // With too few coins, coinPurchase is shrunk to zero over 0.1s, then shown and
                // grown to full size over 0.5s.
                coinPurchase.transform.DOScale(new Vector3(0, 0, 0), 0.1f).OnComplete(delegate()
                {
                    coinPurchase.SetActive(true);
                    coinPurchase.transform.DOScale(new Vector3(1,1,1), 0.5f);
                });
            }
            // Checked after either branch, so the third purchase closes the window at once.
            if (buttonCount == 3)
            {
                buttonCount = 0;
                powerUIWindow.SetActive(false);
            }

        }
        public int getButtonCount()
        {
            return buttonCount;
        }
        IEnumerator gameStartView()
        {
            deactivePowers();
            buttonClickedDisable();
            powerButtonClickedDisable();
            powerUIWindow.SetActive(true);
            yield return new WaitForSeconds(5);
            powerUIWindow.SetActive(false);
        }
        /// <summary>
        /// Child 0 of each selection entry holds its Button; this disables all of them, while
        /// buttonClickedEnable opens only the first powerCount.
        /// </summary>
        private void buttonClickedDisable()
        {
            foreach (Transform obj in powerSelectingWindow.transform)
            {
                obj.transform.GetChild(0).GetComponent<Button>().interactable = false;
            }

        }
        public void powerLevelController(int level,float time)
        {
            // (0, 1) puts the scroll at the top, which FixedUpdate reads as step 10.
            scroll.normalizedPosition = new Vector2(0, 1);
            buttonClickedDisable();
            powerButtonClickedDisable();
            deactivePowers();
            coinPurchase.SetActive(false);

            //defualt is level 1 no power on level one 
            if (level % 2 == 0)//if level =2 has powers too 
            {
                // Even levels open the shop after time seconds with as many entries as
                // LevelController grants; odd levels, for example 3, close it instead.
                int powerCount = GetComponent<LevelController>().getPowerValue();
                StartCoroutine(showPowerView(time, powerCount));
            }
            else
            {
                powerUIWindow.SetActive(false);
            }



        }
        /// <summary>
        /// Enables only the first powerCount entries; with 3, children 0 to 2 become usable and the
        /// rest stay disabled from earlier.
        /// </summary>
        private void buttonClickedEnable(int powerCount)
        {
            int count = 0;
            foreach (Transform obj in powerSelectingWindow.transform)
            {
                if (count < powerCount)
                {
                    obj.transform.GetChild(0).GetComponent<Button>().interactable = true;
                }
                count++;
            }

        }
        private void powerButtonClickedEnable()
        {
            int count = 0;
            foreach (Transform obj in selectivePower.transform)
            {
                if (count == 8)
                {
                    break;
                }
                obj.transform.GetComponent<Button>().interactable = true;
                count++;
            }

        }
        private void powerButtonClickedDisable()
        {
            int count = 0;
            foreach (Transform obj in selectivePower.transform)
            {
                if (count == 8)
                {
                    break;
                }
                obj.transform.GetComponent<Button>().interactable = false;
                count++;
            }
            
        }

        /// <summary>
        /// Shows every entry again, including ones hidden by earlier purchases.
        /// </summary>
        private void powerSelecterActive()
        {

            foreach (Transform obj in powerSelectingWindow.transform)
            {
               obj.transform.gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// Hides child 3 only on the first powerCount entries; later entries keep it shown.
        /// </summary>
        private void chainDeactive(int powerCount)
        {
            int count = 0;
            foreach (Transform obj in powerSelectingWindow.transform)
            {
                if (count < powerCount)
                {
                    obj.transform.GetChild(3).gameObject.SetActive(false);
                }
                count++;
            }
        }
        /// <summary>
        /// Everything stays locked during the wait. Afterwards it unlocks the first powerCount
        /// entries, shows all entries, opens the window and re-enables the active slots.
        /// </summary>
        private IEnumerator showPowerView(float time, int powerCount)
        {
            buttonClickedDisable();
            powerButtonClickedDisable();
            deactivePowers();//deactive pwer button view
            yield return new WaitForSeconds(time);
            chainDeactive(powerCount);
            buttonClickedEnable(powerCount);
            powerSelecterActive();
            powerUIWindow.SetActive(true);
            powerButtonClickedEnable();
        }
        public void cancelClicked()
        {
            buttonCount = 0;
            // int.Parse throws a FormatException if the label is not a whole number. Example:
            // shield text 40 with max 60 punches the label, and then it is set to 60.
            if (int.Parse(GetComponent<UIControl>().sheilBarText.text) < GetComponent<LevelController>().getSheildMaxValue())
            {
                // The scale is saved before the punch and restored afterwards, so the label ends
                // at its original size.
                Vector3 tempScale = GetComponent<UIControl>().sheilBarText.transform.localScale;
                GetComponent<UIControl>().sheilBarText.transform.DOPunchScale(new Vector3(15, 15, 0), 1, 1, 0).OnComplete(delegate ()
                {
                    GetComponent<UIControl>().sheilBarText.transform.localScale = tempScale;
                });
            }
            GetComponent<UIControl>().sheildBarTextUpdate(GetComponent<LevelController>().getSheildMaxValue());
            if (int.Parse(GetComponent<UIControl>().enimeText.text) < GetComponent<LevelController>().getEnimeValue())
            {
                Vector3 tempScale = GetComponent<UIControl>().enimeText.transform.localScale;
                GetComponent<UIControl>().enimeText.transform.DOPunchScale(new Vector3(15, 15, 0), 1, 1, 0).OnComplete(delegate ()
                {
                    GetComponent<UIControl>().enimeText.transform.localScale = tempScale;
                });
            }
            GetComponent<UIControl>().enimeTextUpdate(GetComponent<LevelController>().getEnimeValue());
            powerUIWindow.SetActive(false);
        }
        /// <summary>
        /// coin moving from box to atm
        /// </summary>
        /// <param name="coinCount"></param>
        /// <returns></returns>
        private IEnumerator coinMove(int coinCount,GameObject lastPostion)
        {
            Vector3 tempVector = new Vector3(lastPostion.transform.position.x, lastPostion.transform.position.y, -500);
            GetComponent<PowerController>().powerPartical.transform.position = tempVector;
            GetComponent<PowerController>().powerPartical.SetActive(true);
            GetComponent<AudioControl>().coinLossPlay();
            List<GameObject> tempList = new List<GameObject>();
            // Spawns half the cost in coins by integer division: cost 15 gives 7 coins and cost 1
            // gives none. Each coin starts at coinBox and flies to the clicked entry at z -500.
            for (int i = 0; i < coinCount/2; i++)
            {
                GameObject newCoin = Instantiate(GetComponent<PowerController>().coin, new Vector3(GetComponent<PowerController>().coinBox.transform.position.x, GetComponent<PowerController>().coinBox.transform.position.y, -500), Quaternion.identity);
                newCoin.transform.DOMove(tempVector, 0.6f, true);
                newCoin.transform.DOPunchScale(newCoin.transform.localScale * 3, 0.6f, 1, 1.0f);
                newCoin.transform.DOPunchRotation(new Vector3(360, 0, 0), 0.6f, 4, 1.0f);
                newCoin.transform.DOScale(newCoin.transform.localScale * 0.9f, 0.6f);
                tempList.Add(newCoin);
                yield return new WaitForSeconds(0.1f);
            }
            // The particle is hidden as soon as the last coin spawns, not when the coins arrive.
            GetComponent<PowerController>().powerPartical.SetActive(false);
            // 0.8s outlasts the last coin's 0.6s tweens, so every coin has landed before all of
            // them are destroyed.
            yield return new WaitForSeconds(0.8f);
            for (int i = 0; i < coinCount/2; i++)
            {
                Destroy(tempList[i].gameObject);
            }
        }
        /// <summary>
        /// Shrinks the purchase prompt over 0.5s and only then hides it.
        /// </summary>
        public void coinPurchaseCancel()
        {
            coinPurchase.transform.DOScale(new Vector3(0, 0, 0), 0.5f).OnComplete(delegate()
            {
                coinPurchase.SetActive(false);
            });
        }
    }
}
