/*
 * Maps the static level to tiered difficulty values and keeps a running static gameScore.
 */
using UnityEngine;

namespace Assets.Script
{
    class LevelController : MonoBehaviour
    {
        /// <summary>
        /// Static, so it survives scene loads; GameOver sets it to 0, which falls into the lowest
        /// tier of every getter here.
        /// </summary>
        public static int level = 1;
        public static int gameScore;

        //  values for sheild,enime,health and power calculated based on level and called in respective places
        public int getSheildMaxValue()
        {
            // The first bound the level does not exceed picks the value: level 10 fails "<= 9",
            // passes "<= 17", and returns 8.
            if (level <= 3)
            {
                return 4;
            }
            else if (level <= 9)
            {
                return 6;
            }
            else if (level <= 17)
            {
                return 8;
            }
            else if (level <= 29)
            {
                return 12;
            }
            else 
            {
                return 24;
            }
        }


        public int getEnimeValue()
        {
            if (level <= 4)
            {
                // Levels 1 to 4 give 2, 5 to 10 give 3, and any higher level gives 4.
                return 2;
            }
            else if (level <= 10)
            {
                return 3;
            }
            else 
            {
                return 4;
            }
        }

        public int getHealthValue()
        {
            if (level <= 5)
            {
                return 2;
            }
            else 
            {
                return 1;
            }
        }

        public int getPowerValue()
        {
            // Level 3 returns 3, level 11 returns 6, and any level from 22 up returns 8.
            if (level <= 1)
            {
                return 0;
            }
            else if (level <= 2)
            {
                return 1;
            }
            else if (level <= 4)
            {
                return 3;
            }
            else if (level <= 6)
            {
                return 4;
            }
            else if (level <= 10)
            {
                return 5;
            }
            else if (level <= 15)
            {
                return 6;
            }
            else if (level <= 21)
            {
                return 7;
            }
            else
            {
                return 8;
            }
        }


        public void updateScore(int value)
        {
            // UIControl gets the old total and the increment before the total changes; it must sit
            // on the same GameObject.
            GetComponent<UIControl>().scoreUpdateText(gameScore,value);
            gameScore = gameScore + value;
        }
    }
}
