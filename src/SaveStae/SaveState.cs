/*
 * When the grid holds exactly 25 cells, writes each cell's name under its index, plus health,
 * coins, a combined level value and score, to PlayerPrefs, then resets the static level to 1 and
 * loads the given scene; with any other cell count it does nothing.
 */
using Assets.Script.Objects;
using Assets.Script.ScrollHandle;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Script.SaveStae
{
    public class SaveState : MonoBehaviour
    {
        public GameObject parentGrid;

        public void saveState(string scene)
        {
            if (parentGrid.transform.childCount == 25)
            {
                PlayerPrefs.SetInt("Born", 1);
                for (int i = 0; i < parentGrid.transform.childCount; i++)
                {
                    MainObject mainObject = parentGrid.transform.GetChild(i).GetComponent<MainObject>();
                    PlayerPrefs.SetString(mainObject.index + string.Empty, mainObject.name);
                }
                PlayerPrefs.SetInt("Health", Int32.Parse(GetComponent<UIControl>().healthText.text));
                PlayerPrefs.SetInt("Coin", GetComponent<CoinCounter>().coinCount());
                // Packs level and health count into one number: level 2 with 5 health gives 2*24+5
                // = 53.
                PlayerPrefs.SetInt("Level", LevelController.level*24 + GetComponent<BarController>().getHealthCount());
                PlayerPrefs.SetInt("Score", LevelController.gameScore);
                LevelController.level = 1;
                SceneManager.LoadScene(scene);
            }  
        }
    }
}
