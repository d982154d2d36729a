// Stand-in for the Unity player loop, facing the host and the tests: the scene table, loading a
// scene, the frame (Start, Update, Invoke, coroutines, then the end of the frame with its
// destroys and scene load), the lifecycle calls (Awake, OnEnable, OnDisable) and cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float rate;
        }

        /// <summary>The fixed length of a frame in seconds.</summary>
        public const float frameTime = 0.02f;

        internal static double now;
        internal static long nextOrder;
        internal static string sceneName = "";
        internal static string pendingScene;
        internal static bool building;
        public static bool quit;
        public static int frameCount;

        /// <summary>Every exception a script threw; Unity logs them and goes on with the frame.</summary>
        public static readonly List<Exception> exceptions = new List<Exception>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<string> sceneNames = new List<string>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Adds a scene under the next build index; build makes its objects.</summary>
        public static void AddScene(string name, Action build)
        {
            sceneNames.Add(name);
            sceneBuilders[name] = build;
        }

        public static string SceneName(int index) { return sceneNames[index]; }

        /// <summary>
        /// Loads the scene now: every object but those kept by DontDestroyOnLoad goes, the scene is
        /// built, then its active objects are awoken in the order they were made.
        /// </summary>
        public static void LoadScene(string name)
        {
            // Unity writes no log line when a scene loads; this one does.
            Debug.Log("Scene " + name);
            foreach (GameObject go in objects.ToArray())
                if (go.inScene && go.transform.parent == null && !go.keptOnLoad)
                    DestroyNow(go);
            sceneName = name;
            int first = objects.Count;
            building = true;
            try
            {
                sceneBuilders[name]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.GetRange(first, objects.Count - first))
                Refresh(go, false);
        }

        /// <summary>Takes an object and its children out of the scene: a prefab to clone.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.inScene = false;
            objects.Remove(go);
            foreach (Transform child in go.transform.children)
                Prefab(child.gameObject);
            return go;
        }

        /// <summary>Destroys every object, kept ones too, and drops what is pending.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null)
                    DestroyNow(go);
            invokes.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            exceptions.Clear();
            pendingScene = null;
            quit = false;
        }

        /// <summary>Runs frames for the given seconds of game time, or until Quit.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / frameTime);
            for (int i = 0; i < frames && !quit; i++)
                Frame();
        }

        /// <summary>One frame: Start where due, Update, due invokes and coroutines, then the frame's end.</summary>
        public static void Frame()
        {
            frameCount++;
            now += frameTime;
            foreach (GameObject go in Active())
                foreach (Component c in go.components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (b != null && b.awoken && !b.started && Alive(b))
                    {
                        b.started = true;
                        CallLifecycle(b, "Start");
                    }
                }
            foreach (GameObject go in Active())
                foreach (Component c in go.components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (b != null && b.started && Alive(b) && b.gameObject.activeInHierarchy)
                        CallLifecycle(b, "Update");
                }
            foreach (Invocation invocation in invokes.ToArray())
            {
                if (invocation.due > now + 1e-6 || !invokes.Contains(invocation))
                    continue;
                if (invocation.rate < 0)
                    invokes.Remove(invocation);
                else
                    invocation.due += invocation.rate;
                MethodInfo method = FindMethod(invocation.owner.GetType(), invocation.method);
                if (Alive(invocation.owner) && method != null)
                    Call(invocation.owner, method);
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
                if (coroutines.Contains(coroutine) && coroutine.frame < frameCount && coroutine.due <= now + 1e-6)
                    Step(coroutine);
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            Input.keys.Clear();
            while (toDestroy.Count > 0)
            {
                Object obj = toDestroy[0];
                toDestroy.RemoveAt(0);
                if (obj is GameObject)
                    DestroyNow((GameObject)obj);
                else if (obj is Component && !obj.destroyed)
                {
                    Component c = (Component)obj;
                    Disable(c);
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                    Forget(c);
                }
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        internal static List<GameObject> Active()
        {
            return objects.FindAll(go => !go.destroyed && go.activeInHierarchy);
        }

        static bool Alive(Component c)
        {
            return !c.destroyed && !toDestroy.Contains(c) && !toDestroy.Contains(c.gameObject);
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
                return;
            foreach (Transform child in go.transform.children.ToArray())
                DestroyNow(child.gameObject);
            foreach (Component c in go.components)
            {
                // Components get OnDisable here but never OnDestroy, whether the whole object
                // goes, a scene load removes it, or a single component is destroyed; Unity calls
                // OnDestroy on each script that was awoken when its object or component is
                // destroyed.
                Disable(c);
                c.destroyed = true;
                Forget(c);
            }
            go.destroyed = true;
            objects.Remove(go);
            if (go.transform.parent != null)
                go.transform.parent.children.Remove(go.transform);
        }

        static void Forget(Component c)
        {
            invokes.RemoveAll(i => i.owner == (object)c);
            coroutines.RemoveAll(r => r.owner == (object)c);
        }

        /// <summary>
        /// Brings the object and its children up to date with their activity: Awake the first time
        /// one becomes active, OnEnable each time, OnDisable (and its coroutines stop) when it stops.
        /// </summary>
        internal static void Refresh(GameObject go, bool children = true)
        {
            if (building || !go.inScene || go.destroyed)
                return;
            bool active = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b == null || b.enabledNow == active || !Alive(b))
                    continue;
                if (!active)
                {
                    Disable(b);
                    continue;
                }
                b.enabledNow = true;
                if (!b.awoken)
                {
                    b.awoken = true;
                    CallLifecycle(b, "Awake");
                }
                if (b.enabledNow && Alive(b))
                    CallLifecycle(b, "OnEnable");
            }
            if (children)
                foreach (Transform child in go.transform.children.ToArray())
                    Refresh(child.gameObject);
        }

        static void Disable(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || !b.enabledNow)
                return;
            b.enabledNow = false;
            coroutines.RemoveAll(r => r.owner == (object)b);
            CallLifecycle(b, "OnDisable");
        }

        static void CallLifecycle(Behaviour b, string name)
        {
            MethodInfo method = FindMethod(b.GetType(), name);
            if (method == null)
                return;
            object result = Call(b, method);
            // Any lifecycle method that returns an IEnumerator runs as a coroutine here, Awake,
            // OnEnable, Update and OnDisable included; Unity lets only Start act as a coroutine,
            // and Awake or Update cannot.
            if (result is IEnumerator)
                StartCoroutine((MonoBehaviour)b, (IEnumerator)result);
        }

        /// <summary>A method without parameters, public or not, declared by the type or a base type.</summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo method;
            if (methods.TryGetValue(key, out method))
                return method;
            for (Type t = type; t != null && method == null; t = t.BaseType)
                method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            methods[key] = method;
            return method;
        }

        /// <summary>Calls a script's method; an exception is logged and kept, and the frame goes on.</summary>
        internal static object Call(object target, MethodInfo method)
        {
            try
            {
                return method.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                exceptions.Add(e.InnerException);
                // Unity reports a script's exception as an error, with its stack trace; here it is
                // only passed to Debug.Log.
                Debug.Log(e.InnerException);
                return null;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner };
            coroutine.stack.Push(routine);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because " + owner.name + " is inactive");
                return coroutine;
            }
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        /// <summary>Runs the coroutine to its next yield: null waits a frame, WaitForSeconds its time.</summary>
        static void Step(Coroutine coroutine)
        {
            while (coroutine.stack.Count > 0)
            {
                bool more;
                try
                {
                    more = coroutine.stack.Peek().MoveNext();
                }
                catch (Exception e)
                {
                    exceptions.Add(e);
                    Debug.Log(e);
                    more = false;
                    coroutine.stack.Clear();
                }
                if (!more)
                {
                    if (coroutine.stack.Count > 0)
                        coroutine.stack.Pop();
                    continue;
                }
                object yielded = coroutine.stack.Peek().Current;
                if (yielded is IEnumerator)
                {
                    coroutine.stack.Push((IEnumerator)yielded);
                    continue;
                }
                coroutine.frame = frameCount;
                // Every other yielded value waits one frame here, including a Coroutine returned
                // by StartCoroutine; Unity waits for a yielded Coroutine to finish.
                coroutine.due = yielded is WaitForSeconds ? now + ((WaitForSeconds)yielded).seconds : 0;
                return;
            }
            coroutines.Remove(coroutine);
        }

        /// <summary>
        /// Clones a GameObject (or a component's object) with its children and components; fields
        /// that point into the original's hierarchy point at the clone's parts. The clone joins the scene.
        /// </summary>
        internal static T Clone<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool wasBuilding = building;
            building = true;
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, map);
            foreach (Object clone in map.Values)
                if (clone is Component)
                    ((Component)clone).OnCloned();
            building = wasBuilding;
            Refresh(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            copy.tag = source.tag;
            copy.activeSelfValue = source.activeSelfValue;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            if (source.transform is RectTransform)
                ((RectTransform)copy.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;
            for (int i = 1; i < source.components.Count; i++)
            {
                Component c = (Component)Activator.CreateInstance(source.components[i].GetType(), true);
                c.gameObject = copy;
                copy.components.Add(c);
                map[source.components[i]] = c;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parent = copy.transform;
            }
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            // Every instance field of a script type and its base types is copied, private and
            // readonly ones and auto-property backing fields too; Unity's Instantiate copies only
            // serialized fields and leaves the rest as the constructor set them.
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(from);
                    if (value is Object && map.ContainsKey((Object)value))
                        value = map[(Object)value];
                    else if (value is Object[])
                    {
                        Object[] array = (Object[])((Array)value).Clone();
                        for (int i = 0; i < array.Length; i++)
                            if (array[i] != null && map.ContainsKey(array[i]))
                                array[i] = map[array[i]];
                        value = array;
                    }
                    // Values that are not Object references or Object arrays are shared with the
                    // original, such as int arrays, lists and plain class instances. Unity gives
                    // the clone its own copies of serialized arrays, lists and serializable
                    // classes.
                    field.SetValue(to, value);
                }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal int frame;
        internal double due;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
