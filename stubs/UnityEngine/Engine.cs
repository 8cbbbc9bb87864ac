// Stand-in for the Unity engine (UnityEngine): the headless runtime that Unity's player loop would
// be. It keeps the loaded objects in creation order, runs the life cycle (Awake and OnEnable when an
// object becomes active, Start before its first Update, Update, LateUpdate, OnGUI), coroutines and
// invokes, SendMessage, Instantiate, deferred Destroy and scene loading at the end of the frame.
// The Player drives it: it registers the scene builders, steps frames and feeds the input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<float, Object>> timedDestroys = new List<KeyValuePair<float, Object>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        static int assetDepth;
        static string pendingScene;

        /// <summary>True while a scene builder runs: life-cycle calls wait until the scene is complete.</summary>
        public static bool Loading { get; private set; }

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        public static string ActiveScene { get; private set; } = "";

        /// <summary>Called with the scene's name after each load.</summary>
        public static event Action<string> SceneLoaded;

        /// <summary>Plug-in stand-ins that follow the frames (ads, touch buttons) hook in here.</summary>
        internal static event Action FrameStarted;
        internal static event Action Resetting;

        /// <summary>Where Debug output goes: (text, isError).</summary>
        public static Action<string, bool> LogSink = (text, error) => Console.WriteLine((error ? "error: " : "log: ") + text);

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float next;
            public float rate;
        }

        // ---------------------------------------------------------------- scenes and frames

        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

        internal static void RequestLoad(string name) { pendingScene = name; }

        /// <summary>
        /// Creates objects as assets (prefabs): they stay out of the scene and get no life cycle until
        /// instantiated.
        /// </summary>
        public static T Asset<T>(Func<T> build)
        {
            assetDepth++;
            try { return build(); }
            finally { assetDepth--; }
        }

        /// <summary>
        /// Unloads every object not kept with DontDestroyOnLoad, builds the named scene, then wakes
        /// its active objects.
        /// </summary>
        public static void LoadScene(string name)
        {
            Action builder;
            if (!scenes.TryGetValue(name, out builder))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in objects.Where(g => ReferenceEquals(g.transform.parentTransform, null) && !g.keepOnLoad && !g.destroyed).ToList())
                DestroyNow(go);
            ActiveScene = name;
            Time.levelLoadTime = Time.time;
            int first = objects.Count;
            Loading = true;
            try { builder(); }
            finally { Loading = false; }
            List<GameObject> created = objects.Skip(first).ToList();
            SceneLoaded?.Invoke(name);
            foreach (GameObject go in created)
                if (!go.destroyed && go.activeInHierarchy) Activate(go);
        }

        /// <summary>
        /// One frame: Start for new behaviours, physics, Update, agents, invokes and coroutines,
        /// LateUpdate, OnGUI, end-of-frame coroutines, destroys, then a pending scene load.
        /// </summary>
        public static void Step()
        {
            Time.BeginFrame();
            Input.BeginFrame();
            FrameStarted?.Invoke();
            RunStarts();
            Physics.Step(Time.deltaTime);
            ForEachBehaviour("Update");
            NavMesh.Step(Time.deltaTime);
            RunInvokes();
            RunCoroutines(false);
            ForEachBehaviour("LateUpdate");
            GUI.BeginFrame();
            ForEachBehaviour("OnGUI");
            GUI.EndFrame();
            RunCoroutines(true);
            ProcessDestroys();
            if (pendingScene != null)
            {
                string s = pendingScene;
                pendingScene = null;
                LoadScene(s);
            }
            Input.EndFrame();
            PlayerPrefs.Flush();
        }

        /// <summary>
        /// Forgets every object, coroutine, scene and setting: the state of a new process.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            timedDestroys.Clear();
            scenes.Clear();
            pendingScene = null;
            ActiveScene = "";
            QuitRequested = false;
            Loading = false;
            assetDepth = 0;
            SceneLoaded = null;
            Time.Reset();
            Input.Reset();
            GUI.Reset();
            Resources.Reset();
            PlayerPrefs.Reset();
            Application.Reset();
            Physics.Reset();
            Advertisements.Advertisement.Reset();
            UnitySendMessage.Register();
            Resetting?.Invoke();
        }

        public static void Quit()
        {
            QuitRequested = true;
            ForEachBehaviour("OnApplicationQuit", false);
        }

        /// <summary>Sends OnApplicationPause(paused) to every active behaviour.</summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in Behaviours().ToList())
                if (mb.awoken && mb.owner.activeInHierarchy) Call(mb, "OnApplicationPause", paused);
        }

        // ---------------------------------------------------------------- objects

        internal static void Register(GameObject go)
        {
            if (assetDepth > 0) { go.isAsset = true; return; }
            objects.Add(go);
        }

        /// <summary>Loaded objects (kept ones included), in creation order.</summary>
        public static IEnumerable<GameObject> SceneObjects()
        {
            return objects.Where(g => !g.destroyed).ToList();
        }

        public static IEnumerable<GameObject> Subtree(GameObject root)
        {
            yield return root;
            foreach (Transform c in root.transform.children.ToList())
                if (!c.gameObject.destroyed)
                    foreach (GameObject g in Subtree(c.gameObject)) yield return g;
        }

        /// <summary>The object's path of names from its root, as "A/B/C".</summary>
        public static string PathOf(GameObject go)
        {
            string p = go.name;
            for (Transform t = go.transform.parentTransform; !ReferenceEquals(t, null); t = t.parentTransform) p = t.gameObject.name + "/" + p;
            return p;
        }

        internal static bool MatchesPath(GameObject go, string path)
        {
            if (path.IndexOf('/') < 0) return go.name == path;
            bool rooted = path.StartsWith("/");
            string[] parts = path.Trim('/').Split('/');
            Transform t = go.transform;
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (ReferenceEquals(t, null) || t.gameObject.name != parts[i]) return false;
                t = t.parentTransform;
            }
            return !rooted || ReferenceEquals(t, null);
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (GameObject go in objects.ToList())
            {
                if (go.destroyed) continue;
                foreach (Component c in go.components.ToList())
                    if (c is MonoBehaviour mb && !mb.destroyed) yield return mb;
            }
        }

        /// <summary>Awake (once) and OnEnable for the behaviours of an object that became active.</summary>
        internal static void Activate(GameObject go, Component only = null)
        {
            foreach (Component c in go.components.ToList())
            {
                if (only != null && !ReferenceEquals(c, only)) continue;
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                if (!go.activeInHierarchy) return;
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    Call(mb, "Awake");
                }
                if (mb.m_Enabled && !mb.destroyed && go.activeInHierarchy) Call(mb, "OnEnable");
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToList())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed || !mb.awoken) continue;
                if (mb.m_Enabled) Call(mb, "OnDisable");
                StopCoroutines(mb, null);
            }
        }

        internal static void ParentChanged(GameObject go, bool wasActive)
        {
            if (go.isAsset || Loading || go.destroyed) return;
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            foreach (GameObject g in Subtree(go))
            {
                if (now && g.activeInHierarchy) Activate(g);
                else if (!now && g.activeSelf) Deactivate(g);
            }
        }

        // ---------------------------------------------------------------- calls and messages

        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            string key = type.FullName + ":" + name + ":" + paramCount;
            MethodInfo m;
            if (methodCache.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == paramCount);
                if (m != null) break;
            }
            methodCache[key] = m;
            return m;
        }

        /// <summary>Calls a life-cycle method if the behaviour has it; an exception is logged, as Unity does.</summary>
        internal static void Call(MonoBehaviour mb, string method, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), method, args.Length);
            if (m == null) return;
            object r = Invoke(mb, m, args);
            if (r is IEnumerator e) StartCoroutine(mb, e, null);
        }

        static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { LogException(e); }
            return null;
        }

        public static void LogException(Exception e)
        {
            string where = "";
            if (e.TargetSite != null && e.TargetSite.DeclaringType != null) where = " (at " + e.TargetSite.DeclaringType.Name + "." + e.TargetSite.Name + ")";
            var trace = new System.Diagnostics.StackTrace(e, false);
            foreach (var f in trace.GetFrames() ?? new System.Diagnostics.StackFrame[0])
            {
                MethodBase mb = f.GetMethod();
                if (mb?.DeclaringType != null && mb.DeclaringType.Assembly.GetName().Name == "Game")
                {
                    where = " (at " + mb.DeclaringType.Name + "." + mb.Name + ")";
                    break;
                }
            }
            Debug.LogError(e.GetType().Name + ": " + e.Message + where);
        }

        static void ForEachBehaviour(string method, bool onlyStarted = true)
        {
            foreach (MonoBehaviour mb in Behaviours().ToList())
            {
                if (mb.destroyed || !mb.m_Enabled || !mb.owner.activeInHierarchy) continue;
                if (onlyStarted && !mb.started) continue;
                if (FindMethod(mb.GetType(), method, 0) == null) continue;
                Call(mb, method);
            }
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                List<MonoBehaviour> pending = Behaviours().Where(mb => !mb.started && mb.awoken && mb.m_Enabled && mb.owner.activeInHierarchy).ToList();
                if (pending.Count == 0) return;
                foreach (MonoBehaviour mb in pending)
                {
                    if (mb.started || mb.destroyed || !mb.m_Enabled || !mb.owner.activeInHierarchy) continue;
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
        }

        static readonly Type[] widenInt = { typeof(long), typeof(float), typeof(double), typeof(decimal) };

        static bool Accepts(Type param, object value)
        {
            if (value == null) return !param.IsValueType;
            if (param.IsInstanceOfType(value)) return true;
            if (value is int) return widenInt.Contains(param);
            if (value is float) return param == typeof(double);
            return false;
        }

        /// <summary>
        /// Calls every method of that name, with no parameter or one that the value reaches as
        /// reflection would pass it, on each behaviour of an active object.
        /// </summary>
        internal static void SendMessage(GameObject go, string method, object value, bool hasValue, SendMessageOptions options)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            int received = 0;
            foreach (Component c in go.components.ToList())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                MethodInfo one = FindMethod(mb.GetType(), method, 1);
                MethodInfo none = FindMethod(mb.GetType(), method, 0);
                if (one != null && (hasValue ? Accepts(one.GetParameters()[0].ParameterType, value) : !one.GetParameters()[0].ParameterType.IsValueType))
                {
                    received++;
                    object arg = value;
                    if (value != null && !one.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                        arg = Convert.ChangeType(value, one.GetParameters()[0].ParameterType);
                    object r = Invoke(mb, one, new[] { arg });
                    if (r is IEnumerator e) StartCoroutine(mb, e, null);
                }
                else if (none != null)
                {
                    received++;
                    object r = Invoke(mb, none, new object[0]);
                    if (r is IEnumerator e) StartCoroutine(mb, e, null);
                }
                else if (one != null)
                {
                    received++;
                    Debug.LogError("Failed to call function " + method + " of class " + mb.GetType().Name + ": the parameter is a " + one.GetParameters()[0].ParameterType.Name + ", the message carries a " + (value == null ? "nothing" : value.GetType().Name));
                }
            }
            if (received == 0 && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        // ---------------------------------------------------------------- coroutines and invokes

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = name };
            Advance(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (!more) { co.done = true; return; }
            object y = co.routine.Current;
            co.waitFrame = Time.frameCount;
            co.waitUntil = 0f;
            co.endOfFrame = false;
            // Any other yielded value, a plain IEnumerator included, only waits until a later
            // frame here, and the IEnumerator is never run; Unity runs a yielded IEnumerator as a
            // nested coroutine and resumes the outer one after it ends.
            if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
            else if (y is WaitForEndOfFrame) co.endOfFrame = true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done || co.owner.destroyed || co.owner.owner.destroyed) { co.done = true; continue; }
                if (co.endOfFrame != endOfFrame) continue;
                if (!endOfFrame && (Time.frameCount <= co.waitFrame || Time.time < co.waitUntil)) continue;
                if (co.routine.Current is Coroutine inner && !inner.done) continue;
                Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == owner && (name == null || co.methodName == name)) co.done = true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, next = Time.time + delay, rate = rate });
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToList())
            {
                if (e.owner.destroyed || e.owner.owner.destroyed) { invokes.Remove(e); continue; }
                if (Time.time < e.next || !e.owner.owner.activeInHierarchy) continue;
                if (e.rate < 0f) invokes.Remove(e);
                else e.next += Math.Max(e.rate, 1E-06f);
                MethodInfo m = FindMethod(e.owner.GetType(), e.method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                else Invoke(e.owner, m, new object[0]);
            }
        }

        // ---------------------------------------------------------------- destroy

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (t <= 0f) { if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj); }
            else timedDestroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
        }

        static void ProcessDestroys()
        {
            foreach (var td in timedDestroys.Where(td => td.Key <= Time.time).ToList())
            {
                timedDestroys.Remove(td);
                if (!destroyQueue.Contains(td.Value)) destroyQueue.Add(td.Value);
            }
            List<Object> now = destroyQueue.ToList();
            destroyQueue.Clear();
            foreach (Object o in now) DestroyNow(o);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                List<GameObject> tree = Subtree(go).ToList();
                foreach (GameObject g in tree)
                    if (!g.isAsset && g.activeInHierarchy)
                        foreach (Component c in g.components.ToList())
                            if (c is MonoBehaviour mb && mb.awoken && mb.m_Enabled && !mb.destroyed) Call(mb, "OnDisable");
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToList())
                        if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
                foreach (GameObject g in tree)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                    objects.Remove(g);
                }
                Transform p = go.transform.parentTransform;
                if (!ReferenceEquals(p, null)) p.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    if (mb.m_Enabled && mb.owner.activeInHierarchy) Call(mb, "OnDisable");
                    Call(mb, "OnDestroy");
                }
                c.destroyed = true;
                c.owner.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        // ---------------------------------------------------------------- instantiate

        static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            if (ReferenceEquals(original, null) || original.destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                Object copy = original.ShallowClone();
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<GameObject> clones = new List<GameObject>();
            GameObject root = CloneTree(src, map, clones);
            root.objectName = src.name + "(Clone)";
            foreach (GameObject g in clones)
                foreach (Component c in g.components)
                    if (!(c is Transform)) RemapFields(c, c.GetType(), map, 0);
            if (!ReferenceEquals(parent, null))
            {
                root.transform.parentTransform = parent;
                parent.children.Add(root.transform);
            }
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            foreach (GameObject g in clones)
            {
                if (assetDepth > 0) g.isAsset = true;
                else objects.Add(g);
            }
            if (assetDepth == 0 && !Loading)
                foreach (GameObject g in clones)
                    if (!g.destroyed && g.activeInHierarchy) Activate(g);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<GameObject> clones)
        {
            GameObject g = new GameObject(src.name, true);
            g.tag = src.tag;
            g.layer = src.layer;
            g.active = src.active;
            Transform t = (Transform)src.transform.ShallowClone();
            t.children = new List<Transform>();
            t.parentTransform = null;
            g.SetTransform(t);
            map[src] = g;
            map[src.transform] = t;
            clones.Add(g);
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)c.ShallowClone();
                copy.owner = g;
                copy.destroyed = false;
                if (copy is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
                g.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children)
            {
                if (child.gameObject.destroyed) continue;
                GameObject cg = CloneTree(child.gameObject, map, clones);
                cg.transform.parentTransform = t;
                t.children.Add(cg.transform);
            }
            return g;
        }

        static void RemapFields(object target, Type type, Dictionary<object, object> map, int depth)
        {
            for (Type t = type; t != null && !engineBases.Contains(t) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly && f.FieldType.IsValueType) continue;
                    object v = f.GetValue(target);
                    object nv = Remap(v, map, depth);
                    if (!ReferenceEquals(v, nv)) f.SetValue(target, nv);
                }
            }
        }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static object Remap(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || v is string || v is Delegate || v.GetType().IsValueType || depth > 6) return v;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : v;
            if (v is Array a)
            {
                Array copy = (Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map, depth + 1), i);
                return copy;
            }
            Type type = v.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)v) list.Add(Remap(item, map, depth + 1));
                return list;
            }
            // A dictionary field gets a new dictionary with the same keys and remapped values
            // here, while Unity's serializer does not serialize dictionaries, so its clones don't
            // carry their contents.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                IDictionary dict = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry e in (IDictionary)v) dict[e.Key] = Remap(e.Value, map, depth + 1);
                return dict;
            }
            if (type.IsSerializable || type.Namespace == "UnityEngine")
            {
                if (map.TryGetValue(v, out object done)) return done;
                object copy = memberwiseClone.Invoke(v, null);
                map[v] = copy;
                RemapFields(copy, type, map, depth + 1);
                return copy;
            }
            return v;
        }
    }
}
