/*
 * Runs the tile board: it builds a grid of coin, sword, shield, gun, health, bullet and enemy
 * tiles, either at random or from saved PlayerPrefs. In Update it resolves chains of tiles that
 * MainObject collects in its static touchedList. touchObjectController applies a chain's scoring,
 * damage and enemy attack. Each chain tile is then handed to ObjectMovementHandller for its exit
 * animation, and the delayed initiateObject coroutine spawns a replacement in its cell.
 * globelCount tracks the tiles on the board; when it reaches 25 the path finder decides whether a
 * move remains, and a false answer makes the next Update rebuild every non-enemy tile. selectView
 * is shown while a chain resolves and is hidden by the waitTime coroutine after the summed
 * animation delay.
 */
namespace Assets.Script
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Assets.Script.AI;
    using Assets.Script.Objects;
    using Assets.Script.PathFinder;
    using Assets.Script.PowerControl;
    using Assets.Script.TalentView;
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using UnityEngine.UI;

    public class ObjectController : MonoBehaviour
    {
        /// <summary>
        /// One shared generator feeds every tile kind, spawn delay and reshuffle choice in this
        /// class.
        /// </summary>
        private System.Random random = new System.Random();
        private RaycastHit hit;
        private List<MainObject> objectList;

        /// <summary>
        /// Grid width; a cell's index is x + column * y, used for tile names, MainObject.index and
        /// the tempList lookups.
        /// </summary>
        public int column;
        public int row;
        public GameObject coin;
        public GameObject sword;
        public GameObject sheild;
        public GameObject gun;
        public GameObject health;
        public GameObject enime;
        public GameObject bullet;
        public GameObject parent;
        public GameObject box;
        public GameObject selectView;
        /// <summary>
        /// Per-kind id counters, each starting from its own base so the first thousand ids of each
        /// kind stay in separate ranges; initiateObject increments before assigning, so the first
        /// coin gets 1001.
        /// </summary>
        private int coinCount = 1000;
        private int sheildCount = 2000;
        private int swordCount = 3000;
        private int healthCount = 4000;
        private int gunCount = 5000;
        private int bulletCount = 6000;
        private int enimeCount = 7000;
        /// <summary>
        /// Cell indices that may be refilled; createRandomObject spawns only into cells listed
        /// here, and the list is rebuilt at the start of each chain or reshuffle.
        /// </summary>
        private List<int> tempList;
        private int rowSize;
        /// <summary>
        /// Tiles on the board: raised by each finished initiateObject, lowered by the chain length
        /// and by each gun kill. Reaching exactly 25 triggers the path check, and a value above 17
        /// allows forced enemy spawns.
        /// </summary>
        public int globelCount;
        /// <summary>
        /// Cell (x, y) sits at world position (x * offset, y * offset).
        /// </summary>
        public int offset = 60;  //SIZE+OFFSET
        /// <summary>
        /// Scale each new tile starts from before DOScale tweens it back to its prefab scale over
        /// 0.5 s.
        /// </summary>
        public Vector3 scaleOffset = new Vector3(50f, 50f, 1f);
        /// <summary>
        /// When false, the next Update reshuffles the board; initiateObject sets it from the path
        /// finder once globelCount hits 25.
        /// </summary>
        private bool gameCombination;

        [Header("random enime Panel")]
        public GameObject randomEnime;
        public GameObject boxGrid;

        [Header("Start Move")]
        public GameObject loading;
        public GameObject loadImage;
        public  GameObject startMoveObject;
        public  GameObject middleMoveObject;
        public  GameObject endPostion;


        void Start()
        {
            // The loading image starts at the middle marker, and startMove tweens it to endPostion
            // while the board builds behind it.
            loadImage.transform.position = middleMoveObject.transform.position;

            loading.SetActive(true);
            startMove();

            selectView.SetActive(false);
            this.gameCombination = true;
            this.objectList = new List<MainObject>();
            this.rowSize = this.row;
            // "Born" 0 builds a fresh random board and 1 restores the saved one; any other value
            // leaves the board empty. Both paths reset level, coins and score first, and the
            // restore path then overwrites them in bookMarkOpen.
            if (PlayerPrefs.GetInt("Born") == 0)
            {
                CoinCounter.value = 0;
                LevelController.gameScore = 0;
                LevelController.level = 1;
                GetComponent<PowerUIController>().powerLevelController(LevelController.level, 2f);
                this.createGrid();
            }
            else if (PlayerPrefs.GetInt("Born") == 1)
            {
                LevelController.level = 1;
                CoinCounter.value = 0;
                LevelController.gameScore = 0;
                this.bookMarkOpen();
            }
        }

        private void startMove()
        {
            
            // The third DOMove argument snaps the tween to whole units; the loading panel is
            // hidden only when the tween completes.
            loadImage.transform.DOMove(endPostion.transform.position, 1f, true).OnComplete(() => {
                loading.SetActive(false); });
        }

        void Update()
        {
            bool clickEffect = false;
            // Reshuffle branch: it runs after the path finder reports no valid move, and it sets
            // gameCombination back at once so it runs only once.
            if (!this.gameCombination)
            {
                MainObject.touchedList.Clear();
                this.selectView.SetActive(true);
                this.tempList = new List<int>();
                // globelCount is rebuilt from zero: enemies stay in place and are counted here,
                // while each replaced tile adds one back when its new initiateObject finishes.
                this.globelCount = 0;
                this.gameCombination = true;
                float waitTime = 0.0f;
                foreach (Transform transform in this.parent.transform)
                {
                    MainObject tempObject = transform.GetComponent<MainObject>();

                    if (tempObject.name == ObjectNames.enime)
                    {
                        this.globelCount++;
                        continue;
                    }
                    // Tiles already marked -1 are leaving the board and are destroyed without a
                    // replacement.
                    if (tempObject.index == -1)
                    {
                        Destroy(transform.gameObject);
                        continue;
                    }
                    this.tempList.Add(tempObject.index);
                    // After the division rand lies in 10..9999, so rand % 6 picks a kind from 0 to
                    // 5 and enemies appear only when initiateObject forces one. Example: 4567 / 10
                    // = 456; 456 % 6 = 0 gives a coin, and 456 % 7 = 1 adds 0.02 s.
                    int rand = random.Next(100, 99999);
                    rand = rand / 10;
                    waitTime += (rand % 7) * 0.02f;
                    this.createRandomObject(rand % 6, this.getIndexX(tempObject.index), this.getIndexY(tempObject.index));
                    Destroy(transform.gameObject);
                }

                // The summed stagger decides when selectView hides again and input returns.
                StartCoroutine(this.waitTime(waitTime));

            }
            else if ((MainObject.touchedList.Count > 2 && MainObject.touchedIndex == -10)
                     || (PowerController.beast && MainObject.touchedList.Count > 0))
            {
                // The chain branch runs when more than two tiles were touched and
                // MainObject.touchedIndex is -10, or when the beast power is armed and at least
                // one tile is touched; the flag is cleared here, so beast applies to a single
                // chain.
                PowerController.beast = false;
                this.selectView.SetActive(true);
                // tempList gets exactly the chain's cells, so the replacements spawned below land
                // only there.
                this.tempList = new List<int>();
                foreach (MainObject key in MainObject.touchedList)
                {
                    tempList.Add(key.index);
                }
                // The first touched tile's name stands for the whole chain, and its effects are
                // applied while the touched enemies are still on the board, because
                // touchObjectController reads them there.
                this.touchObjectController(MainObject.touchedList[0].name, MainObject.touchedList.Count);
                this.globelCount = this.globelCount - MainObject.touchedList.Count;
                Transform allObject = this.parent.transform;
                float waitTime = 0.0f;
                foreach (MainObject key in MainObject.touchedList)
                {
                    foreach (Transform transform in allObject)
                    {
                        MainObject tempObject = transform.GetComponent<MainObject>();
                        // Only children still selected at that index are taken; each gets a
                        // replacement spawn and an exit animation, and its index becomes -1 so a
                        // later reshuffle treats it as leaving.
                        if (tempObject.index == key.index && tempObject.isSelected)
                        {
                            // random2 % 7 may be 6, but initiateObject reduces it with % 6 unless
                            // it forces an enemy, so 6 yields a coin after a 0.78 s delay.
                            int random2 = random.Next(1, 999999);
                            waitTime += ((random2 % 7) * 0.1f);
                            this.createRandomObject(random2 % 7, this.getIndexX(key.index), this.getIndexY(key.index));
                            GetComponent<ObjectMovementHandller>().movementChoose(transform.gameObject, tempObject.name, key.index);
                            tempObject.index = -1;
                            clickEffect = true;
                        }
                    }
                }
            }
            // While the mouse is pressed, every selection is dropped and touchedList is emptied;
            // because this comes after the chain branch, a chain resolved in the same frame has
            // already been handled.
            if (MainObject.mousePress)
            {
                foreach (Transform transform in this.parent.transform)
                {
                    MainObject tempObject = transform.GetComponent<MainObject>();
                    tempObject.isSelected = false;
                }
                MainObject.touchedList.Clear();
            }
        }

        /// <summary>
        /// Fills every cell of the column by row grid, starting each tile and its background box on
        /// its own delayed coroutine.
        /// </summary>
        public void createGrid()
        {
            for (int i = 0; i < this.column; i++)
            {
                for (int j = 0; j < this.row; j++)
                {
                    // r lies in 0..6 - j, so higher rows draw from fewer values: row 0 can reach
                    // any kind with up to 0.78 s of delay, row 4 only 0 to 2. The same r seeds
                    // both the tile and its box delay.
                    int r = random.Next(0, 7 - j);
                    StartCoroutine(this.initiateObject(r % 7, i, j));
                    StartCoroutine(this.createBox(r % 7, i, j));
                }
            }
        }

        /// <summary>
        /// Splits a cell index with a fixed width of 5: index 13 gives x 3 here and y 2 in
        /// getIndexY.
        /// </summary>
        private int getIndexX(int index)
        {
            return index % 5;
        }
        private int getIndexY(int index)
        {
            return index / 5;
        }

        /// <summary>
        /// Spawns into (x, y) only if that cell's index is in tempList; r is passed on as both the
        /// delay seed and the kind seed.
        /// </summary>
        private void createRandomObject(int r, int x, int y)
        {
            bool checkObject = false;
            foreach (int index in this.tempList)
            {
                if (index == x + this.column * y)
                {
                    checkObject = true;
                }
            }
            if (checkObject)
                StartCoroutine(this.initiateObject(r, x, y));
        }

        /// <summary>
        /// Waits r * 0.1 s, then places the cell's background box at z 0.1 under boxGrid, named by
        /// the cell index.
        /// </summary>
        IEnumerator createBox(int r, int x, int y)
        {
            yield return new WaitForSeconds(r * 0.1f);
            GameObject tempBox = Instantiate(box, new Vector3(x * this.offset, y * this.offset, 0.1f), Quaternion.identity);

            tempBox.name = (x + this.column * y) + string.Empty;
            tempBox.transform.SetParent(this.boxGrid.transform);
        }

        /// <summary>
        /// Applies the effect of a resolved chain of count tiles of the given kind. damageTemp sums
        /// the values of touched enemies. enimeAttackValue is the negated total value of the
        /// enemies left, which becomes the incoming attack. delayTime adds up the animation
        /// lengths, so the input lock and the bars wait for them.
        /// </summary>
        private void touchObjectController(string name, int count)
        {
            float delayTime = 0;

            int enimeAttackValue = 0;
            List<Transform> movebleList = new List<Transform>();
            int damageTemp = 0;
            foreach (Transform transform in this.parent.transform)
            {
                MainObject mainObject = transform.GetComponent<MainObject>();


                if (mainObject.name == ObjectNames.enime)
                {
                    // Each enemy is either in the chain, adding its value to damageTemp and 1 s to
                    // the delay, or left standing, joining movebleList and lowering
                    // enimeAttackValue. Example: two standing enemies of value 3 and 4 give -7.
                    bool touched = false;
                    foreach (var touchObject in MainObject.touchedList)
                    {
                        if (touchObject.index == mainObject.index)
                        {
                            Enime enimeValue = transform.GetComponent<Enime>();
                            damageTemp = damageTemp + enimeValue.value;
                            delayTime++;
                            touched = true;
                            break;
                        }
                    }
                    if (!touched)
                    {
                        movebleList.Add(transform);
                        Enime enimeValue = (Enime)mainObject;
                        enimeAttackValue = enimeAttackValue - enimeValue.value;
                    }
                }
            }
            print(damageTemp + " destroied enemy count");
            // Chains longer than three that hit at least one enemy open the talent view after 0.5
            // s.
            if (count > 3 && damageTemp > 0)
            {
                StartCoroutine(this.waitTimeTalent(ObjectNames.enime, count));
                delayTime = delayTime + 0.5f;
            }
            // Each tile kind adds count * 3 to the score, plus its own effect and delay. Example:
            // a five-tile coin chain scores 15 and adds 1.1 s.
            if (name == ObjectNames.bullet)
            {
                GetComponent<LevelController>().updateScore(count * 3);
                GetComponent<BulletContontroller>().bulletChildControl(count);
                delayTime = delayTime + this.GetComponent<BulletContontroller>().deltaTime;
            }
            if (name == ObjectNames.coin)
            {
                GetComponent<LevelController>().updateScore(count * 3);
                delayTime = delayTime + 1.1f;
                GetComponent<CoinCounter>().coinCounter(count);
            }
            if (name == ObjectNames.sheild)
            {
                GetComponent<LevelController>().updateScore(count * 3);
                delayTime = delayTime + 0.5f;
                GetComponent<BarController>().sheildBarUpdate(count, GetComponent<LevelController>().getSheildMaxValue());
            }
            if (name == ObjectNames.gun)
            {
                GetComponent<LevelController>().updateScore(count * 3);
                delayTime = delayTime + 0.6f;
                // GunController.shootEnime receives the standing enemies; the loop after it treats
                // every enemy now flagged isSelected as shot.
                GetComponent<GunController>().shootEnime(movebleList, count);
                if (movebleList.Count > 0)
                {
                    float i = 0f;
                    foreach (Transform transform in this.parent.transform)
                    {
                        MainObject move = transform.GetComponent<MainObject>();
                        if (move.name == ObjectNames.enime)
                        {
                            Enime tempEnime = (Enime)move;
                            if (tempEnime.isSelected)
                            {
                                // Each shot enemy scores 10 and adds 1.3 s. Its value moves from
                                // the attack to the damage: it is added back to enimeAttackValue
                                // and to damageTemp, and its cell joins tempList for a
                                // replacement.
                                GetComponent<LevelController>().updateScore(10);
                                delayTime = delayTime + 1.3f;

                                tempList.Add(tempEnime.index);
                                globelCount--;
                                damageTemp = damageTemp + tempEnime.value;
                                enimeAttackValue = enimeAttackValue + tempEnime.value;
                                movebleList.Remove(transform.transform);
                                // r + 14 lies in 15..20, so the replacement waits 1.95 to 2.6 s,
                                // past the shot, and becomes kind (r + 14) % 6 unless an enemy is
                                // forced.
                                int r = random.Next(1, 7);
                                
                                StartCoroutine(this.initiateObject(r + 14, this.getIndexX(tempEnime.index), this.getIndexY(tempEnime.index)));
                                // i staggers the shots; ObjectMovementHandller waits i + 0.5 s
                                // before each one.
                                GetComponent<ObjectMovementHandller>().shootEnime(transform.gameObject, i);
                                i++;
                            }
                        }
                    }
                }
            }
            if (name == ObjectNames.sword)
            {
                // Sword adds ten points per point of enemy value destroyed in the chain, on top of
                // count * 3.
                GetComponent<LevelController>().updateScore(count * 3 + (damageTemp * 10));
                delayTime = delayTime + 0.5f;
            }
            if (name == ObjectNames.health)
            {
                GetComponent<LevelController>().updateScore(count * 3);
                delayTime = delayTime + 1.1f;
                // Heals count * 2, applied after the delay collected so far.
                GetComponent<UIControl>().healthUpadte(count * 2, delayTime);
            }
            // Enemies left standing attack with enimeAttackValue unless poison is active; an
            // active shield adds 0.5 s before the attack, and the attack itself adds 2.5 s to the
            // lock.
            if (movebleList.Count > 0 && !PowerController.poison)
            {
                delayTime = delayTime + GetComponent<ObjectMovementHandller>().deltaTime;
                if (GetComponent<BarController>().getSheildCount() > 0)
                {
                    delayTime = delayTime + 0.5f;
                }
                GetComponent<UIControl>().updateAttack(enimeAttackValue, delayTime);
                delayTime = delayTime + 2.5f;
            }
            // Poison cancels that attack once: the flag is cleared and the star markers under
            // starParent are removed.
            if(movebleList.Count > 0 && PowerController.poison)
            {
                PowerController.poison = false;
                foreach (Transform transform in GetComponent<PowerController>().starParent.transform)
                {
                    Destroy(transform.gameObject);
                }
            }
            // A chain of enemies ends berserk.
            if (name == ObjectNames.enime)
            {
                PowerController.berserk = false;
            }
            // The collected delay both ends the input lock and times the health bar damage update.
            StartCoroutine(this.waitTime(delayTime));
            GetComponent<BarController>().healthBarUpdate(damageTemp, delayTime);
        }

        /// <summary>
        /// Shows the talent view for the chain kind and length after 0.5 s.
        /// </summary>
        IEnumerator waitTimeTalent(string name, int count)
        {
            yield return new WaitForSeconds(0.5f);
            this.GetComponent<TalentController>().viewTalent(name, count);
        }

        /// <summary>
        /// Waits r * 0.13 s, then picks the kind: an enemy when EnemyProb reports above 49 and more
        /// than 17 tiles are on the board, otherwise r % 6. Example: r 8 waits 1.04 s and, with no
        /// enemy forced, spawns 8 % 6 = 2, a shield.
        /// </summary>
        IEnumerator initiateObject(int r, int x, int y)
        {
            yield return new WaitForSeconds(r * 0.13f);
            Debug.Log(this.GetComponent<EnemyProb>().enemyProb() + "enemy value");
            if (49 < GetComponent<EnemyProb>().enemyProb() && this.globelCount > 17)
            {
                r = 6;
            }
            else
            {
                r = r % 6;
            }
            // Cases 0 to 5 place the non-enemy kinds and case 6 the enemy; each sets its id from
            // its counter, its name and index from the cell, and inTabel, then pops the tile from
            // scaleOffset to its prefab scale.
            switch (r % 7)
            {
                case 0:
                    this.coinCount = this.coinCount + 1;
                    GameObject tempCoin = Instantiate(this.coin, new Vector3(x * this.offset, y * this.offset, 0f), Quaternion.identity);
                   
                    tempCoin.name = (x + this.column * y) + string.Empty;
                    tempCoin.transform.SetParent(this.parent.transform);
                    tempCoin.GetComponent<Coin>().id = this.coinCount;
                    tempCoin.GetComponent<Coin>().inTabel = true;
                    tempCoin.GetComponent<Coin>().index = x + this.column * y;
                    tempCoin.GetComponent<Coin>().tempIndex = x + this.column * y;
                    var tempScaleCoin = tempCoin.transform.localScale;
                    tempCoin.transform.localScale = this.scaleOffset;
                    tempCoin.transform.DOScale(tempScaleCoin, 0.5f);
                    break;
                case 1:
                    this.swordCount = this.swordCount + 1;
                    GameObject tempSword = Instantiate(this.sword, new Vector3(x * this.offset, y * this.offset, 0f), Quaternion.identity);

                    tempSword.name = (x + this.column * y) + string.Empty;
                    tempSword.transform.SetParent(this.parent.transform);
                    tempSword.GetComponent<Sword>().id = this.swordCount;
                    tempSword.GetComponent<Sword>().inTabel = true;
                    tempSword.GetComponent<Sword>().index = x + this.column * y;
                    tempSword.GetComponent<Sword>().tempIndex = x + this.column * y;
                    var tempScaleSword = tempSword.transform.localScale;
                    tempSword.transform.localScale = this.scaleOffset;
                    tempSword.transform.DOScale(tempScaleSword, 0.5f);

                    break;
                case 2:
                    this.sheildCount = this.sheildCount + 1;
                    GameObject tempSheild = Instantiate(this.sheild, new Vector3(x * this.offset, y * this.offset, 0f), Quaternion.identity);
                    
                    tempSheild.name = (x + this.column * y) + string.Empty;
                    tempSheild.GetComponent<Sheild>().id = this.sheildCount;
                    tempSheild.transform.SetParent(this.parent.transform);
                    tempSheild.GetComponent<Sheild>().inTabel = true;
                    tempSheild.GetComponent<Sheild>().index = x + this.column * y;
                    tempSheild.GetComponent<Sheild>().tempIndex = x + this.column * y;
                    var tempScaleSheild = tempSheild.transform.localScale;
                    tempSheild.transform.localScale = this.scaleOffset;
                    tempSheild.transform.DOScale(tempScaleSheild, 0.5f);
                    break;
                case 3:
                    this.gunCount = this.gunCount + 1;
                    GameObject tempGun = Instantiate(this.gun, new Vector3(x * this.offset, y * this.offset, 0f), Quaternion.identity);
                    
                    tempGun.name = (x + this.column * y) + string.Empty;
                    tempGun.transform.SetParent(this.parent.transform);
                    tempGun.GetComponent<Gun>().id = this.gunCount;
                    tempGun.GetComponent<Gun>().inTabel = true;
                    tempGun.GetComponent<Gun>().index = x + this.column * y;
                    tempGun.GetComponent<Gun>().tempIndex = x + this.column * y;
                    var tempScaleGun = tempGun.transform.localScale;
                    tempGun.transform.localScale = this.scaleOffset;
                    tempGun.transform.DOScale(tempScaleGun, 0.5f);
                    break;
                case 4:
                    this.healthCount = this.healthCount + 1;
                    GameObject tempHealth = Instantiate(this.health, new Vector3(x * this.offset, y * this.offset, 0f), Quaternion.identity);
                    
                    tempHealth.name = (x + this.column * y) + string.Empty;
                    tempHealth.transform.SetParent(this.parent.transform);
                    tempHealth.GetComponent<Health>().id = this.healthCount;
                    tempHealth.GetComponent<Health>().inTabel = true;
                    tempHealth.GetComponent<Health>().index = x + this.column * y;
                    tempHealth.GetComponent<Health>().tempIndex = x + this.column * y;
                    var tempScaleHealth = tempHealth.transform.localScale;
                    tempHealth.transform.localScale = this.scaleOffset;
                    tempHealth.transform.DOScale(tempScaleHealth, 0.5f);
                    break;
                case 5:
                    this.bulletCount = this.bulletCount + 1;
                    GameObject tempBullet = Instantiate(this.bullet, new Vector3(x * this.offset, y * this.offset, 0f), Quaternion.identity);
                    
                    tempBullet.name = (x + this.column * y) + string.Empty;
                    tempBullet.GetComponent<Bullet>().id = this.bulletCount;
                    tempBullet.transform.SetParent(this.parent.transform);
                    tempBullet.GetComponent<Bullet>().inTabel = true;
                    tempBullet.GetComponent<Bullet>().index = x + this.column * y;
                    tempBullet.GetComponent<Bullet>().tempIndex = x + this.column * y;
                    var tempScale = tempBullet.transform.localScale;
                    tempBullet.transform.localScale = this.scaleOffset;
                    tempBullet.transform.DOScale(tempScale, 0.5f);
                    break;
                case 6:
                    this.enimeCount = this.enimeCount + 1;
                    GameObject tempEnime = Instantiate(this.enime, new Vector3(x * this.offset, y * this.offset, 0f), Quaternion.identity);
                    
                    tempEnime.name = (x + this.column * y) + string.Empty;
                    tempEnime.GetComponent<Enime>().id = this.enimeCount;

                    // With the shadows power on, a new enemy shows child 1 and loops it shrinking
                    // to zero every 0.8 s; otherwise child 1 is hidden.
                    if (PowerController.shadows)
                    {
                         tempEnime.transform.GetChild(1).gameObject.SetActive(true);
                         tempEnime.transform.GetChild(1).transform.DOScale(new Vector3(0f, 0f, 0f), 0.8f)
                           .SetLoops(-1);
                    }
                    else
                    {
                        tempEnime.transform.GetChild(1).gameObject.SetActive(false);
                    }
                   
                    tempEnime.transform.SetParent(this.parent.transform);
                    tempEnime.GetComponent<Enime>().inTabel = true;
                    tempEnime.GetComponent<Enime>().index = x + this.column * y;
                    tempEnime.GetComponent<Enime>().tempIndex = x + this.column * y;
                    // The value comes from LevelController and is also written into the enemy's
                    // TextMesh.
                    tempEnime.GetComponent<Enime>().value = this.GetComponent<LevelController>().getEnimeValue();
                    tempEnime.GetComponentInChildren<TextMesh>().text = this.GetComponent<LevelController>().getEnimeValue() + "";
                    var tempScaleEnime = tempEnime.transform.localScale;
                    tempEnime.transform.localScale = this.scaleOffset;
                    tempEnime.transform.DOScale(tempScaleEnime, 0.5f);
                    break;
            }
            // globelCount reaches 25 when the 5 by 5 board is full, and the path finder's result
            // then decides whether the next Update reshuffles.
            this.globelCount++;
            if (this.globelCount == 25)
            {
                Debug.Log("globel Count " + this.globelCount);
                this.gameCombination = this.GetComponent<PathFinder.PathFinder>().pathValidate();
            }

        }

        /// <summary>
        /// Ends the input lock after time seconds and, while berserk is still active, re-enables
        /// the button on child 3 of the selective power panel.
        /// </summary>
        IEnumerator waitTime(float time)
        {
            yield return new WaitForSeconds(time);
            this.selectView.SetActive(false);
            if (PowerController.berserk)
            {
                GetComponent<PowerUIController>().selectivePower.transform.GetChild(3).GetComponent<Button>().interactable = true;
            }
        }
        /// <summary>
        /// Rebuilds the 25 cells from PlayerPrefs strings keyed "0" to "24"; each stored name maps
        /// to its spawn case, and an unmatched name falls back to 0, a coin.
        /// </summary>
        private void bookMarkOpen()
        {
            Debug.Log("Bookmark Open");
            for (int i = 0; i < 25; i++)
            {
                string name = PlayerPrefs.GetString(i + string.Empty);
                int r = 0;
                if (name == ObjectNames.coin)
                {
                    r = 0;
                }
                else if (name == ObjectNames.sword)
                {
                    r = 1;
                }
                else if (name == ObjectNames.sheild)
                {
                    r = 2;
                }
                else if (name == ObjectNames.gun)
                {
                    r = 3;
                }
                else if (name == ObjectNames.health)
                {
                    r = 4;
                }
                else if (name == ObjectNames.bullet)
                {
                    r = 5;
                }
                else if (name == ObjectNames.enime)
                {
                    r = 6;
                }
                
                // r also sets the spawn delay, so restored enemies appear last at 0.78 s; boxes
                // are staggered by i % 7.
                StartCoroutine(this.createBox(i % 7, this.getIndexX(i), this.getIndexY(i)));
                StartCoroutine(this.initiateObject(r, this.getIndexX(i), this.getIndexY(i)));
            }
            // The saved "Level" is split: dividing by 24 gives the level and the remainder goes to
            // the health bar. Example: 50 gives level 2 and remainder 2, which is then divided by
            // getHealthValue in integer arithmetic.
            LevelController.level = PlayerPrefs.GetInt("Level") / 24;
            
            GetComponent<BarController>().healthBarRefresh();
            GetComponent<BarController>().healthBarUpdate(((PlayerPrefs.GetInt("Level") % 24) / this.GetComponent<LevelController>().getHealthValue()), 2f);
            GetComponent<UIControl>().setHealthtext(string.Empty + PlayerPrefs.GetInt("Health"));
            GetComponent<CoinCounter>().setCoincount(PlayerPrefs.GetInt("Coin"));
            // The score is set one below the saved value and then passed through updateScore(1),
            // the same call used for in-game scoring, rather than assigned directly.
            LevelController.gameScore = PlayerPrefs.GetInt("Score") - 1;
            GetComponent<LevelController>().updateScore(1);
            GetComponent<PowerUIController>().powerLevelController(LevelController.level, 2f);
        }
    }
}
