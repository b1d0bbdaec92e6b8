using System.Collections.Generic;
using Assets.Script.Objects;
using Assets.Script.TalentView;
using UnityEngine;

namespace Assets.Script.PathFinder
{
    /// <summary>
    /// Checks whether any kind of tile can form a chain of three neighbouring tiles.
    /// </summary>
    public class PathFinder : MonoBehaviour
    {
        public GameObject parent;

        /// <summary>
        /// Stops at the first kind that has a chain. Enemies are not listed because they cannot
        /// start a chain.
        /// </summary>
        public bool pathValidate()
        {
            bool check = false;
            string[] objectName =
            {
                ObjectNames.sword, ObjectNames.sheild, ObjectNames.health, ObjectNames.bullet, ObjectNames.coin,
                ObjectNames.gun
            };
            foreach (var name in objectName)
            {
                if (check)
                    break;
                check = pathFind(name);
            }

            return check;
        }

        /// <summary>
        /// Collects the board indices of one kind. For sword the list also includes enemies,
        /// because swords chain through them.
        /// </summary>
        bool pathFind(string name)
        {
            List<int> tempArray = new List<int>();
            List<string> tempArray2 = new List<string>();

            foreach (Transform child in parent.transform)
            {
                MainObject tempObject = child.GetComponent<MainObject>();
                if (name == ObjectNames.sword && tempObject.name == ObjectNames.enime)
                {
                        tempArray.Add(tempObject.index);
                        tempArray2.Add(tempObject.name);
                }
                else if (tempObject.name == name && tempObject.index != -1)
                {
                    tempArray.Add(tempObject.index);
                    tempArray2.Add(tempObject.name);
                }
            }

            bool check = false;
            int j = 0;
            foreach (int itemOne in tempArray)
            {
                List<int> tempNumber=new List<int>();
                // A chain may not start on an enemy, but an enemy can be the second or third tile
                // of a sword chain.
                if (tempArray2[j] != ObjectNames.enime && !check)
                {
                    foreach (var itemtwo in tempArray)
                    {
                        if (itemtwo != itemOne && valueChecked(itemOne, itemtwo))
                        {
                            foreach (var itemthree in tempArray)
                            {
                                // The three tiles must be distinct, with 1-2 and 2-3 adjacent. For
                                // example, 0, 1, 7 qualifies.
                                if (itemtwo != itemthree && itemthree != itemOne && valueChecked(itemtwo, itemthree))
                                {
                                    // The remove-then-add step keeps each index once and moves it
                                    // to the end.
                                    tempNumber.Remove(itemOne);
                                        tempNumber.Add(itemOne);
                                    tempNumber.Remove(itemtwo);
                                        tempNumber.Add(itemtwo);
                                    tempNumber.Remove(itemthree);
                                        tempNumber.Add(itemthree);
                                        // Only levels below 5 highlight the found combination.
                                        if (LevelController.level < 5)
                                    {
                                            GetComponent<TalentController>().showCombination(tempNumber);
                                    }

                                    check = true;
                                }
                            }
                        }
                    }
                }

                j = j + 1;
            }

            tempArray.Clear();
            tempArray2.Clear();
            return check;
        }


        public void printValue(List<int> list)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                Debug.Log(list[i] + " fuck");
            }
        }

        /// <summary>
        /// Same 8-neighbour test as MainObject.valueChecked on the 5x5 board with index = row*5 +
        /// col.
        /// </summary>
        bool valueChecked(int index, int value)
        {
            bool check = false;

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

        void combinationCount(List<int> array, int index)
        {
            // The recursion empties the list passed in by the caller.
            recursiveFuntion(array, index, 0);
        }

        /// <summary>
        /// Removes index, then walks to the head of the list, counting each step that is adjacent.
        /// The recursion ends when the list is empty.
        /// </summary>
        void recursiveFuntion(List<int> array, int index, int count)
        {
            array.Remove(index);
            if (array.Count == 0)
            {
                Debug.Log(count + "value count");
                return;
            }
            if (valueChecked(index, array[0]))
            {
                count++;
                recursiveFuntion(array, array[0], count);
                Debug.Log(index + "value cheked");

            }
            else
            {
                recursiveFuntion(array, array[0], count);
            }
        }


    }
}
