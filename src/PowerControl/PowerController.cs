/*
 * Runs the in-game powers, each started from its button in PowerUIController.selectivePower. Most
 * handlers disable the clicked button's collider and its slot, flash its colour, play a click
 * sound, slide in the matching description, and then change the board. The board is the child list
 * of grid (ObjectController.parent for shadow and berserk), where each cell's MainObject name
 * marks it as a coin or an enemy. Public static flags mark shadow, berserk, poison and beast as
 * active. Shadow takes two calls: shadowButtonClick marks enemies, then shadowsButtonClicked pays
 * out for the enemies found in MainObject.touchedList. The description panel's slide-out is shared
 * with TimeCounter through its static counter.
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
    /// this class controlle all the power controller and powers
    /// </summary>
    public class PowerController : MonoBehaviour
    { [Header("game objects")]
        public GameObject coin, gun, grid;
        /// <summary>
        /// game objects
        /// </summary>
        public GameObject bullet, sword, sheild, health;
        /// <summary>
        /// coinBox's first child holds the TextMeshPro coin label. powerdiscription's children are
        /// description entries chosen by index. The panel rests at powerDislastPos and slides to
        /// powerDisFirstPos while it is shown.
        /// </summary>
        [Header("Movement Handle")]
        public GameObject coinBox, powerdiscription, powerDislastPos, powerDisFirstPos,powerPartical;
        [Header("Power control")]
        /// <summary>
        /// automatic power settings
        /// </summary>
        public static bool bastard, berserk, poison, beast, shadows = false ;
        /// <summary>
        /// starParticalSystem and glowParticalSystem are templates hidden in Start; poison clones
        /// the star and god ray toggles the glow.
        /// </summary>
        [Header("partical system")]
        public GameObject starParent, starParticalSystem,glowParticalSystem;
        /// <summary>
        /// start logic
        /// </summary>
        private float time;
        /// <summary>
        /// Hides everything at start, so any star clone must be activated explicitly and the glow
        /// appears only when god ray switches it on.
        /// </summary>
        private void Start()
        {
            powerPartical.SetActive(false);
            powerdiscription.SetActive(false);
            starParticalSystem.gameObject.SetActive(false);
            glowParticalSystem.gameObject.SetActive(false);
        }

        /// <summary>
        /// Second step of shadow: for each enemy in grid, it hides child 1 and, if an entry in
        /// MainObject.touchedList has the same index, spawns a coin there, passes 5 to
        /// CoinCounter.coinCounter and starts the coin's move; the break stops duplicate list
        /// entries from paying twice. Example: two matched enemies pass 5 twice.
        /// </summary>
        public void shadowsButtonClicked()
        {
            foreach (Transform obj in grid.transform)
            {
                MainObject tempMainObject = obj.GetComponent<MainObject>();
                if (tempMainObject.name == ObjectNames.enime)
                {
                    obj.transform.GetChild(1).gameObject.SetActive(false);
                    foreach (MainObject touched in MainObject.touchedList)
                    {
                        if (touched.index == tempMainObject.index)
                        {
                            GameObject movebleCoin = Instantiate(coin, obj.transform.position, Quaternion.identity);
                            GetComponent<CoinCounter>().coinCounter(5);
                            StartCoroutine(GetComponent<ObjectMovementHandller>().coinMove(movebleCoin));
                            break;
                        }
                    }

                }
            }
            // Ends the shadow state that shadowButtonClick set.
            shadows = false;
        }
        /// <summary>
        /// First step of shadow: it shows child 1 on each enemy under ObjectController.parent with
        /// an endless 0.8s shrink-to-zero loop (each loop restarts at full size), then sets
        /// shadows; no description is shown for this power.
        /// </summary>
        public void shadowButtonClick(GameObject shadowObject)
        {
            GetComponent<AudioControl>().powerClickedPlay();
            colorChange(shadowObject, 5);

            shadowObject.GetComponent<BoxCollider2D>().enabled = false;
            // Slot 0 of selectivePower belongs to shadow.
            powerButtonClickedDiseble(0);
            GameObject parent = GetComponent<ObjectController>().parent;
            foreach (Transform obj in parent.transform)
            {
                MainObject tempMainObject = obj.GetComponent<MainObject>();
                if (tempMainObject.name == ObjectNames.enime)
                {
                    obj.transform.GetChild(1).gameObject.SetActive(true);
                    obj.transform.GetChild(1).transform.DOScale(new Vector3(0, 0, 0), 0.8f).SetLoops(-1);
                }
            }
            shadows = true;
        }
        /// <summary>
        /// turn coins into bullets automatic bastrd function
        /// </summary>
        /// <param name="gameObject"></param>
        public void bastardButtonClicked(GameObject gameObject)
        {
            // The collider is turned off first, so another tap cannot start the power again while
            // the flash plays.
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            colorChange(gameObject, 5);
            GetComponent<AudioControl>().powerClickedPlay();
            //count numbers of coins to generate bullets
            int coinCount = 0;

            powerDiscriptionShow(2);
            powerButtonClickedDiseble(2);
            // Replaces each coin in grid with a bullet at the same position and index, parented
            // under grid and marked inTabel.
            foreach (Transform obj in grid.transform)
            {
                MainObject tempMainObject = obj.GetComponent<MainObject>();
                if (tempMainObject.name == ObjectNames.coin)
                {
                    coinCount++;
                    //Generate new bullets
                    GameObject newBullet = Instantiate(bullet, obj.transform.position, Quaternion.identity);
                    // this part is for animation when new bullet is created
                    newBullet.transform.DOScale(new Vector3(0, 0, 0), 0f);
                    // Growth time rises with each coin found, so the bullets pop in one after
                    // another: the first over 0.08s, the third over 0.24s.
                    newBullet.transform.DOScale(new Vector3(30, 30, 30), 0.08f * coinCount);
                    newBullet.name = ObjectNames.bullet;
                    //update bulles function 
                    MainObject newBulletObject = newBullet.GetComponent<MainObject>();
                    newBulletObject.index = tempMainObject.index;
                    newBulletObject.name = ObjectNames.bullet;
                    newBulletObject.inTabel = true;
                    newBullet.transform.SetParent(grid.transform);
                    tempMainObject.index = -1;//update index number to -1 for planning
                   
                    // Destroy takes effect at frame end, so the old coin stays under grid for the
                    // rest of this frame, carrying index -1 rather than its cell's index.
                    Destroy(obj.gameObject);
                }
            }
            bastard = false;

        }
        /// <summary>
        /// berserc s
        /// </summary>
        public void berserkButtonClicked(GameObject gameObject)
        {
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            colorChange(gameObject, 5);
            GetComponent<AudioControl>().powerClickedPlay();
            powerDiscriptionShow(3);
            powerButtonClickedDiseble(3);
            // The flag is set before the animation, so it already reads true while enemies still
            // shake.
            berserk = true;
            foreach (Transform obj in GetComponent<ObjectController>().parent.transform)
            {
                MainObject tempMainObject = obj.GetComponent<MainObject>();
                if (tempMainObject.name == ObjectNames.enime)
                {
                    // Snaps each enemy to -10 degrees, shakes it by 20 degrees for five one-second
                    // loops, then snaps it back to 0, about 5 seconds in total.
                    obj.transform.DORotate(new Vector3(0, 0, -10), 0, RotateMode.Fast).OnComplete(delegate ()
                    {
                        obj.transform.DOPunchRotation(new Vector3(0, 0, 20), 1, 1, 0).SetLoops(5).OnComplete(delegate ()
                        {
                            obj.transform.DORotate(new Vector3(0, 0, 0), 0, RotateMode.Fast);
                        });

                    });

                }
            }
        }
        /// <summary>
        /// double coins value midas Fist power
        /// </summary>
        /// <param name="gameObject"></param>
        public void midasFistClicked(GameObject gameObject)
        {
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            colorChange(gameObject, 3);
            GetComponent<AudioControl>().powerClickedPlay();
            powerDiscriptionShow(4);
            powerButtonClickedDiseble(4);
            // The label reads "2X" during the punch. The total is doubled only when the 1s punch
            // completes; for example, 35 becomes 70 and replaces the label.
            coinBox.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = 2 * 1 + "X";
            coinBox.transform.GetChild(0).DOPunchScale(new Vector3(5, 5, 2), 1, 1, 0).OnComplete(delegate ()
            {
                CoinCounter.value = CoinCounter.value * 2;
                coinBox.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = CoinCounter.value + "";
            });
        }
        public void godRayCicked(GameObject gameObject)
        {
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            colorChange(gameObject, 3);
            GetComponent<AudioControl>().powerClickedPlay();
            powerDiscriptionShow(7);
            powerButtonClickedDiseble(7);
            GetComponent<UIControl>().healthUpadte(50, 0);
            glowParticalSystem.gameObject.SetActive(true);
            // A zero-length move to the current position with a 1s delay acts as a timer that
            // hides the glow again after one second.
            glowParticalSystem.transform.DOMove(glowParticalSystem.transform.position, 0).SetDelay(1).OnComplete(delegate ()
            {
                glowParticalSystem.gameObject.SetActive(false);
            });
            
        }
        public void poisonClicked(GameObject gameObject)
        {
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            colorChange(gameObject, 10);
            GetComponent<AudioControl>().powerClickedPlay();
            powerDiscriptionShow(1);
            powerButtonClickedDiseble(1);

            // Places a star clone 20 units above each enemy at z -500 under starParent; SetActive
            // is needed because the template was hidden in Start.
            foreach (Transform obj in grid.transform)
            {
                MainObject tempMainObject = obj.GetComponent<MainObject>();
                if (tempMainObject.name == ObjectNames.enime)
                {

                    GameObject star = Instantiate(starParticalSystem, new Vector3(obj.transform.position.x, obj.transform.position.y + 20, -500), Quaternion.identity);
                    star.SetActive(true);
                    star.transform.SetParent(starParent.transform);
                }

            }
            poison = true;
        }
        /// <summary>
        /// Counts the enemies first. With none, it shows description 8 and leaves the button usable
        /// and the flag unset. With at least one, description 5 replaces it, the button is spent,
        /// and every enemy is marked selected and added to MainObject.touchedList. No click sound
        /// plays here.
        /// </summary>
        public void beastButtonClicked(GameObject gameObject)
        {
            int enemyCount = 0;
            powerDiscriptionShow(8);
            foreach (Transform obj in grid.transform)
            {
                MainObject tempMainObject = obj.GetComponent<MainObject>();
                if (tempMainObject.name == ObjectNames.enime)
                {
                    enemyCount++;

                }
            }
            if (enemyCount > 0)
            {
                gameObject.GetComponent<BoxCollider2D>().enabled = false;
                colorChange(gameObject, 3);



                powerDiscriptionShow(5);
                powerButtonClickedDiseble(5);
                foreach (Transform obj in grid.transform)
                {
                    MainObject tempMainObject = obj.GetComponent<MainObject>();
                    if (tempMainObject.name == ObjectNames.enime)
                    {
                        tempMainObject.isSelected = true;
                        MainObject.touchedList.Add(tempMainObject);
                    }

                }
                beast = true;
            }
        }
        /// <summary>
        /// Clears and rebuilds the board: it shows selectView for 1.5s, destroys every child of
        /// grid and ObjectController.boxGrid, zeroes globelCount and calls createGrid.
        /// </summary>
        public void escapeButtonClicked(GameObject gameObject)
        {
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            colorChange(gameObject, 3);
            GetComponent<AudioControl>().powerClickedPlay();
            powerDiscriptionShow(6);
            powerButtonClickedDiseble(6);
            GetComponent<ObjectController>().selectView.SetActive(true);
            GetComponent<ObjectController>().selectView.transform.DOMove(GetComponent<ObjectController>().selectView.transform.position, 0).SetDelay(1.5f).OnComplete(delegate ()
             {

                 GetComponent<ObjectController>().selectView.SetActive(false);
             });
           

            // Destroy is deferred to frame end, so createGrid runs while the old children are
            // still attached.
            foreach (Transform obj in grid.transform)
            {
                Destroy(obj.gameObject);
            }
            foreach (Transform obj in GetComponent<ObjectController>().boxGrid.transform)
            {
                Destroy(obj.gameObject);
            }
            GetComponent<ObjectController>().globelCount = 0;
            GetComponent<ObjectController>().createGrid();
        }
        /// <summary>
        /// Shared by every power; index selects which child of powerdiscription becomes visible.
        /// </summary>
        private void powerDiscriptionShow(int index)
        {
            // Reset to the start point each time so a second call during an open slide starts
            // over; the slides still running are stopped.
            powerdiscription.transform.DOKill();
            powerdiscription.transform.position = powerDislastPos.transform.position;
            powerdiscription.SetActive(true);
            foreach (Transform obj in powerdiscription.transform)
            {
                obj.gameObject.SetActive(false);
            }

            StartCoroutine(powerViewControl(index));
        }
        /// <summary>
        /// Each showing takes a new number from TimeCounter.discriptionShows; after 2s it slides
        /// the panel out only if no later showing has taken a number since. Example: a showing at
        /// t=0 gets 1 and another at t=1 gets 2; at t=2 the first sees 1 != 2 and does nothing, and
        /// at t=3 the second slides the panel out.
        /// </summary>
        private IEnumerator powerViewControl(int index)
        {
            int show = ++TimeCounter.discriptionShows;
            int count = 0;
            foreach (Transform obj in powerdiscription.transform)
            {
                if (count == index)
                {
                    obj.gameObject.SetActive(true);
                    break;
                }
                count++;
            }
            // Slides in over 0.3s, snapping to whole units.
            powerdiscription.transform.DOMove(powerDisFirstPos.transform.position, 0.3f, true).OnComplete(delegate () { });
            yield return new WaitForSeconds(2);
            if (show == TimeCounter.discriptionShows)
                powerdiscription.transform.DOMove(powerDislastPos.transform.position, 0.5f, true);
        }
        /// <summary>
        /// Disables only the index-th child button of selectivePower and leaves the others as they
        /// are; for example, index 3 turns off the fourth button, which berserk uses.
        /// </summary>
        private void powerButtonClickedDiseble(int index)
        {
            int btnIndex = 0;
            foreach (Transform obj in GetComponent<PowerUIController>().selectivePower.transform)
            {
                if (btnIndex == index)
                {
                    obj.transform.GetComponent<Button>().interactable = false;
                }
                btnIndex++;
            }
        }
        private void Update()
        {
            time = Time.deltaTime;
        }
        /// <summary>
        /// Flashes the button's image for count seconds, then restores its saved colours.
        /// </summary>
        private void colorChange(GameObject gameObject, int count)
        {
            // ColorBlock is a struct, so colors is a copy that must be assigned back, and
            // savedColors keeps the original values for the restore.
            ColorBlock colors = gameObject.GetComponent<Button>().colors;
            ColorBlock savedColors = gameObject.GetComponent<Button>().colors;
            // An opaque white disabled tint keeps the now non-interactable button from dimming the
            // flash.
            colors.disabledColor = new Color(1f, 1f, 1f, 1f);

            gameObject.GetComponent<Button>().colors = colors;
            // Each loop lasts 1s and restarts from the starting colour, so count 5 flashes for
            // about 5s; the saved ColorBlock then returns and the image fades to white over 1s.
            gameObject.GetComponent<Image>().DOColor(new Color(1f, 0.29f, 0.0666f), 1).SetLoops(count).OnComplete(delegate ()
             {
                 gameObject.GetComponent<Button>().colors = savedColors;
                 gameObject.GetComponent<Image>().DOColor(new Color(1f, 1f, 1f), 1);
             });
        }
    }

}
