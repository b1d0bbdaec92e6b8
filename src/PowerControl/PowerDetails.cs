/*
 * Holds a power's coin price and its child index in both power panels.
 */
using DG.Tweening;
using Assets.Script.AudioController;
using Assets.Script.Objects;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Script.PowerControl
{
    public class PowerDetails : MonoBehaviour
    {
        public int coinCost;
        public int index;
    }
}
