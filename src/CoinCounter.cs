/*
 * Holds a coin total in a static field shared by every instance; coinCounter adds count ×
 * Coin.coinValue, and setCoincount replaces the total.
 */
using Assets.Script.Objects;
using TMPro;
using UnityEngine;

namespace Assets.Script
{
    public class CoinCounter : MonoBehaviour
    {

        public TextMeshProUGUI coinText;
        public GameObject coinBox;
        /// <summary>
        /// Being static, it keeps its value across scene loads.
        /// </summary>
        public static int value=0;

        public void coinCounter(int count)
        {

            value += count * Coin.coinValue;
            coinText.text = value+string.Empty;

        }

        public int coinCount()
        {

            return value;

        }

        public void setCoincount(int coinCount)
        {
            Debug.Log(coinCount + "Coin count");
            value = coinCount;
            coinText.text = value + string.Empty;

        }
    }
}
