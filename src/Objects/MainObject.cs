/*
 * Holds the state shared by every board tile and the neighbour test used while dragging a chain
 * over a five-column grid. Per-tile fields keep the grid index and the cached position and color.
 * The statics touchedObject, touchedIndex and touchedList describe the single chain in progress
 * and are written by each subclass's mouse handlers. indexHandler decides whether a tile may
 * follow the last chain entry, and vibrateHandler applies the vibrate setting.
 */
using Assets.Script.AudioController;
using UnityEngine;
 

namespace Assets.Script.Objects
{
    public class MainObject : MonoBehaviour
    {
        /// <summary>
        /// This field hides the inherited Component.name. Reads through a MainObject reference get
        /// this kind string, not the GameObject's name.
        /// </summary>
        public string name;

        public bool inTabel,isTaken, isSelected;

        /// <summary>
        /// -1 means no board slot. PathFinder skips such tiles, except for enemies.
        /// </summary>
        public int index = -1;

        public int id;

        public float positionX;

        public float positionY;

       public float rotateZ;

        public Color color;

        public bool selectionDelay;

        public int tempIndex;

        public static string touchedObject = string.Empty;

        /// <summary>
        /// -10 means no press is active.
        /// </summary>
        public static int touchedIndex=-10;

        public static System.Collections.Generic.List<MainObject> touchedList=new System.Collections.Generic.List<MainObject>();

        /// <summary>
        /// True while no finger is down, as before the first touch: ObjectController then clears
        /// the chain once it has been resolved.
        /// </summary>
        public static bool mousePress=true;

        public int offset = 60;

        [Header("Audio source")] public AudioSource clickAudio;

        public AudioClip clip;


        public bool indexHandler(int index)
        {
            // The list must hold at least one entry, because its last element is read without
            // checking the count.
            if (valueChecked(touchedList[touchedList.Count - 1].index, index))
            {
                if (touchedList[touchedList.Count - 1].index - 6 == index || touchedList[touchedList.Count - 1].index - 1 == index ||
                    touchedList[touchedList.Count - 1].index - 5 == index || touchedList[touchedList.Count - 1].index - 4 == index ||
                    touchedList[touchedList.Count - 1].index + 1 == index || touchedList[touchedList.Count - 1].index + 4 == index ||
                    touchedList[touchedList.Count - 1].index + 5 == index || touchedList[touchedList.Count - 1].index + 6 == index)
                {
                    return true;
                }
            }
            return false;
        }

        public void printList()
        {
            for (int i = 0; i < touchedList.Count; i++)
            {
                Debug.Log(touchedList[i]);
            }
        }

        bool valueChecked(int index, int value)
        {
            bool check = false;

            // index/5 is the row (0 to 4) and index%5 the column. Each offset is refused at the
            // edge it would cross, so 4 and 5 are not neighbours: column 4 blocks +1.
            if (index + 1 == value && index % 5 != 4)
                check = true;
            else if (index + 6 == value && index % 5 != 4 && index / 5 != 4)
                check = true;

            else if (index + 5 == value && index / 5 != 4)
                check = true;
            else if (index + 4 == value && index % 5 != 0 && index / 5 != 4)
                check = true;

            else if (index - 1 == value && index % 5 != 0)
                check = true;
            else if (index - 6 == value && index % 5 != 0 && index / 5 != 0)
                check = true;

            else if (index - 5 == value && index / 5 != 0)
                check = true;
            else if (index - 4 == value && index % 5 != 4 && index / 5 != 0)
                check = true;
            return check;

        }

    
        public void vibrateHandler ()
        {
            if (AudioControl.vibrate)
                Handheld.Vibrate();
        }
    }
}
