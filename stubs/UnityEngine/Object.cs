// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform and RectTransform, with only the members the game's scripts call. A destroyed object
// equals null; Instantiate clones an object with its children and components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object && this == (Object)other; }

        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public override string ToString() { return name; }

        /// <summary>The object goes at the end of the frame: a GameObject with its children, or one component.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null)
                Engine.toDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.keptOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.Clone(original, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = Engine.Clone(original, null);
            Transform t = (clone as GameObject)?.transform ?? (clone as Component).transform;
            t.position = position;
            t.rotation = rotation;
            return clone;
        }

        /// <summary>The active objects of the scene; the game asks for GameObjects only.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            // The type argument is ignored and every active object is returned, unlike Unity,
            // which returns only objects of the given type.
            return Engine.Active().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly long order;
        internal bool activeSelfValue = true;
        internal bool inScene;
        internal bool keptOnLoad;
        public string tag = "Untagged";

        /// <summary>With typeof(RectTransform) among the types, the object's transform is a RectTransform.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            order = Engine.nextOrder++;
            Transform t = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            t.gameObject = this;
            components.Add(t);
            inScene = true;
            Engine.objects.Add(this);
            foreach (Type type in types)
                if (type != typeof(RectTransform) && type != typeof(Transform))
                    AddComponent(type);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value)
                return;
            activeSelfValue = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Engine.Refresh(this);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T)
                    return (T)(object)c;
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        /// <summary>The object's own components first, then those of its children, depth first.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            // Inactive children are searched too, unlike Unity, whose GetComponentsInChildren and
            // GetComponentInChildren skip inactive objects unless asked to include them.
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T)
                    found.Add((T)(object)c);
            foreach (Transform child in transform.children)
                found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return found.ToArray();
        }

        /// <summary>Calls the method of that name, public or not, on every script of this object.</summary>
        public void SendMessage(string methodName)
        {
            // A name that no component has does nothing here, unlike Unity, which logs an error by
            // default when no receiver is found.
            foreach (Component c in components.ToArray())
            {
                MethodInfo method = Engine.FindMethod(c.GetType(), methodName);
                if (method != null)
                    Engine.Call(c, method);
            }
        }

        /// <summary>The first active object of the scene with that name.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.Active())
                if (go.name == name)
                    return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Active().FindAll(go => go.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

        /// <summary>Gives a clone its own copies of the state that a component must not share.</summary>
        internal virtual void OnCloned() { }
    }

    public class Behaviour : Component
    {
        internal bool awoken, enabledNow, started;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        /// <summary>Calls the method by name after the time, whether or not the object is active.</summary>
        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Engine.now + time, rate = repeatRate });
        }

        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentValue;
        /// <summary>
        /// A plain field: setting a parent leaves it as it is, unlike Unity, where position is in
        /// world space and follows the parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent { get { return parentValue; } set { SetParent(value); } }

        public Transform root { get { return parentValue == null ? this : parentValue.root; } }

        public int childCount { get { return children.Count; } }

        public void SetParent(Transform newParent)
        {
            if (parentValue != null)
                parentValue.children.Remove(this);
            parentValue = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            Engine.Refresh(gameObject);
        }

        /// <summary>A direct child with that name, active or not.</summary>
        public Transform FindChild(string childName)
        {
            // Only an exact direct child name matches, unlike Unity's Transform.Find, which also
            // follows paths such as "a/b".
            return children.Find(child => child.name == childName);
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
