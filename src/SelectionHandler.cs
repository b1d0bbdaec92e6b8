/*
 * Mirrors MainObject.touchedList with marker objects under parent by comparing the list's length
 * each frame with the last length seen: growth adds one marker at the newest touched object,
 * shrinking removes the newest marker, and an emptied list clears them all.
 */
using Assets.Script.Objects;
using Assets.Script.ScrollHandle;
using UnityEngine;

namespace Assets.Script
{
    public class SelectionHandler : MonoBehaviour
    {
        public GameObject selection;
        public GameObject parent;
        private int count;
        /// <summary>
        /// Length of touchedList at the last change; zero means no markers should exist.
        /// </summary>
        private int initialCount;

        // Start is called before the first frame update
        void Start()
        {
            
        }

        // Update is called once per frame
        void Update()
        {
            count = MainObject.touchedList.Count;
            if (count > 0)
            {
                if (count > initialCount)
                {
                    initialCount = count;
                    GameObject go = Instantiate(selection);
                    // Only x and y come from the newest touched object; z is forced to 0.
                    go.transform.position = new Vector3(MainObject.touchedList[MainObject.touchedList.Count - 1].transform.position.x, MainObject.touchedList[MainObject.touchedList.Count - 1].transform.position.y, 0);
                    go.transform.SetParent(parent.transform);
                }
                else if (count < initialCount)
                {
                    initialCount = count;
                    int child = parent.transform.GetChildCount();
                    Destroy(parent.transform.GetChild(child - 1).gameObject);
                }
            }
            if (MainObject.touchedList.Count == 0 && initialCount != 0)
            {
                initialCount = 0;
                // Destroy is deferred to the end of the frame, so iterating the children while
                // destroying them still reaches each one.
                foreach (Transform child in parent.transform)
                {
                    Destroy(child.gameObject);
                }
            }
        }

     
    }
}
