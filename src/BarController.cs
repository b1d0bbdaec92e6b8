/*
 * Drives the HUD's shield and health bars, each a parent whose children are switched on as
 * segments, plus the level-up banner. Health fills from kills scaled by LevelController's health
 * value. When it reaches the child count, the static level rises, the bar restarts with the
 * overflow, even levels call PowerUIController, and the banner animates in. Shield segments light
 * in blocks sized by the child count divided by the maximum.
 */
using Assets.Script.AudioController;
using Assets.Script.PowerControl;
using DG.Tweening;
using TMPro;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace Assets.Script
{
    public class BarController : MonoBehaviour
    {
        public GameObject healthParent;
        public GameObject sheildParent;
        public TextMeshProUGUI levelValue;
        private int sheildCount;
        private int healthCount;
        [Header("Level Movement")
]
        public TextMeshProUGUI levelText;
        public GameObject level;
        public GameObject levelMiddlePostion;
        public GameObject levelLastPostion;
        public GameObject levelBackImage;







        private Vector3 levelfirstPostion;

        void Start()
        {

            // The health bar is cleared at start only when the Born preference is not 1.
            if (PlayerPrefs.GetInt("Born") != 1)
                healthBarRefresh();
            levelBackImage.SetActive(false);
            // Saved so the banner can snap back here after each animation.
            levelfirstPostion = level.transform.position;

            StartCoroutine(leveltextMove(LevelController.level + string.Empty, 1.5f));
            sheildCount = 0;
            sheildRefresh();


        }
        public void sheildBarUpdate(int value, int maxValue)
        {

            int length = sheildParent.transform.childCount;

            // Integer division: 20 children with maxValue 5 gives 4 segments per point. maxValue
            // must be above zero, and a maxValue above the child count lights nothing.
            int countLength = length / maxValue;



            // With sheildCount 1, adding 2 lights children 4 to 11 and leaves sheildCount at 3.
            // The limit is clamped to the child count.
            int endLimit = (sheildCount + value) * countLength;

            if ((sheildCount + value) * countLength > length)
            {

                endLimit = length;
            }

            for (int i = sheildCount * countLength; i < endLimit; i++)
            {
                sheildParent.transform.GetChild(i).gameObject.SetActive(true);
            }

            sheildCount += value;
            // Capped at maxValue, so extra pickups on a full bar change nothing.
            if (sheildCount > maxValue)
            {

                sheildCount = maxValue;
            }



        }
        public void sheildRefresh()
        {
            sheildCount = 0;
            foreach (Transform child in sheildParent.transform)
            {
                child.gameObject.SetActive(false);
            }
        }

        public int getSheildCount()
        {
            return sheildCount;
        }
        public int getHealthCount()
        {
            return healthCount;
        }
        public void healthBarUpdate(int destroyEnimeCount, float time)
        {
            // Kills become segments through LevelController's per-kill multiplier.
            destroyEnimeCount *= GetComponent<LevelController>().getHealthValue();

            if (healthCount + destroyEnimeCount >= healthParent.transform.GetChildCount())
            {

                // With 24 children, healthCount 20 and 6 new segments, the level rises by 26 / 24
                // = 1. The carry is 6 % 24 + 20 - 24 = 2, so the bar is cleared, children 0 and 1
                // light, and healthCount ends at 2.
                LevelController.level += (healthCount + destroyEnimeCount) / 24;
                destroyEnimeCount = (destroyEnimeCount % 24) + healthCount - healthParent.transform.GetChildCount();
                healthBarRefresh();

                // A negative carry is raised to 0, so it lights nothing.
                if (destroyEnimeCount < 0)
                    destroyEnimeCount = 0;
                // Power-ups advance only on even levels.
                if (LevelController.level % 2 == 0)
                    GetComponent<PowerUIController>().powerLevelController(LevelController.level, time);
                StartCoroutine(leveltextMove(LevelController.level + string.Empty, time));


            }


            for (int i = healthCount; i < healthCount + destroyEnimeCount; i++)
            {
                healthParent.transform.GetChild(i).gameObject.SetActive(true);
            }
            healthCount += destroyEnimeCount;




        }

        public void healthBarRefresh()
        {
            healthCount = 0;
            foreach (Transform child in healthParent.transform)
            {
                child.gameObject.SetActive(false);
            }
        }

        IEnumerator leveltextMove(string levelText, float time)
        {
            // time delays the banner. Start uses 1.5 seconds.
            yield return new WaitForSeconds(time);
            GetComponent<AudioControl>().levelUpPlay();
            levelBackImage.SetActive(true);
            this.levelText.text = levelText;
            level.transform.DOMove(levelMiddlePostion.transform.position, 1, true);
            yield return new WaitForSeconds(1);
            levelBackImage.GetComponent<Image>().DOFade(0, 1);
            yield return new WaitForSeconds(.5f);
            levelValue.text = levelText;
            level.transform.DOMove(levelLastPostion.transform.position, 1, true).OnComplete(() =>
            {
                level.transform.position = levelfirstPostion;
                // Alpha is restored before hiding, so the next banner starts visible after the
                // earlier fade to 0.
                levelBackImage.GetComponent<Image>().DOFade(1, .1f);
                levelBackImage.SetActive(false);


            });

        }



    }
}
