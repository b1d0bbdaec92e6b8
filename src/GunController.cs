/*
 * Marks enemies as selected, in list order, while the remaining bullets cover each enemy's value,
 * spending those bullets as it goes.
 */
using Assets.Script.AudioController;
using Assets.Script.Objects;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Script
{
    public class GunController : MonoBehaviour
    {
        public GameObject objectParent;

        public void shootEnime(List<Transform> enimeTransform,int gunCount)
        {
            
            foreach(Transform x in enimeTransform)
            {
                // Read again on each pass, so earlier shots count: with 5 bullets and enemies
                // valued 3 and 3, the first is selected, 2 remain, and the second is skipped.
                int count = (this.GetComponent<BulletContontroller>().getBulletCount());
                Enime enimeScript = x.GetComponent<Enime>();
                
                if (count>=enimeScript.value)
                {
                    this.GetComponent<BulletContontroller>().bulletControl(-enimeScript.value);
                    enimeScript.isSelected = true;
                    
                }
            }
        }

    }
}
