/*
 * Holds inspector references to a scroll view and a parent object, with no behaviour.
 */
using Assets.Script.Objects;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Script.ScrollHandle
{
    public class ScrollHandler : MonoBehaviour
    {
        public ScrollRect scroll;
        public GameObject parent;
    }
}
