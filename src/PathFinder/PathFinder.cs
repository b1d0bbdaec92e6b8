/*
 * Checks whether the board still holds a three-tile path of one kind, scanning the children of
 * parent. pathValidate tries sword, sheild, health, bullet, coin and gun in that order and stops
 * at the first kind that has one. pathFind gathers that kind's grid indexes, plus enemies when the
 * kind is sword. It then searches for first, second and third tiles where each step is an
 * eight-way neighbour. Below level 5, each hit is passed to TalentController.showCombination.
 */
using System.Collections.Generic;
using Assets.Script.Objects;
using Assets.Script.TalentView;
using UnityEngine;

namespace Assets.Script.PathFinder
{
    public class PathFinder : MonoBehaviour
    {
        public GameObject parent;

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
                // Stops once a kind has returned true, so later kinds are not searched.
                if (check)
                    break;
                check = pathFind(name);
            }

            return check;
        }

        bool pathFind(string name)
        {
            List<int> indexList = new List<int>();
            List<string> nameList = new List<string>();

            // Every child of parent must carry a MainObject component; tempObject is read without
            // a null check.
            foreach (Transform child in parent.transform)
            {
                MainObject tempObject = child.GetComponent<MainObject>();
                // Enemies join the sword candidates without the index -1 test that the other kinds
                // get.
                if (name == ObjectNames.sword && tempObject.name == ObjectNames.enime)
                {
                        indexList.Add(tempObject.index);
                        nameList.Add(tempObject.name);
                }
                else if (tempObject.name == name && tempObject.index != -1)
                {
                    indexList.Add(tempObject.index);
                    nameList.Add(tempObject.name);
                }
            }

            bool check = false;
            int j = 0;
            foreach (int itemOne in indexList)
            {
                List<int> combination=new List<int>();
                // A path may pass through enemies but never start on one. Once a path is found,
                // later starting tiles are skipped, but the loops for the current one keep
                // running.
                if (nameList[j] != ObjectNames.enime && !check)
                {
                    foreach (var itemtwo in indexList)
                    {
                        if (itemtwo != itemOne && valueChecked(itemOne, itemtwo))
                        {
                            foreach (var itemthree in indexList)
                            {
                                // The third tile must border the second, not the first. Swords at
                                // 0, 6 and 12 pass, because 0 to 6 and 6 to 12 are both diagonal
                                // steps.
                                if (itemtwo != itemthree && itemthree != itemOne && valueChecked(itemtwo, itemthree))
                                {
                                    // Remove followed by Add keeps each index once and moves it to
                                    // the end. The same list is passed on every hit and keeps
                                    // growing while this starting tile is searched.
                                    combination.Remove(itemOne);
                                        combination.Add(itemOne);
                                    combination.Remove(itemtwo);
                                        combination.Add(itemtwo);
                                    combination.Remove(itemthree);
                                        combination.Add(itemthree);
                                        if (LevelController.level < 5)
                                    {
                                            GetComponent<TalentController>().showCombination(combination);
                                    }

                                    check = true;
                                }
                            }
                        }
                    }
                }

                j = j + 1;
            }

            indexList.Clear();
            nameList.Clear();
            return check;
        }


        public void printValue(List<int> list)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                Debug.Log(list[i] + " fuck");
            }
        }

        bool valueChecked(int index, int value)
        {
            bool check = false;

            // Same neighbour test as MainObject.valueChecked. 9 and 10 differ by one, but column 4
            // blocks +1, so they are not adjacent.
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
        /// Removes index and steps to whatever is now first in the list, adding one only when that
        /// entry borders index. Because count is passed by value, only the deepest call logs the
        /// total. For 3, 4, 9, 20 starting at 3: 3 to 4 and 4 to 9 count, 9 to 20 does not, so 2 is
        /// logged.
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
