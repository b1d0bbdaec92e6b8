// Stand-in for Unity's UI package (UnityEngine.UI, UnityEngine.Events) and TextMeshPro (TMPro):
// graphics keep their colour, sprite and text; a Button fires onClick only when its object is
// active and it is interactable.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public struct ColorBlock
    {
        public Color disabledColor;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ColorBlock colors;
        public Events.UnityEvent onClick = new Events.UnityEvent();

        /// <summary>A tap on the button; false when nothing happens.</summary>
        public bool Click()
        {
            if (!enabled || !interactable || !gameObject.activeInHierarchy)
                return false;
            onClick.Invoke();
            return true;
        }
    }

    public class ScrollRect : Behaviour
    {
        public Vector2 normalizedPosition;
    }
}

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        Center = 514,
    }

    public class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text = string.Empty;
        public float fontSize;
        public TextAlignmentOptions alignment;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }
}
