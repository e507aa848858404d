// Stand-in for Unity's engine (UnityEngine): EngineHost is the host's side, not Unity's API (frames, scenes,
// prefabs, keys, log), over the engine's own bookkeeping: object lists, messages, Invoke, coroutines, Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static Action TweenUpdate;
        public static Action<float> PhysicsStep = Physics.Simulate;
        public static Action<string> Log = Console.WriteLine;
        public static bool QuitRequested;
        public static List<string> OpenedUrls = new List<string>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static string activeScene = "";
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly List<(Object obj, float due)> doomed = new List<(Object, float)>();
        static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(string scene, bool additive)> loads = new List<(string, bool)>();
        static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
        static readonly List<MonoBehaviour> waking = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string, Type), MethodInfo> receivers = new Dictionary<(Type, string, Type), MethodInfo>();
        static int building, loading, assetDepth;
        static bool inFrame;
        static float fixedTime;

        internal static bool assetMode => assetDepth > 0;

        public static void Print(string message) => Log?.Invoke(message);

        public static void PressKey(KeyCode key) => Input.queued.Add(key);

        public static void Frames(int n, float dt = 1f / 30)
        {
            for (int i = 0; i < n; i++) Frame(dt);
        }

        public static void Frame(float dt)
        {
            inFrame = true;
            try
            {
                Time.unscaledFrameDelta = dt;
                Time.frameDelta = dt * Time.timeScale;
                Time.time += Time.frameDelta;
                Time.unscaledTime += dt;
                Time.realtimeSinceStartup += dt;
                Time.frameCount++;
                Input.NextFrame();
                StartAll();
                // A frame runs as many fixed steps as the accumulated time holds, with no cap;
                // Unity limits a frame's fixed steps through Time.maximumDeltaTime. For example, a
                // scaled frame time of 0.1 with a fixed step of 0.02 and nothing carried over
                // gives five FixedUpdate calls and physics steps, and the 1e-6 slack keeps float
                // drift from dropping the last one.
                for (fixedTime += Time.frameDelta; fixedTime >= Time.fixedDeltaTime - 1e-6f; fixedTime -= Time.fixedDeltaTime)
                {
                    Time.inFixedStep = true;
                    SendToAll("FixedUpdate");
                    PhysicsStep?.Invoke(Time.fixedDeltaTime);
                    Time.inFixedStep = false;
                }
                SendToAll("Update");
                RunInvokes();
                RunCoroutines();
                TweenUpdate?.Invoke();
                SendToAll("LateUpdate");
                // Objects destroyed this frame are gone before a scene asked for this frame loads, as in Unity.
                RunDestroys();
                RunLoads();
            }
            finally
            {
                inFrame = false;
                Time.inFixedStep = false;
            }
        }

        static void StartAll()
        {
            for (bool again = true; again;)
            {
                again = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                    if (b.onEnableSent && !b.started && !b.destroyed)
                    {
                        b.started = again = true;
                        if (Send(b, "Start", null) is IEnumerator routine) StartCoroutine(b, routine);
                    }
            }
        }

        // Update, LateUpdate, FixedUpdate and OnApplicationQuit to every started, enabled and active script.
        internal static void SendToAll(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.onEnableSent && b.started && !b.destroyed) Send(b, message, null);
        }

        internal static bool SendToObject(GameObject go, string method, object arg)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour b) || b.destroyed) continue;
                MethodInfo m = Receiver(b.GetType(), method, arg?.GetType());
                if (m == null) continue;
                received = true;
                Call(b, m, arg);
            }
            return received;
        }

        static object Send(MonoBehaviour b, string message, object arg)
        {
            MethodInfo m = Receiver(b.GetType(), message, arg?.GetType());
            return m == null ? null : Call(b, m, arg);
        }

        // A method of that name on the script's class or its bases (any visibility): one taking the
        // argument if there is one, else one without parameters.
        static MethodInfo Receiver(Type type, string name, Type argType)
        {
            if (receivers.TryGetValue((type, name, argType), out MethodInfo found)) return found;
            MethodInfo none = null, one = null;
            for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0) none ??= m;
                    else if (ps.Length == 1 && argType != null && ps[0].ParameterType.IsAssignableFrom(argType)) one ??= m;
                }
            return receivers[(type, name, argType)] = one ?? none;
        }

        static object Call(MonoBehaviour b, MethodInfo m, object arg)
        {
            try
            {
                return m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
            }
            catch (Exception e)
            {
                Report(e);
                return null;
            }
        }

        /// <summary>
        /// Only the exception's type name, message and first stack-trace line are printed, where
        /// Unity's console keeps the full stack trace.
        /// </summary>
        static void Report(Exception e) =>
            Print("[exception] " + e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n')[0].Trim());

        // Awake the first time the script's object is active, then OnEnable/OnDisable as it turns on or off.
        internal static void Refresh(MonoBehaviour b)
        {
            if (b.destroyed || b.gameObject.dying || b.gameObject.isAsset) return;
            if (building > 0)
            {
                waking.Add(b);
                return;
            }
            if (b.gameObject.activeInHierarchy && !b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake", null);
            }
            bool on = !b.destroyed && b.enabledFlag && b.gameObject.activeInHierarchy;
            if (on && !b.onEnableSent)
            {
                b.onEnableSent = true;
                Send(b, "OnEnable", null);
            }
            else if (!on && b.onEnableSent)
            {
                b.onEnableSent = false;
                Send(b, "OnDisable", null);
            }
            if (!b.gameObject.activeInHierarchy) StopCoroutines(b);
        }

        internal static void RefreshTree(GameObject go)
        {
            foreach (GameObject g in Tree(go))
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour b) Refresh(b);
        }

        internal static List<GameObject> Tree(GameObject root, List<GameObject> list = null)
        {
            list ??= new List<GameObject>();
            list.Add(root);
            foreach (Transform child in root.transform.children) Tree(child.gameObject, list);
            return list;
        }

        internal static IEnumerable<Object> SceneObjects()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || go.isAsset || !go.activeInHierarchy) continue;
                yield return go;
                foreach (Component c in go.components.ToArray())
                    if (!c.destroyed) yield return c;
            }
        }

        // Destroy

        internal static void DestroyLater(Object obj, float t) => doomed.Add((obj, Time.time + t));

        static void RunDestroys()
        {
            for (int i = 0; i < doomed.Count; i++)
            {
                if (doomed[i].due > Time.time + 1e-5f) continue;
                Object o = doomed[i].obj;
                doomed.RemoveAt(i--);
                if (o) DestroyNow(o);
            }
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        internal static void DestroyNow(Object o)
        {
            if (o.dying) return;
            o.dying = true;
            if (o is GameObject go)
            {
                List<GameObject> tree = Tree(go);
                foreach (GameObject g in tree) g.dying = true;
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour b && b.onEnableSent) Disable(b);
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour b && b.awoken) Send(b, "OnDestroy", null);
                go.transform.parent?.children.Remove(go.transform);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components) Forget(c);
                    g.destroyed = true;
                }
            }
            else if (o is Transform)
            {
                o.dying = false;
                Debug.LogError("Destroying the transform component is not allowed.");
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    if (b.onEnableSent) Disable(b);
                    if (b.awoken) Send(b, "OnDestroy", null);
                }
                c.gameObject.components.Remove(c);
                Forget(c);
            }
            else o.destroyed = true;
        }

        static void Disable(MonoBehaviour b)
        {
            b.onEnableSent = false;
            Send(b, "OnDisable", null);
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour b) StopCoroutines(b);
        }

        // Invoke and coroutines

        internal static void AddInvoke(MonoBehaviour b, string method, float t) => invokes.Add((b, method, Time.time + t));

        static void RunInvokes()
        {
            for (int i = 0; i < invokes.Count; i++)
            {
                (MonoBehaviour b, string method, float due) = invokes[i];
                if (!b.destroyed && due > Time.time + 1e-5f) continue;
                invokes.RemoveAt(i--);
                if (b.destroyed) continue;
                MethodInfo m = Receiver(b.GetType(), method, null);
                if (m == null) Debug.LogError("Trying to Invoke method: " + b.GetType().Name + "." + method + " couldn't be called.");
                else Call(b, m, null);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
        {
            if (!b.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = b };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        // Runs the coroutine to its next wait: a nested IEnumerator runs to its end first.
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
                    Report(e);
                    break;
                }
                if (!more)
                {
                    c.stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator inner)
                {
                    c.stack.Push(inner);
                    continue;
                }
                c.waitingFor = y;
                c.since = Time.frameCount;
                c.until = Time.time + (y is WaitForSeconds w ? w.seconds : 0f);
                return;
            }
            c.done = true;
            coroutines.Remove(c);
            foreach (Coroutine parent in coroutines.ToArray())
                if (parent.waitingFor == c && !parent.done) Advance(parent);
        }

        static bool Ready(Coroutine c)
        {
            if (Time.frameCount <= c.since) return false;
            switch (c.waitingFor)
            {
                case WaitForSeconds _: return Time.time >= c.until - 1e-5f;
                case AsyncOperation op: return op.isDone;
                case Coroutine other: return other.done;
                default: return true;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && Ready(c)) Advance(c);
        }

        static void StopCoroutines(MonoBehaviour b)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == (object)b) c.done = true;
            coroutines.RemoveAll(c => c.done);
        }

        // Instantiate: the tree's objects and components are made silently, their serialized fields
        // copied with references into the tree pointing at the clones, then Awake/OnEnable.

        internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            var made = new List<(Component from, Component to)>();
            GameObject root = CloneTree(source, null, map, made);
            root.name = source.name + "(Clone)";
            root.transform.position = position ?? source.transform.position;
            root.transform.rotation = position.HasValue ? rotation : source.transform.rotation;
            foreach ((Component from, Component to) in made)
            {
                if (from is Behaviour b) ((Behaviour)to).enabledFlag = b.enabledFlag;
                CopyFields(from, to, to.GetType(), map, 0);
            }
            foreach ((Component _, Component to) in made)
                if (to is MonoBehaviour b) Refresh(b);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> made)
        {
            var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            go.tag = src.tag;
            go.layer = src.layer;
            go.SetActiveSilently(src.activeSelf);
            if (parent != null) go.transform.SetParent(parent, false);
            src.transform.CopyTo(go.transform);
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component copy = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
                map[c] = copy;
                made.Add((c, copy));
            }
            foreach (Transform child in src.transform.children.ToArray()) CloneTree(child.gameObject, go.transform, map, made);
            return go;
        }

        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object)
                 && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
        }

        // Unity's rule for scripts: public or [SerializeField], of a serializable type; the engine's own
        // components keep all their state.
        static bool Serialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) return false;
            bool engine = f.DeclaringType.Namespace?.StartsWith("UnityEngine") == true;
            return (engine || f.IsPublic || f.IsDefined(typeof(SerializeField))) && SerializableType(f.FieldType);
        }

        static bool SerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // An array or List<> passes when its element type does, so nested collections such as
            // List<int[]> count as serializable here, while Unity's serializer does not serialize
            // nested arrays or lists.
            if (t.IsArray) return t.GetArrayRank() == 1 && SerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
            return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            // A null field stays null in the clone, whereas Unity's serializer, which has no null
            // for plain serializable classes, gives the clone a fresh instance in that field.
            if (v == null || v is string) return v;
            if (v is Object o) return map.TryGetValue(o, out Object clone) ? clone : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum) return v;
            if (depth > 10) return t.IsValueType ? v : null;
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (v is IList list)
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object e in list) copy.Add(CopyValue(e, map, depth + 1));
                return copy;
            }
            object result = t.IsValueType ? v
                : t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(v, result, t, map, depth + 1);
            return result;
        }

        // Scenes

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        internal static void RequestLoad(string name, bool additive)
        {
            // Outside a frame and outside another load the scene loads at once; Unity's
            // SceneManager.LoadScene finishes on the next frame. Inside a frame the request is
            // queued, and RunLoads takes it after that frame's destroys.
            if (inFrame || loading > 0) loads.Add((name, additive));
            else LoadNow(name, additive);
        }

        internal static AsyncOperation RequestAsyncLoad(string name)
        {
            var op = new AsyncOperation { scene = name };
            asyncLoads.Add(op);
            return op;
        }

        static void RunLoads()
        {
            foreach (AsyncOperation op in asyncLoads.ToArray())
            {
                // Progress rises by a fixed 0.25 per frame, so the scene loads at the end of the
                // fourth frame after the request and isDone turns true then; Unity's progress
                // follows the real loading work.
                op.progress = Math.Min(op.progress + 0.25f, 1f);
                if (op.progress < 1f) continue;
                asyncLoads.Remove(op);
                LoadNow(op.scene, false);
                op.isDone = true;
            }
            (string scene, bool additive)[] now = loads.ToArray();
            loads.Clear();
            foreach ((string scene, bool additive) in now) LoadNow(scene, additive);
        }

        // A single load destroys every scene object not kept by DontDestroyOnLoad; the builder makes the
        // new objects, which get Awake/OnEnable after it returns and Start before their first Update.
        static void LoadNow(string name, bool additive)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            loading++;
            try
            {
                if (!additive)
                {
                    foreach (GameObject go in objects.ToArray())
                        if (!go.destroyed && !go.isAsset && !go.keptOnLoad && go.transform.parent == null) DestroyNow(go);
                    activeScene = name;
                }
                building++;
                try
                {
                    build();
                }
                finally
                {
                    building--;
                }
                MonoBehaviour[] wake = waking.ToArray();
                waking.Clear();
                foreach (MonoBehaviour b in wake) Refresh(b);
            }
            finally
            {
                loading--;
            }
        }

        // Prefabs and assets

        public static void RegisterPrefab(string path, Func<GameObject> build) => prefabs[path] = build;

        public static void RegisterAsset(string path, Object asset)
        {
            assets[path] = asset;
            if (asset is GameObject go) MarkAsset(go);
        }

        static void MarkAsset(GameObject go)
        {
            foreach (GameObject g in Tree(go)) g.isAsset = true;
        }

        internal static Object LoadAsset(string path)
        {
            if (assets.TryGetValue(path, out Object asset)) return asset;
            if (!prefabs.TryGetValue(path, out Func<GameObject> build)) return null;
            assetDepth++;
            try
            {
                asset = build();
            }
            finally
            {
                assetDepth--;
            }
            MarkAsset((GameObject)asset);
            return assets[path] = asset;
        }

        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
            }
            foreach (Object asset in assets.Values) asset.destroyed = true;
            objects.Clear();
            behaviours.Clear();
            scenes.Clear();
            prefabs.Clear();
            assets.Clear();
            doomed.Clear();
            invokes.Clear();
            coroutines.Clear();
            loads.Clear();
            asyncLoads.Clear();
            waking.Clear();
            Resources.placeholders.Clear();
            activeScene = "";
            Time.time = Time.unscaledTime = Time.realtimeSinceStartup = Time.frameDelta = Time.unscaledFrameDelta = fixedTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Input.queued.Clear();
            Input.down.Clear();
            Input.up.Clear();
            QuitRequested = false;
            OpenedUrls.Clear();
            PlayerPrefs.Reload();
        }
    }
}
