/*
 * Drives a scene from text commands read on standard input. Main registers every scene, opens the
 * scene named by the first argument (or "Mainmenu"), runs one frame, and then reads one command
 * per line, echoing each before it acts. Click, Drag and Show find objects with one depth-first
 * name search over Engine.Roots, narrowed by a filter that each caller supplies. Drag turns a
 * number into the active board tile with that index under "Grid". While an active SelectView
 * exists, Drag sends board touches to it instead of to the tiles.
 */
using System;
using System.Linq;
using Assets.Script.Objects;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// The start: opens a scene and reads commands from standard input, one a line, until quit or
    /// the end of input.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Returns 1 only when the scene cannot be opened. It returns 0 after "quit", at the end of
        /// input, or once the scene sets QuitRequested.
        /// </summary>
        public static int Main(string[] args)
        {
            Scenes.Register();
            // With no argument the player starts in the main menu; any other first argument must
            // be a name that Scenes.Register added.
            if (!Engine.Open(args.Length > 0 ? args[0] : "Mainmenu"))
                return 1;
            Engine.Frame();
            string line;
            // QuitRequested is checked before the next line is read, so a quit that comes from the
            // scene ends the loop without using up another input line.
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                // Only spaces separate words, and RemoveEmptyEntries drops runs of them, so a
                // blank or all-space line gives zero words and is skipped.
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                // A line whose first word starts with "#" is a comment: it is skipped before the
                // echo, so it never appears in the output.
                if (words.Length == 0 || words[0].StartsWith("#"))
                    continue;
                Console.WriteLine("> " + line.Trim());
                switch (words[0])
                {
                    case "wait":
                        // The invariant culture makes "0.5" read as half a second whatever the
                        // machine's locale.
                        Engine.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                        break;
                    case "click":
                        Click(words[1]);
                        break;
                    case "drag":
                        // Every word after "drag" is a target, in order: the first is pressed, and
                        // each later one is moved over.
                        Drag(words.Skip(1).ToArray());
                        break;
                    case "show":
                        // A bare "show" prints the whole scene; "show X" prints only the subtree
                        // of the first active object named X.
                        Show(words.Length > 1 ? words[1] : null);
                        break;
                    case "notify":
                        OneSignal.OpenNotification();
                        break;
                    case "quit":
                        return 0;
                    default:
                        Console.WriteLine("unknown command: " + words[0] + " (wait, click, drag, show, notify, quit)");
                        break;
                }
            }
            return 0;
        }

        static void Click(string name)
        {
            // The filter accepts inactive objects, so a hidden button is still found, and the
            // second message below reports it instead of "no button".
            GameObject target = Find(name, go => go.GetComponent<Button>() != null);
            if (target == null)
                Console.WriteLine("click: no button " + name + " in " + Engine.SceneName);
            else if (!target.GetComponent<Button>().Click())
                Console.WriteLine("click: " + name + " is hidden or not interactable");
        }

        /// <summary>Presses on the first object, moves over each next one, releases.</summary>
        static void Drag(string[] names)
        {
            // Each word is resolved through Target, so "drag 3 8" means the tiles with indexes 3
            // and 8, not objects named "3" and "8".
            GameObject[] targets = names.Select(Target).ToArray();
            // If any single name fails to resolve, the whole drag is dropped before any pointer
            // event is sent.
            if (targets.Length == 0 || targets.Contains(null))
            {
                Console.WriteLine("drag: nothing to touch at " + string.Join(" ", names));
                return;
            }
            // An active SelectView lies over the board and takes the touch, as the scene's
            // blocker does while the board is busy.
            GameObject blocker = Find("SelectView", go => go.activeInHierarchy);
            if (blocker != null)
                Console.WriteLine("drag: the board is busy (SelectView lies over it)");
            for (int i = 0; i < targets.Length; i++)
            {
                // Only direct children of an object named "Grid" are redirected. With SelectView
                // active, "drag 3 4" presses and moves on SelectView twice, while a target outside
                // the grid keeps its own object.
                GameObject target = blocker != null && targets[i].transform.parent?.name == "Grid" ? blocker : targets[i];
                if (i == 0)
                    Engine.PointerDown(target);
                else
                    Engine.PointerMove(target);
                // Each pointer step is followed by three frames, so scene scripts get frames to
                // react before the next step.
                for (int frame = 0; frame < 3; frame++)
                    Engine.Frame();
            }
            // The single release comes after the last target, followed by one more frame so the
            // scene handles it.
            Engine.PointerUp();
            Engine.Frame();
        }

        /// <summary>A board cell's number names the tile in it; any other name an object.</summary>
        static GameObject Target(string name)
        {
            // Any word that parses as an int, "-1" included, is taken as a cell number. An object
            // whose name is all digits therefore cannot be reached by name here.
            if (int.TryParse(name, out int cell))
            {
                // This takes the first object named "Grid", active or not; an inactive grid still
                // yields tiles only if they are active in the hierarchy.
                GameObject grid = Find("Grid", go => true);
                if (grid == null)
                    return null;
                // Only direct children of the grid are searched. The first active tile whose
                // MainObject index equals the cell wins, so an inactive tile with the same index
                // is passed over.
                foreach (Transform tile in grid.transform)
                    if (tile.GetComponent<MainObject>() is MainObject tileScript && tileScript.index == cell && tile.gameObject.activeInHierarchy)
                        return tile.gameObject;
                return null;
            }
            return Find(name, go => go.activeInHierarchy);
        }

        /// <summary>
        /// Roots are tried in Engine.Roots order, and the first match in any of them is returned.
        /// </summary>
        static GameObject Find(string name, Func<GameObject, bool> accept)
        {
            foreach (GameObject root in Engine.Roots)
                if (Find(root, name, accept) is GameObject found)
                    return found;
            return null;
        }

        /// <summary>
        /// A pre-order search: an object is tested before its children, so a matching parent hides
        /// a same-named descendant. The accept filter lets a non-matching same-named object be
        /// passed over while the search goes on.
        /// </summary>
        static GameObject Find(GameObject go, string name, Func<GameObject, bool> accept)
        {
            if (go.name == name && accept(go))
                return go;
            foreach (Transform child in go.transform)
                if (Find(child.gameObject, name, accept) is GameObject found)
                    return found;
            return null;
        }

        static void Show(string name)
        {
            if (name == null)
            {
                Console.WriteLine("scene " + Engine.SceneName);
                // ToArray takes a snapshot of the roots before printing starts.
                foreach (GameObject root in Engine.Roots.ToArray())
                    Show(root, 1);
                return;
            }
            // The named object must be active in the hierarchy; its subtree prints from depth 0.
            GameObject target = Find(name, go => go.activeInHierarchy);
            if (target == null)
                Console.WriteLine("show: " + name + " is not shown");
            else
                Show(target, 0);
        }

        /// <summary>Prints active objects: name, text, a tile's kind and cell, a button that can't be pressed.</summary>
        static void Show(GameObject go, int depth)
        {
            // An inactive object stops the recursion, so its whole subtree is left out. Because of
            // this, every printed child is also active in the hierarchy.
            if (!go.activeSelf)
                return;
            // Two spaces per level: a depth-2 object named Coins prints as "    Coins".
            string line = new string(' ', depth * 2) + go.name;
            // The TextMeshPro, UI Text and TextMesh checks are independent, so an object carrying
            // more than one of them shows each text in quotes.
            if (go.GetComponent<TMPro.TMP_Text>() is TMPro.TMP_Text tmp)
                line += " \"" + tmp.text + "\"";
            if (go.GetComponent<Text>() is Text text)
                line += " \"" + text.text + "\"";
            if (go.GetComponent<TextMesh>() is TextMesh mesh)
                line += " \"" + mesh.text + "\"";
            // A tile adds its MainObject name and index in brackets, e.g. "[coin 7]" for the coin
            // tile at index 7.
            if (go.GetComponent<MainObject>() is MainObject tile)
                line += " [" + tile.name + " " + tile.index + "]";
            // Only buttons that cannot be pressed are marked; ordinary buttons print as plain
            // names.
            if (go.GetComponent<Button>() is Button button && !button.interactable)
                line += " (not interactable)";
            Console.WriteLine(line);
            foreach (Transform child in go.transform)
                Show(child.gameObject, depth + 1);
        }
    }
}
