using UnityEngine;
using Assets.Script.Objects;

namespace Assets.Script
{
    /*This class is used to connect all the touched objects in the game screen
     */

    public class LineController : MonoBehaviour
    {
        LineRenderer linerend;
        // Start is called before the first frame update
        void Start()
        {
            linerend = GetComponent<LineRenderer>();
        }

        // Update is called once per frame
        void Update()
        {
            // One vertex per touched object, placed at z -2, in the order of the list.
            if (MainObject.touchedList.Count > 0)
            {
                linerend.SetVertexCount(MainObject.touchedList.Count);
                var x = 0;
                foreach (MainObject a in MainObject.touchedList)
                {
                    linerend.SetPosition(x, new Vector3(a.positionX, a.positionY, -2));
                    x++;
                }
            }
            if(MainObject.touchedList.Count == 0)
            {
                // With nothing touched, the existing vertices are moved to 1000,1000 so the line
                // goes off screen instead of being removed.
                var lineCount = linerend.positionCount;

                for (var i = 0; i < lineCount; i++)
                {
                    linerend.SetPosition(i, new Vector3(1000, 1000, 0f));
                }
            }
        }
    }
}
