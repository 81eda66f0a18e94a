// Stand-in for the Unity engine: the player loop that runs the scripts (messages, Invoke, coroutines,
// end-of-frame Destroy, scene loads). The host drives it through Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Runtime
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> awakeQueue = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        internal static bool creatingAsset;
        static int deferDepth;
        static string pendingScene;
        static float fixedAccumulator;

        class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public float time;
            public float repeat;
        }

        internal static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                    c.destroyed = true;
            }
            foreach (GameObject go in Host.prefabs.Values)
                go.destroyed = true;
            objects.Clear();
            awakeQueue.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            invokes.Clear();
            loads.Clear();
            sceneBuilders.Clear();
            deferDepth = 0;
            pendingScene = null;
            fixedAccumulator = 0f;
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static List<GameObject> SceneObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in objects)
                if (!go.destroyed && !go.isAsset)
                    list.Add(go);
            return list;
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            string key = type.FullName + "." + name + "/" + args;
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && (args < 0 ? m.GetParameters().Length <= 1 : m.GetParameters().Length == args))
                    {
                        found = m;
                        break;
                    }
            methods[key] = found;
            return found;
        }

        // Calls a message on a component as Unity does: a method with that name taking no argument, or
        // one argument when a value is sent. Exceptions are logged and the frame goes on.
        internal static bool CallMessage(Component c, string name, object value)
        {
            MethodInfo m = FindMethod(c.GetType(), name, -1);
            if (m == null)
                return false;
            object[] args = m.GetParameters().Length == 0 ? new object[0] : new object[] { value };
            try
            {
                object result = m.Invoke(m.IsStatic ? null : c, args);
                if (result is IEnumerator && c is MonoBehaviour)
                    StartCoroutine((MonoBehaviour)c, (IEnumerator)result);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        static void Call(MonoBehaviour b, string name)
        {
            if (FindMethod(b.GetType(), name, 0) != null)
                CallMessage(b, name, null);
        }

        // ---- life cycle ----

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || c.gameObject.isAsset)
                return;
            if (deferDepth > 0)
                awakeQueue.Add(b);
            else if (c.gameObject.activeInHierarchy)
                Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            if (b.destroyed || !b.gameObject.activeInHierarchy)
                return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.onEnableCalled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.onEnableCalled = true;
                Call(b, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour b)
        {
            if (!b.onEnableCalled)
                return;
            b.onEnableCalled = false;
            Call(b, "OnDisable");
        }

        internal static void BeginDefer()
        {
            deferDepth++;
        }

        internal static void EndDefer()
        {
            if (--deferDepth > 0)
                return;
            List<MonoBehaviour> queue = new List<MonoBehaviour>(awakeQueue);
            awakeQueue.Clear();
            foreach (MonoBehaviour b in queue)
                Wake(b);
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (go.isAsset || wasActive == go.activeInHierarchy)
                return;
            foreach (MonoBehaviour b in go.transform.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (!b.gameObject.activeInHierarchy && !wasActive)
                    continue;
                if (wasActive)
                {
                    Sleep(b);
                    StopCoroutines(b, c => true);
                }
                else if (deferDepth > 0)
                    awakeQueue.Add(b);
                else
                    Wake(b);
            }
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            MonoBehaviour b = behaviour as MonoBehaviour;
            if (b == null || !b.awoken || !b.gameObject.activeInHierarchy)
                return;
            if (b.enabled)
                Wake(b);
            else
                Sleep(b);
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray())
                    DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray())
                    DestroyComponent(c);
                if (go.transform.parentValue != null)
                    go.transform.parentValue.children.Remove(go.transform);
                go.transform.destroyed = true;
                go.destroyed = true;
                objects.Remove(go);
                return;
            }
            Component component = obj as Component;
            if (component is Transform)
                DestroyNow(component.gameObject);
            else if (component != null)
            {
                DestroyComponent(component);
                component.gameObject.RemoveComponent(component);
            }
            else
                obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is Transform)
                return;
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                Sleep(b);
                if (b.awoken)
                    Call(b, "OnDestroy");
                StopCoroutines(b, x => true);
                invokes.RemoveAll(i => i.target == b);
            }
            c.destroyed = true;
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat)
        {
            invokes.Add(new InvokeEntry { target = target, method = method, time = Time.time + delay, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.target == target && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return invokes.Exists(i => i.target == target && i.method == method);
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry i in invokes.ToArray())
            {
                if (i.time > Time.time || !invokes.Contains(i))
                    continue;
                if (i.repeat > 0f)
                    i.time += i.repeat;
                else
                    invokes.Remove(i);
                if (i.target.destroyed)
                    invokes.Remove(i);
                else
                    CallMessage(i.target, i.method, null);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.owner == owner && match(c))
                {
                    c.done = true;
                    coroutines.Remove(c);
                }
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            object w = c.waitingOn;
            if (w is WaitForEndOfFrame)
                return endOfFrame;
            if (endOfFrame)
                return false;
            if (w is WaitForSeconds)
                return Time.time >= c.resumeAt;
            if (w is Coroutine)
                return ((Coroutine)w).done;
            if (w is AsyncOperation)
                return ((AsyncOperation)w).isDone;
            if (w is CustomYieldInstruction)
                return !((CustomYieldInstruction)w).keepWaiting;
            return true;
        }

        static void Advance(Coroutine c)
        {
            while (c.stack.Count > 0 && !c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                    c.stack.Clear();
                }
                if (!more)
                {
                    if (c.stack.Count > 0)
                        c.stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator && !(current is CustomYieldInstruction))
                {
                    c.stack.Push((IEnumerator)current);
                    continue;
                }
                c.waitingOn = current;
                if (current is WaitForSeconds)
                    c.resumeAt = Time.time + ((WaitForSeconds)current).seconds;
                return;
            }
            c.done = true;
            coroutines.Remove(c);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || !coroutines.Contains(c))
                    continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(c);
                    continue;
                }
                if (Ready(c, endOfFrame))
                    Advance(c);
            }
        }

        // ---- scenes ----

        internal static void RequestScene(string name)
        {
            pendingScene = name;
        }

        internal static void LoadSceneNow(string name)
        {
            pendingScene = null;
            foreach (GameObject go in SceneObjects())
                if (go.transform.parentValue == null && !go.keepOnLoad && !go.destroyed)
                    DestroyNow(go);
            Application.loadedLevelName = name;
            Action builder;
            // A scene with no builder still clears the current root objects and loads empty with a
            // warning, while Unity logs an error and leaves the current scene in place.
            if (sceneBuilders.TryGetValue(name, out builder))
                Build(builder);
            else
                Debug.LogWarning("Scene '" + name + "' has no builder: it loads empty.");
        }

        internal static void Build(Action builder)
        {
            BeginDefer();
            try
            {
                builder();
            }
            finally
            {
                EndDefer();
            }
        }

        // ---- the frame ----

        static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && !go.isAsset && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                    {
                        MonoBehaviour b = c as MonoBehaviour;
                        if (b != null && b.enabled && b.awoken && !b.destroyed)
                            list.Add(b);
                    }
            return list;
        }

        static void CallAll(string name)
        {
            foreach (MonoBehaviour b in Running())
                if (b.isActiveAndEnabled && b.started)
                    Call(b, name);
        }

        // The animation pass between Update and LateUpdate: the scripts beside an enabled Animator get
        // OnAnimatorIK (here only its form without the layer argument).
        static void AnimatorIK()
        {
            foreach (MonoBehaviour b in Running())
            {
                MethodInfo ik = FindMethod(b.GetType(), "OnAnimatorIK", 0);
                Animator animator = b.GetComponent<Animator>();
                // Unity also needs the IK Pass option on an Animator layer and calls once for each
                // such layer, while this stub calls once per frame for any enabled Animator.
                if (ik == null || !b.started || animator == null || !animator.enabled)
                    continue;
                try
                {
                    ik.Invoke(b, null);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
            }
        }

        internal static void Step(float dt)
        {
            Time.Advance(dt);
            foreach (MonoBehaviour b in Running())
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            fixedAccumulator += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            // Unlike Unity, no Time.maximumDeltaTime limit caps this catch-up, so a 1 second step
            // with fixedDeltaTime 0.02 runs FixedUpdate 50 times.
            while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                CallAll("FixedUpdate");
            }
            Time.deltaTime = frameDelta;
            CallAll("Update");
            RunInvokes();
            RunCoroutines(false);
            foreach (AsyncOperation op in loads.ToArray())
            {
                // An async load here takes a fixed three frames, whatever the scene: progress goes
                // to 0.3, then 0.6, then 0.9, and on that frame the scene loads at once and isDone
                // turns true. In Unity, progress follows the real loading work.
                op.progress = Mathf.Min(0.9f, op.progress + 0.3f);
                if (op.progress >= 0.9f)
                {
                    loads.Remove(op);
                    LoadSceneNow(op.sceneName);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
            AnimatorIK();
            CallAll("LateUpdate");
            // OnGUI runs once per frame here, while Unity calls it at least twice per frame, for
            // the Layout and Repaint events, and again for input events.
            GUI.drawn.Clear();
            CallAll("OnGUI");
            RunCoroutines(true);
            foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
                if (d.Value <= Time.time)
                {
                    destroyQueue.Remove(d);
                    DestroyNow(d.Key);
                }
            if (pendingScene != null)
                LoadSceneNow(pendingScene);
            Input.EndFrame();
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject sourceGo = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (sourceGo == null)
            {
                // An original that is not a GameObject or Component, such as a ScriptableObject,
                // is copied shallowly here, so its arrays and nested objects stay shared with the
                // original, while Unity gives the copy its own serialized values.
                Object copy = (Object)original.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool wasCreatingAsset = creatingAsset;
            creatingAsset = false;
            BeginDefer();
            GameObject root;
            try
            {
                root = CopyHierarchy(sourceGo, map);
                foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                    if (pair.Key is Component && !(pair.Key is Transform))
                        CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
                root.name = sourceGo.name + "(Clone)";
                root.transform.SetParent(parent, false);
                if (position.HasValue)
                    root.transform.position = position.Value;
                if (rotation.HasValue)
                    root.transform.rotation = rotation.Value;
                if (parent == null && position == null && !sourceGo.isAsset)
                {
                    root.transform.position = sourceGo.transform.position;
                    root.transform.rotation = sourceGo.transform.rotation;
                }
            }
            finally
            {
                creatingAsset = wasCreatingAsset;
                EndDefer();
            }
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CopyHierarchy(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name);
            map[source] = copy;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelfValue = source.activeSelfValue;
            if (source.transform is RectTransform)
                copy.AddComponent<RectTransform>();
            map[source.transform] = copy.transform;
            copy.transform.CopyFrom(source.transform);
            CopyFields(source.transform, copy.transform, source.transform.GetType(), map);
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                    continue;
                Component componentCopy = (Component)Activator.CreateInstance(c.GetType(), true);
                componentCopy.gameObject = copy;
                copy.components.Add(componentCopy);
                map[c] = componentCopy;
                ComponentAdded(componentCopy);
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyHierarchy(child.gameObject, map);
                childCopy.transform.parentValue = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.DeclaringType == typeof(Transform) || f.DeclaringType == typeof(MonoBehaviour) || f.IsInitOnly)
                        continue;
                    // Every instance field that is not readonly is copied here, private ones
                    // included, while Unity's Instantiate copies only serialized fields and leaves
                    // private fields without SerializeField as the new instance's constructor set
                    // them.
                    f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
                }
        }

        // Values are copied as Unity serializes them: references into the copied hierarchy point at the
        // copy, arrays, lists and serializable classes are copied, everything else is shared.
        static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            if (value == null || depth > 8)
                return value;
            object mapped;
            if (value is Object)
                return map.TryGetValue(value, out mapped) ? mapped : value;
            // A listener bound to an object of the copy is bound to its copy, as Unity remaps
            // persistent listeners.
            Delegate call = value as Delegate;
            if (call != null && call.Target is Object && map.TryGetValue(call.Target, out mapped))
                return Delegate.CreateDelegate(call.GetType(), mapped, call.Method);
            Type type = value.GetType();
            if (value is Array)
            {
                Array source = (Array)value;
                Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                    copy.SetValue(CopyValue(source.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                    copy.Add(CopyValue(item, map, depth + 1));
                return copy;
            }
            if (type.IsClass && type.IsSerializable && !(value is string) && !(value is Delegate))
            {
                object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
                return copy;
            }
            return value;
        }
    }
}
