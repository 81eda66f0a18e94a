// Stand-in for the Unity engine: GameObject with components, active state, tags and layers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool keepOnLoad;
        internal bool isAsset;
        Transform transformValue;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, new Type[0])
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            tag = "Untagged";
            isAsset = Runtime.creatingAsset;
            transformValue = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transformValue.gameObject = this;
            this.components.Add(transformValue);
            Runtime.Register(this);
            foreach (Type t in components)
                if (!typeof(Transform).IsAssignableFrom(t))
                    AddComponent(t);
        }

        public Transform transform
        {
            get { return transformValue; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any string is kept as the tag here, while Unity throws a UnityException when the tag is
        /// not defined in the project's tags.
        /// </summary>
        public string tag { get; set; }

        /// <summary>
        /// Any int is kept as the layer here, while Unity accepts only layers 0 to 31 and logs an
        /// error for others.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transformValue; t != null; t = t.parentValue)
                    if (!t.gameObject.activeSelfValue)
                        return false;
                return !destroyed;
            }
        }

        public bool CompareTag(string tagName)
        {
            return tag == tagName;
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value)
                return;
            bool wasActive = activeInHierarchy;
            activeSelfValue = value;
            Runtime.ActiveChanged(this, wasActive);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transformValue is RectTransform))
                    ReplaceTransform(new RectTransform());
                return transformValue;
            }
            // Only the first type of each RequireComponent is added here, while Unity also adds
            // the second and third types the attribute can name.
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.m_Type0) == null || required.m_Type0 == typeof(RectTransform))
                    AddComponent(required.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Runtime.ComponentAdded(c);
            return c;
        }

        void ReplaceTransform(Transform t)
        {
            Transform old = transformValue;
            t.gameObject = this;
            t.CopyFrom(old);
            components[components.IndexOf(old)] = t;
            transformValue = t;
        }

        internal void RemoveComponent(Component c)
        {
            components.Remove(c);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed)
                    return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                if (c.GetType().Name == type && !c.destroyed)
                    return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            return Cast<T>(Collect(typeof(T), false, true, false));
        }

        public Component[] GetComponents(Type type)
        {
            return Collect(type, false, true, false).ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            List<Component> all = Collect(typeof(T), true, includeInactive, false);
            return all.Count > 0 ? (T)(object)all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Cast<T>(Collect(typeof(T), true, includeInactive, false));
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            return Collect(type, true, includeInactive, false).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            List<Component> all = Collect(typeof(T), false, false, true);
            return all.Count > 0 ? (T)(object)all[0] : default(T);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            return Cast<T>(Collect(typeof(T), false, includeInactive, true));
        }

        static T[] Cast<T>(List<Component> list)
        {
            T[] result = new T[list.Count];
            for (int i = 0; i < list.Count; i++)
                result[i] = (T)(object)list[i];
            return result;
        }

        List<Component> Collect(Type type, bool children, bool includeInactive, bool parents)
        {
            List<Component> result = new List<Component>();
            Collect(transformValue, type, children, includeInactive, parents, result, true);
            return result;
        }

        static void Collect(Transform t, Type type, bool children, bool includeInactive, bool parents, List<Component> result, bool first)
        {
            GameObject go = t.gameObject;
            if (includeInactive || go.activeInHierarchy || (first && !children && !parents))
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && !c.destroyed)
                        result.Add(c);
            if (children)
                foreach (Transform child in t.children)
                    Collect(child, type, true, includeInactive, false, result, false);
            if (parents && t.parentValue != null)
                Collect(t.parentValue, type, false, includeInactive, true, result, false);
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (!activeInHierarchy)
                return;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour && !c.destroyed)
                    received |= Runtime.CallMessage(c, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // The options argument is ignored: every object is sent DontRequireReceiver, so no
            // missing-receiver error is ever logged, while Unity logs one when RequireReceiver
            // finds no receiver.
            foreach (Transform t in transformValue.GetComponentsInChildren<Transform>())
                t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Runtime.SceneObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                if (name.Contains("/"))
                {
                    string path = name.TrimStart('/');
                    int slash = path.IndexOf('/');
                    if (go.transform.parentValue == null && go.name == path.Substring(0, slash))
                    {
                        Transform t = go.transform.Find(path.Substring(slash + 1));
                        if (t != null && t.gameObject.activeInHierarchy)
                            return t.gameObject;
                    }
                }
                else if (go.name == name)
                    return go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array here, unlike Unity, which throws a
            // UnityException for it.
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in Runtime.SceneObjects())
                if (go.activeInHierarchy && go.tag == tag)
                    list.Add(go);
            return list.ToArray();
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }
}
