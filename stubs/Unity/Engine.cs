// Stand-in for the Unity engine's player loop: scenes, frames with a fixed 0.02 s step, message
// methods called by reflection, coroutines, pointer events, Instantiate and Destroy. The player
// program drives it through the Engine class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)Engine.now;

        public static float deltaTime => Engine.Step;
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal Func<bool> ready;
        internal bool done;
    }

    /// <summary>
    /// The host: what Unity's player does around the scripts.
    /// </summary>
    public static class Engine
    {
        public const float Step = 0.02f;
        internal static double now;
        static long frame;
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<GameObject> toDestroy = new List<GameObject>();
        static readonly List<Action> atFrameEnd = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;
        static AsyncOperation pendingLoad;
        static GameObject hover, pressed;
        static bool pressPending, releasePending;

        public static string SceneName { get; private set; }

        public static bool QuitRequested { get; internal set; }

        public static IReadOnlyList<GameObject> Roots => roots;

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>Opens a scene at once; false when no scene has that name.</summary>
        public static bool Open(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return false;
            }
            foreach (GameObject root in roots.ToArray())
                MarkDestroyed(root);
            roots.Clear();
            hover = pressed = null;
            pressPending = releasePending = false;
            SceneName = name;
            build();
            return true;
        }

        internal static void LoadScene(string name, AsyncOperation operation)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pendingScene = name;
            pendingLoad = operation;
        }

        /// <summary>Takes a built object out of the scene: it is a prefab and gets no messages.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            roots.Remove(go);
            return go;
        }

        internal static void AddRoot(GameObject go)
        {
            roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            roots.Remove(go);
        }

        internal static void AtFrameEnd(Action action)
        {
            atFrameEnd.Add(action);
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Step);
            for (int i = 0; i < frames && !QuitRequested; i++)
                Frame();
        }

        public static void Frame()
        {
            frame++;
            now = frame * (double)Step;
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.started || behaviour.destroyed || !Live(behaviour))
                    continue;
                behaviour.started = true;
                // Awake waits until the first frame the behaviour is enabled on an active object
                // and then runs just before Start, unlike Unity, which calls Awake when the object
                // is created or loaded, even with the script disabled; OnEnable and OnDisable are
                // never sent.
                Send(behaviour, "Awake");
                Send(behaviour, "Start");
            }
            PointerEvents();
            foreach (MonoBehaviour behaviour in Behaviours())
                if (behaviour.started && Live(behaviour))
                    Send(behaviour, "FixedUpdate");
            foreach (MonoBehaviour behaviour in Behaviours())
                if (behaviour.started && Live(behaviour))
                    Send(behaviour, "Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.done)
                    continue;
                if (coroutine.owner.destroyed || !coroutine.owner.gameObject.activeInHierarchy)
                    coroutine.done = true;
                else if (coroutine.ready())
                    Advance(coroutine);
            }
            coroutines.RemoveAll(c => c.done);
            DG.Tweening.DOTween.UpdateAll(Step);
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            foreach (GameObject go in toDestroy.ToArray())
            {
                if (go.destroyed)
                    continue;
                if (go.transform.parentTransform != null)
                    go.transform.parentTransform.children.Remove(go.transform);
                roots.Remove(go);
                MarkDestroyed(go);
            }
            toDestroy.Clear();
            foreach (Action action in atFrameEnd.ToArray())
                action();
            atFrameEnd.Clear();
            if (pendingScene != null)
            {
                string name = pendingScene;
                AsyncOperation operation = pendingLoad;
                pendingScene = null;
                pendingLoad = null;
                Open(name);
                if (operation != null)
                    operation.isDone = true;
            }
        }

        static bool Live(MonoBehaviour behaviour)
        {
            return behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray())
                Collect(root, list);
            return list;
        }

        static void Collect(GameObject go, List<MonoBehaviour> list)
        {
            if (!go.activeSelf || go.destroyed)
                return;
            foreach (Component component in go.components)
                if (component is MonoBehaviour behaviour)
                    list.Add(behaviour);
            foreach (Transform child in go.transform.children.ToArray())
                Collect(child.gameObject, list);
        }

        static void Send(MonoBehaviour behaviour, string message)
        {
            Type type = behaviour.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                method = null;
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(type, message)] = method;
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        // ---- pointer ----

        /// <summary>The finger touches the object: OnMouseDown in the next frame.</summary>
        public static void PointerDown(GameObject target)
        {
            PointerMove(target);
            pressPending = true;
        }

        /// <summary>The finger moves over the object: OnMouseOver every frame it stays there.</summary>
        public static void PointerMove(GameObject target)
        {
            hover = target;
            Input.mousePosition = target.transform.position;
        }

        /// <summary>The finger lifts: OnMouseUp goes to the object that got OnMouseDown.</summary>
        public static void PointerUp()
        {
            releasePending = true;
        }

        /// <summary>
        /// Only OnMouseDown, OnMouseOver and OnMouseUp are sent, to the object the player names
        /// rather than one found by a raycast; Unity's OnMouseEnter, OnMouseExit, OnMouseDrag and
        /// OnMouseUpAsButton never come.
        /// </summary>
        static void PointerEvents()
        {
            if (hover != null && hover.destroyed)
                hover = null;
            if (pressPending && Touchable(hover))
            {
                pressed = hover;
                SendTo(hover, "OnMouseDown");
            }
            pressPending = false;
            if (Touchable(hover))
                SendTo(hover, "OnMouseOver");
            if (releasePending)
            {
                releasePending = false;
                if (pressed != null && !pressed.destroyed)
                    SendTo(pressed, "OnMouseUp");
                pressed = hover = null;
            }
        }

        /// <summary>As in Unity, OnMouseDown and OnMouseOver reach only an active object with an
        /// enabled collider.</summary>
        static bool Touchable(GameObject go)
        {
            if (go == null || !go.activeInHierarchy)
                return false;
            foreach (Component component in go.components)
                if (component is Collider2D collider && collider.enabled)
                    return true;
            return false;
        }

        static void SendTo(GameObject go, string message)
        {
            foreach (Component component in go.components.ToArray())
                if (component is MonoBehaviour behaviour && Live(behaviour))
                    Send(behaviour, message);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            if (Advance(coroutine))
                coroutines.Add(coroutine);
            return coroutine;
        }

        static bool Advance(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    coroutine.done = true;
                    return false;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                coroutine.done = true;
                return false;
            }
            long started = frame;
            switch (coroutine.routine.Current)
            {
                case WaitForSeconds wait:
                    double until = now + wait.seconds - 1e-6;
                    coroutine.ready = () => frame > started && now >= until;
                    break;
                case AsyncOperation operation:
                    coroutine.ready = () => frame > started && operation.isDone;
                    break;
                case CustomYieldInstruction custom:
                    coroutine.ready = () => frame > started && !custom.keepWaiting;
                    break;
                case Coroutine other:
                    coroutine.ready = () => frame > started && other.done;
                    break;
                default:
                    coroutine.ready = () => frame > started;
                    break;
            }
            return true;
        }

        // ---- objects ----

        internal static void Destroy(Object obj)
        {
            // Only a GameObject is ever destroyed; Destroy on a component or any other object does
            // nothing here, unlike Unity, which removes the component.
            if (obj is GameObject go)
                toDestroy.Add(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            // No OnDestroy message is sent, unlike Unity, which calls it on the destroyed object's
            // behaviours that had been active.
            go.destroyed = true;
            foreach (Component component in go.components)
                component.destroyed = true;
            foreach (Transform child in go.transform.children)
                MarkDestroyed(child.gameObject);
        }

        /// <summary>
        /// Copies the object with its children and every component's fields; references that
        /// pointed inside the original point at the matching part of the copy.
        /// </summary>
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component, Component)>();
            GameObject clone = CloneTree(original, null, map, pairs);
            clone.name = original.name + "(Clone)";
            // Every field is copied, private and non-serialized ones too, unlike Unity, which
            // copies only serialized fields; each Material field gets its own copy, where Unity's
            // clone shares the source's materials.
            foreach ((Component from, Component to) in pairs)
                for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (t == typeof(MonoBehaviour))
                            continue;
                        object value = field.GetValue(from);
                        if (value is Object reference && map.TryGetValue(reference, out Object inside))
                            value = inside;
                        else if (value is Material material)
                            value = new Material(material);
                        field.SetValue(to, value);
                    }
            return clone;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var clone = new GameObject(original.name);
            clone.SetActive(original.activeSelf);
            if (parent != null)
                clone.transform.SetParent(parent);
            map[original] = clone;
            map[original.transform] = clone.transform;
            clone.transform.position = original.transform.position;
            clone.transform.localScale = original.transform.localScale;
            clone.transform.eulerAngles = original.transform.eulerAngles;
            foreach (Component component in original.components)
            {
                if (component is Transform)
                    continue;
                Component copy = clone.AddComponent(component.GetType());
                map[component] = copy;
                pairs.Add((component, copy));
            }
            foreach (Transform child in original.transform.children)
                CloneTree(child.gameObject, clone.transform, map, pairs);
            return clone;
        }
    }
}
