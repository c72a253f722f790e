// Stand-in for the Unity engine's player loop (UnityEngine): object lifetime, scene loading,
// messages (Awake, OnEnable, Start, Update, OnDisable, OnDestroy, OnTriggerEnter2D/Exit2D),
// Invoke, coroutines and 2D trigger overlaps. Not Unity's code. The host (example/, tests) drives
// it: Engine.AddScene registers a scene builder, Engine.Step runs one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Collider2D> colliders = new List<Collider2D>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        internal static string pendingScene;

        sealed class InvokeCall
        {
            public MonoBehaviour target;
            public string method;
            public float at, repeat;
        }

        /// <summary>Registers the code that builds a scene, as the host's scene files would.</summary>
        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>Every live GameObject, for the host's view of the screen.</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed).ToArray();

        /// <summary>Destroys every object, drops timers and saved values in memory, and reads the saves from dataPath.</summary>
        public static void Reset(string dataPath)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null) Destroy(go);
            behaviours.Clear();
            colliders.Clear();
            invokes.Clear();
            coroutines.Clear();
            touching.Clear();
            pendingScene = null;
            DG.Tweening.DOTween.KillAll();
            Time.Reset();
            Input.Reset();
            Application.Reset(dataPath);
            PlayerPrefs.Load();
        }

        /// <summary>One frame: scene load, Start, triggers, Update, Invoke, coroutines, tweens.</summary>
        public static void Step(float dt)
        {
            Time.Advance(dt);
            if (pendingScene != null) LoadPending();
            foreach (Behaviour b in behaviours.ToArray())
                if (!b.started && b.live && !b.destroyed)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            if (Time.timeScale > 0) Physics();
            foreach (Behaviour b in behaviours.ToArray())
                if (b.started && b.live && !b.destroyed) Send(b, "Update");
            RunInvokes();
            RunCoroutines();
            DG.Tweening.DOTween.Update(Time.deltaTime, Time.unscaledDeltaTime);
            Input.EndFrame();
        }

        static void LoadPending()
        {
            string name = pendingScene;
            pendingScene = null;
            if (!scenes.TryGetValue(name, out Action build)) throw new InvalidOperationException("No scene named " + name);
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.dontDestroyOnLoad) Destroy(go);
            int first = objects.Count;
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (GameObject go in objects.Skip(first).ToArray())
                if (!go.destroyed && go.activeInHierarchy) Activate(go);
        }

        internal static void Register(GameObject go) => objects.Add(go);

        internal static void ComponentAdded(Component c)
        {
            if (c is Collider2D col) colliders.Add(col);
            if (!(c is Behaviour b)) return;
            behaviours.Add(b);
            if (!building && c.gameObject.activeInHierarchy) Activate(b);
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (building) return;
            if (active) ActivateTree(go);
            else DeactivateTree(go);
        }

        static void ActivateTree(GameObject go)
        {
            if (!go.activeSelf || go.destroyed) return;
            Activate(go);
            foreach (Transform child in go.transform) ActivateTree(child.gameObject);
        }

        static void DeactivateTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b && b.live)
                {
                    b.live = false;
                    Send(b, "OnDisable");
                }
                if (c is Collider2D col) touching.RemoveWhere(p => p.Item1 == col || p.Item2 == col);
            }
            coroutines.RemoveAll(r => r.owner.gameObject == go);
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf) DeactivateTree(child.gameObject);
        }

        static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is Behaviour b) Activate(b);
        }

        static void Activate(Behaviour b)
        {
            if (b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.live && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.live = true;
                Send(b, "OnEnable");
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (building || !b.gameObject.activeInHierarchy) return;
            if (b.enabled) Activate(b);
            else if (b.live)
            {
                b.live = false;
                Send(b, "OnDisable");
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj is Component c && !(obj is Transform))
            {
                if (c is Behaviour b && b.live)
                {
                    b.live = false;
                    Send(b, "OnDisable");
                }
                c.gameObject.components.Remove(c);
                Forget(c);
                return;
            }
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go == null) return;
            if (go.activeInHierarchy) DeactivateTree(go);
            foreach (Transform child in go.transform) Destroy(child.gameObject);
            foreach (Component comp in go.components.ToArray())
                if (comp is Behaviour b && b.awoken) Send(b, "OnDestroy");
            go.transform.SetParent(null);
            foreach (Component comp in go.components) Forget(comp);
            Kill(go);
            objects.Remove(go);
        }

        static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (Component comp in go.components) comp.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is Behaviour b) behaviours.Remove(b);
            if (c is Collider2D col)
            {
                colliders.Remove(col);
                touching.RemoveWhere(p => p.Item1 == col || p.Item2 == col);
            }
            invokes.RemoveAll(i => i.target == c);
            coroutines.RemoveAll(r => r.owner == c);
        }

        // --- Instantiate: clones the hierarchy and copies each component's fields, pointing
        // references inside the cloned hierarchy at the clones.
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy;
            try
            {
                copy = CloneTree(original, map);
                foreach (var pair in map)
                    if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            }
            finally { building = wasBuilding; }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (!building && copy.activeInHierarchy) ActivateTree(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            if (!original.activeSelf) go.SetActive(false);
            map[original] = go;
            foreach (Component c in original.components)
            {
                Component copy;
                if (c is Transform)
                {
                    if (c is RectTransform) go.AddComponent<RectTransform>();
                    copy = go.transform;
                }
                else
                {
                    copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    go.AttachComponent(copy);
                    ComponentAdded(copy);
                }
                map[c] = copy;
            }
            foreach (Transform child in original.transform)
                CloneTree(child.gameObject, map).transform.SetParent(go.transform);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !f.IsInitOnly) f.SetValue(to, CopyValue(f.GetValue(from), map));
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            // Other reference values come back as the same instance, so clone and original share
            // them; Unity gives the clone its own copy of a serializable class value.
            return value;
        }

        // --- Messages, found by name like Unity's, private ones too.
        internal static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            return methods[(type, name)] = m;
        }

        internal static object Call(Component target, string name, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return null;
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, a script's exception is logged and the frame goes on.
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        static void Send(Behaviour b, string message) => Call(b, message);

        // --- Invoke
        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat) =>
            invokes.Add(new InvokeCall { target = target, method = method, at = Time.time + time, repeat = repeat });

        internal static void CancelInvoke(MonoBehaviour target, string method) =>
            invokes.RemoveAll(i => i.target == target && (method == null || i.method == method));

        static void RunInvokes()
        {
            // Invoke keeps running while the object is inactive, as in Unity.
            foreach (InvokeCall call in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToArray())
            {
                if (!invokes.Contains(call)) continue;
                if (call.repeat >= 0) call.at += call.repeat;
                else invokes.Remove(call);
                Call(call.target, call.method);
            }
        }

        // --- Coroutines: yield null waits a frame, WaitForSeconds waits in scaled time.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, string name, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, methodName = name, routine = routine };
            if (routine != null && Advance(co)) coroutines.Add(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name) =>
            coroutines.RemoveAll(r => r.owner == owner && r.methodName == name);

        static bool Advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
            // Any yield other than WaitForSeconds waits one frame here; Unity makes a yielded
            // Coroutine or nested IEnumerator wait until that one finishes.
            if (more && co.routine.Current is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
            return more;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (coroutines.Contains(co) && co.resumeAt <= Time.time && !Advance(co)) coroutines.Remove(co);
        }

        // --- 2D triggers: box overlaps of active, enabled colliders; both sides hear of a new
        // overlap (Enter) and of one that ended (Exit). Scripts hear even while disabled.
        // As in Unity, physics does not step while Time.timeScale is 0.
        static void Physics()
        {
            // Any two enabled colliders on active objects count, with no trigger flag or body
            // checked; Unity reports a trigger pair only when one is a trigger and one has a
            // Rigidbody2D.
            Collider2D[] live = colliders.Where(c => c.enabled && c.gameObject.activeInHierarchy).ToArray();
            Box[] boxes = live.Select(c => c.WorldBox()).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Length; i++)
                for (int j = i + 1; j < live.Length; j++)
                    if (boxes[i].Overlaps(boxes[j])) now.Add((live[i], live[j]));
            var before = touching;
            touching = now;
            foreach (var pair in now.Where(p => !before.Contains(p)).ToArray())
                Tell(pair, "OnTriggerEnter2D");
            foreach (var pair in before.Where(p => !now.Contains(p)).ToArray())
                Tell(pair, "OnTriggerExit2D");
        }

        static void Tell((Collider2D a, Collider2D b) pair, string message)
        {
            if (!pair.a.gameObject.activeInHierarchy || !pair.b.gameObject.activeInHierarchy) return;
            SendToAll(pair.a.gameObject, message, pair.b);
            SendToAll(pair.b.gameObject, message, pair.a);
        }

        static void SendToAll(GameObject go, string message, Collider2D other)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) Call(c, message, other);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            // deltaTime is not capped here; Unity clamps it to Time.maximumDeltaTime.
            deltaTime = dt * timeScale;
            time += deltaTime;
            unscaledTime += dt;
        }

        internal static void Reset()
        {
            timeScale = 1;
            deltaTime = unscaledDeltaTime = time = unscaledTime = 0;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is built from the host's builder before the next frame runs.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
