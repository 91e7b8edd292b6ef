// Stand-in for the Unity engine's player loop, and its small host-facing part: the host registers the
// scenes and prefabs (Unity would load them from assets), starts a scene, steps frames and feeds input.
// Lifecycle as Unity calls it: Awake/OnEnable when an object becomes active, Start before the first
// Update, FixedUpdate, Update, coroutines, Invoke, LateUpdate, end of frame, then Destroy and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly List<GameObject> bornWhileBuilding = new List<GameObject>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        static int buildDepth;
        static string pendingScene;

        internal static bool BuildingAsset;
        internal static float time, unscaledTime, deltaTime, unscaledDeltaTime, timeScale = 1f;
        internal static int frameCount;

        /// <summary>Where the engine prints (Unity's console): messages of print() and script errors.</summary>
        public static Action<string> LogSink = Console.WriteLine;

        /// <summary>The scene last loaded (Application.loadedLevelName).</summary>
        public static string LoadedScene { get; private set; }

        /// <summary>Set by Application.Quit().</summary>
        public static bool QuitRequested { get; internal set; }

        public static void RegisterScene(string name, Action build) { sceneBuilders[name] = build; }

        public static void RegisterPrefab(string name, Func<GameObject> build) { prefabBuilders[name] = build; }

        /// <summary>Loads a scene at once, as the player does with the first scene of the build.</summary>
        public static void StartScene(string name) { DoLoadScene(name); }

        /// <summary>Runs one frame of dt seconds of unscaled time.</summary>
        public static void Frame(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            unscaledTime += dt;
            frameCount++;

            // what the host sent between frames ran as in the last frame's Update: its Destroy calls are done
            ProcessDestroys();
            RunStarts();
            if (timeScale > 0f)
            {
                Broadcast("FixedUpdate");
                Physics.Step();
            }
            Broadcast("Update");
            RunCoroutines(false);
            RunInvokes();
            Broadcast("LateUpdate");
            RunCoroutines(true);
            ProcessDestroys();
            if (pendingScene != null)
            {
                string s = pendingScene;
                pendingScene = null;
                DoLoadScene(s);
            }
            Input.EndFrame();
        }

        /// <summary>The root objects of the loaded scenes, in order.</summary>
        public static IList<GameObject> Roots { get { return roots.AsReadOnly(); } }

        internal static void Log(string message) { LogSink(message); }

        // ---------------------------------------------------------------- hierarchy

        internal static void AddRoot(GameObject go)
        {
            roots.Add(go);
            if (buildDepth > 0) bornWhileBuilding.Add(go);
        }

        internal static void Reparent(Transform t, Transform newParent)
        {
            GameObject go = t.gameObject;
            if (!go.isAsset && t.parent == null) roots.Remove(go);
            t.LinkParent(newParent);
            if (!go.isAsset && newParent == null && !go.isDestroyed) roots.Add(go);
        }

        /// <summary>Every live object, depth first.</summary>
        internal static List<GameObject> LiveObjects()
        {
            var all = new List<GameObject>();
            foreach (GameObject r in roots.ToArray()) AddTree(r.transform, all);
            return all;
        }

        static void AddTree(Transform t, List<GameObject> all)
        {
            all.Add(t.gameObject);
            foreach (Transform c in t.children) AddTree(c, all);
        }

        internal static void ComponentAdded(Component c)
        {
            GameObject go = c.gameObject;
            if (go.isAsset || buildDepth > 0 || !go.activeInHierarchy) return;
            Wake(c);
        }

        static void Wake(Component c)
        {
            var b = c as Behaviour;
            if (b == null || b.isDestroyed || !c.gameObject.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                b.EngineAwake();
                Message(b, "Awake");
                if (b is MonoBehaviour) pendingStart.Add((MonoBehaviour)b);
            }
            if (b.enabled && !b.isDestroyed && c.gameObject.activeInHierarchy) Message(b, "OnEnable");
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (go.isAsset || buildDepth > 0 || go.isDestroyed) return;
            foreach (Component c in go.components.ToArray())
            {
                if (nowActive) Wake(c);
                else
                {
                    var b = c as Behaviour;
                    if (b != null && b.awoken && b.enabled && !b.isDestroyed) Message(b, "OnDisable");
                    if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, null);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, nowActive);
            }
        }

        static void EndBuild()
        {
            if (--buildDepth > 0) return;
            GameObject[] born = bornWhileBuilding.ToArray();
            bornWhileBuilding.Clear();
            foreach (GameObject go in born)
            {
                if (go.isDestroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray()) Wake(c);
            }
        }

        // ---------------------------------------------------------------- messages

        static MethodInfo FindMethod(Type type, string name, bool withArg)
        {
            string key = type.FullName + ":" + name + ":" + withArg;
            MethodInfo found;
            if (methodCache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                MethodInfo zero = null, one = null;
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == 0) zero = m;
                    else if (n == 1) one = m;
                }
                found = withArg ? (one ?? zero) : (zero ?? one);
                if (found != null) break;
            }
            methodCache[key] = found;
            return found;
        }

        internal static bool HasMethod(Component c, string name) { return FindMethod(c.GetType(), name, false) != null; }

        /// <summary>Calls a method by name as Unity's messages do; an exception is printed and the run goes on.</summary>
        internal static object Invoke(Component target, string name, object arg, bool withArg)
        {
            MethodInfo m = FindMethod(target.GetType(), name, withArg);
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) };
            try
            {
                object result = m.Invoke(target, args);
                if (result is IEnumerator && target is MonoBehaviour && (name == "Start" || name == "Awake"))
                {
                    StartCoroutine((MonoBehaviour)target, (IEnumerator)result, null);
                }
                return result;
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e);
                return null;
            }
        }

        static object Convert(object arg, Type type)
        {
            if (arg == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(arg)) return arg;
            string s = arg as string;
            if (s != null)
            {
                if (type.IsEnum) return Enum.Parse(type, s);
                if (type == typeof(GameObject)) return GameObject.Find(s);
                return System.Convert.ChangeType(s, type, System.Globalization.CultureInfo.InvariantCulture);
            }
            return System.Convert.ChangeType(arg, type);
        }

        internal static void LogException(Exception e)
        {
            Log(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }

        internal static void Message(Component target, string name) { Invoke(target, name, null, false); }

        internal static void SendMessage(GameObject go, string name, object value, bool withArg, bool requireReceiver)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (c.isDestroyed || !(c is Behaviour) || FindMethod(c.GetType(), name, withArg) == null) continue;
                received = true;
                Invoke(c, name, value, withArg);
            }
            if (!received && requireReceiver) Log("SendMessage " + name + " has no receiver!");
        }

        static void Broadcast(string name)
        {
            foreach (GameObject go in LiveObjects())
            {
                foreach (Component c in go.components.ToArray())
                {
                    var mb = c as MonoBehaviour;
                    if (mb == null || !mb.started || FindMethod(mb.GetType(), name, false) == null) continue;
                    if (mb.isDestroyed || !mb.enabled || !go.activeInHierarchy) continue;
                    Message(mb, name);
                }
            }
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in pendingStart.ToArray())
            {
                if (mb.isDestroyed) { pendingStart.Remove(mb); continue; }
                if (!mb.isActiveAndEnabled) continue;
                pendingStart.Remove(mb);
                mb.started = true;
                Message(mb, "Start");
            }
        }

        // ---------------------------------------------------------------- coroutines and Invoke

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (owner.isDestroyed || !owner.gameObject.activeInHierarchy)
            {
                Log("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, methodName = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co.waitingFor = null;
            while (!co.finished)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    LogException(e);
                    co.finished = true;
                    return;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.finished = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
                if (y is WaitForSeconds) co.resumeTime = time + ((WaitForSeconds)y).seconds;
                co.waitingFor = y;
                co.resumeFrame = frameCount + 1;
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.waitingFor;
            if (endOfFrame) return w is WaitForEndOfFrame;
            if (w is WaitForEndOfFrame) return false;
            if (w is WaitForSeconds) return time >= co.resumeTime;
            if (w is Coroutine) return ((Coroutine)w).finished;
            if (w is WWW) return ((WWW)w).isDone;
            return frameCount >= co.resumeFrame;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.finished && (co.owner.isDestroyed || !co.owner.gameObject.activeInHierarchy)) co.finished = true;
                if (co.finished) { coroutines.Remove(co); continue; }
                if (Ready(co, endOfFrame)) Step(co);
                if (co.finished) coroutines.Remove(co);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.owner == owner && (methodName == null || co.methodName == methodName)) co.finished = true;
            }
        }

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
            public float repeat;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, at = time + delay, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(e => e.owner == (object)owner && (method == null || e.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.owner.isDestroyed) { invokes.Remove(e); continue; }
                if (time < e.at || !invokes.Contains(e)) continue;
                if (e.repeat > 0f) e.at += e.repeat; else invokes.Remove(e);
                Message(e.owner, e.method);
            }
        }

        // ---------------------------------------------------------------- Instantiate and Destroy

        internal static Object Instantiate(Object original)
        {
            if (original is GameObject) return CloneGameObject((GameObject)original);
            if (original is Component)
            {
                var c = (Component)original;
                GameObject copy = CloneGameObject(c.gameObject);
                return copy.components[c.gameObject.components.IndexOf(c)];
            }
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            Object o = original.MemberwiseCloneObject();
            o.name = original.name + "(Clone)";
            return o;
        }

        static GameObject CloneGameObject(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            buildDepth++;
            GameObject copy;
            try
            {
                copy = CloneTree(original, null, map, pairs);
                copy.name = original.name + "(Clone)";
                foreach (KeyValuePair<Component, Component> p in pairs) Serialization.CopyFields(p.Key, p.Value, map);
            }
            finally { EndBuild(); }
            return copy;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            bool asset = BuildingAsset;
            BuildingAsset = false;
            var dst = new GameObject(src.name);
            BuildingAsset = asset;
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.activeSelfFlag = src.activeSelfFlag;
            if (parent != null) Reparent(dst.transform, parent);
            dst.transform.CopyLocal(src.transform);
            map[src] = dst;
            map[src.transform] = dst.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.isDestroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                dst.Attach(nc);
                map[c] = nc;
                pairs.Add(new KeyValuePair<Component, Component>(c, nc));
            }
            foreach (Transform child in src.transform.children) CloneTree(child.gameObject, dst.transform, map, pairs);
            return dst;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj == null) return;
            var go = obj as GameObject ?? (obj is Component ? ((Component)obj).gameObject : null);
            if (go != null && go.isAsset)
            {
                Log("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, time + delay));
        }

        static void ProcessDestroys()
        {
            foreach (KeyValuePair<Object, float> e in destroyQueue.ToArray())
            {
                if (e.Value > time) continue;
                destroyQueue.Remove(e);
                DestroyNow(e.Key);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.isDestroyed) return;
            var go = obj as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy) ActivationChanged(go, false);
                if (go.transform.parent != null) go.transform.LinkParent(null); else roots.Remove(go);
                MarkDestroyed(go);
                return;
            }
            var c = obj as Component;
            if (c != null)
            {
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                var b = c as Behaviour;
                if (b != null && b.awoken && b.enabled && c.gameObject.activeInHierarchy) Message(b, "OnDisable");
                if (b != null && b.awoken) Message(b, "OnDestroy");
                c.gameObject.components.Remove(c);
            }
            obj.isDestroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                var b = c as Behaviour;
                if (b != null && b.awoken) Message(b, "OnDestroy");
                c.isDestroyed = true;
            }
            foreach (Transform child in go.transform.children.ToArray()) MarkDestroyed(child.gameObject);
            go.isDestroyed = true;
        }

        // ---------------------------------------------------------------- scenes and prefabs

        internal static void RequestScene(string name) { pendingScene = name; }

        static void DoLoadScene(string name)
        {
            Action build;
            if (!sceneBuilders.TryGetValue(name, out build))
            {
                Log("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in roots.ToArray())
            {
                if (!go.keepOnLoad) DestroyNow(go);
            }
            LoadedScene = name;
            buildDepth++;
            try { build(); }
            finally { EndBuild(); }
        }

        /// <summary>A prefab the host registered, built once as an asset (no lifecycle runs on it).</summary>
        internal static GameObject GetPrefab(string name)
        {
            GameObject go;
            if (prefabs.TryGetValue(name, out go)) return go;
            Func<GameObject> build;
            if (!prefabBuilders.TryGetValue(name, out build)) return null;
            bool was = BuildingAsset;
            BuildingAsset = true;
            try { go = build(); }
            finally { BuildingAsset = was; }
            go.name = name.Substring(name.LastIndexOf('/') + 1);
            prefabs[name] = go;
            return go;
        }

        internal static IEnumerable<string> PrefabNames { get { return prefabBuilders.Keys; } }
    }
}
