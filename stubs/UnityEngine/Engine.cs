// Stand-in for the Unity engine's player loop. Engine is this stand-in's one entry: the example and the
// tests make objects, run frames on simulated time, press the mouse and GUI buttons through it, and read
// what the other stand-ins reported. Per frame: Start for scripts not started yet, OnMouseDrag, Update, due
// Invokes, coroutines, OnGUI, then the objects destroyed during the frame go. A message that throws is
// logged and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>> invokes = new List<KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>>();
        static readonly List<KeyValuePair<Object, float>> destroying = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static GameObject pressed;

        internal static bool makingAssets;
        internal static string guiClick;

        /// <summary>Simulated seconds a frame lasts.</summary>
        public static float frameTime = 1f / 30f;
        /// <summary>Folder behind Application.persistentDataPath and PlayerPrefs.</summary>
        public static string dataPath = Path.Combine(Path.GetTempPath(), "game-data");
        /// <summary>Folder behind Application.streamingAssetsPath; Resources are read beside it.</summary>
        public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string resourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static SystemLanguage systemLanguage = Application.LanguageOf(System.Globalization.CultureInfo.CurrentUICulture);
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>What the stand-ins reported (services called, URLs opened), oldest first.</summary>
        public static readonly List<string> reports = new List<string>();
        /// <summary>Errors and exceptions logged, oldest first.</summary>
        public static readonly List<string> errors = new List<string>();
        public static bool quiet;

        public static void Report(string line)
        {
            reports.Add(line);
        }

        /// <summary>Empties the scene and the engine's clocks, and reads PlayerPrefs from dataPath again.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroying.Clear();
            reports.Clear();
            errors.Clear();
            pressed = null;
            Input.held = false;
            Time.time = 0f;
            Time.frameCount = 0;
            Directory.CreateDirectory(dataPath);
            PlayerPrefs.values = null;
        }

        /// <summary>A new object that is an asset (a prefab), outside the scene: it gets no messages.</summary>
        public static GameObject Prefab(string name)
        {
            makingAssets = true;
            try { return new GameObject(name); }
            finally { makingAssets = false; }
        }

        /// <summary>Unloads the scene: every object that DontDestroyOnLoad did not keep goes.</summary>
        public static void LoadScene()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keptAcrossLoads) DestroyNow(go);
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.time += frameTime;
            Time.deltaTime = frameTime;
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started)
                {
                    b.started = true;
                    Send(b, "Start", null);
                }
            if (pressed != null) SendAll(pressed, "OnMouseDrag");
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && !b.destroyed) Send(b, "Update", null);
            foreach (var invoke in invokes.ToArray())
                if (invoke.Value.Value <= Time.time)
                {
                    invokes.Remove(invoke);
                    if (!invoke.Key.destroyed) Send(invoke.Key, invoke.Value.Key, null);
                }
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && co.waiting == null && Time.frameCount >= co.resumeFrame && Time.time >= co.resumeAt - 1e-4f)
                    Step(co);
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && !b.destroyed) Send(b, "OnGUI", null);
            guiClick = null;
            foreach (var pending in destroying.ToArray())
                if (pending.Value <= Time.time)
                {
                    destroying.Remove(pending);
                    DestroyNow(pending.Key);
                }
        }

        /// <summary>Runs frames for the given simulated seconds.</summary>
        public static void Run(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end - 1e-4f) Frame();
        }

        /// <summary>Runs frames until done answers true or the seconds run out; answers done's last word.</summary>
        public static bool RunUntil(Func<bool> done, float maxSeconds)
        {
            float end = Time.time + maxSeconds;
            while (!done())
            {
                if (Time.time >= end) return false;
                Frame();
            }
            return true;
        }

        /// <summary>True while a coroutine that the script started is still pending.</summary>
        public static bool HasCoroutines(MonoBehaviour owner)
        {
            return coroutines.Exists(c => !c.done && c.owner == (object)owner);
        }

        public static void MouseDown(GameObject target, Vector3 at)
        {
            Input.mousePosition = at;
            Input.held = true;
            pressed = target;
            SendAll(target, "OnMouseDown");
        }

        public static void MouseMove(Vector3 to)
        {
            Input.mousePosition = to;
        }

        public static void MouseUp()
        {
            Input.held = false;
            GameObject target = pressed;
            pressed = null;
            if (target != null) SendAll(target, "OnMouseUp");
        }

        /// <summary>The GUI.Button with this text answers true in the next OnGUI pass.</summary>
        public static void ClickGUI(string text)
        {
            guiClick = text;
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        public static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed) yield return go;
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour b && b.enabled && !b.destroyed) list.Add(b);
            return list;
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform)
                foreach (GameObject g in Tree(child.gameObject)) yield return g;
        }

        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake", null);
            }
            if (c is Behaviour b && b.enabled && !c.destroyed) Send(c, "OnEnable", null);
        }

        internal static void Activate(GameObject root)
        {
            foreach (GameObject go in Tree(root))
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray()) Wake(c);
        }

        internal static void Deactivate(GameObject root)
        {
            foreach (GameObject go in Tree(root))
                foreach (Component c in go.components.ToArray())
                {
                    if (c is Behaviour b && b.enabled && c.awoken && (go == root || go.activeSelf)) Send(c, "OnDisable", null);
                    if (c is MonoBehaviour m) StopCoroutines(m);
                }
        }

        internal static void Destroy(Object o, float delay)
        {
            destroying.Add(new KeyValuePair<Object, float>(o, Time.time + delay));
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (GameObject g in new List<GameObject>(Tree(go)))
                {
                    foreach (Component c in g.components.ToArray()) DestroyNow(c);
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.parent = null;
                return;
            }
            Component component = (Component)o;
            if (component is Behaviour b && b.enabled && component.awoken && component.gameObject.activeInHierarchy) Send(component, "OnDisable", null);
            if (component.awoken) Send(component, "OnDestroy", null);
            if (component is MonoBehaviour m) StopCoroutines(m);
            component.destroyed = true;
        }

        /// <summary>Copies an object and its children into the scene as "name(Clone)"; fields of the copied
        /// components that pointed inside the original point inside the copy.</summary>
        internal static GameObject Clone(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            bool root = map == null;
            if (root) map = new Dictionary<object, object>();
            GameObject copy = new GameObject(source.name);
            copy.activeSelfValue = source.activeSelfValue;
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
                if (!(c is Transform) && !c.destroyed)
                {
                    Component d = (Component)Activator.CreateInstance(c.GetType(), true);
                    d.gameObject = copy;
                    copy.components.Add(d);
                    map[c] = d;
                }
            Transform t = copy.transform;
            if (root)
            {
                copy.name = source.name + "(Clone)";
                t.localPosition = source.transform.position;
                t.localRotation = source.transform.rotation;
                t.localScale = source.transform.localScale;
            }
            else
            {
                t.parent = parent;
                t.localPosition = source.transform.localPosition;
                t.localRotation = source.transform.localRotation;
                t.localScale = source.transform.localScale;
            }
            foreach (Transform child in source.transform) Clone(child.gameObject, t, map);
            if (!root) return copy;
            foreach (KeyValuePair<object, object> pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            if (copy.activeSelfValue) Activate(copy);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
            // Unity's Instantiate copies only serialized fields and gives the copy its own lists
            // and serializable objects. This stub copies every field, private ones too, and Remap
            // leaves the copy sharing any reference that is neither a mapped Object nor an array.
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            object mapped;
            if (value is Object && map.TryGetValue(value, out mapped)) return mapped;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }

        static void SendAll(GameObject go, string method)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour) Send(c, method, null);
        }

        /// <summary>Calls the named method of the component, public or not; answers whether it has one.</summary>
        internal static bool Send(Component c, string method, object value)
        {
            MethodInfo m = Method(c.GetType(), method);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
                if (result is IEnumerator routine) StartCoroutine((MonoBehaviour)c, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod) { found = m; break; }
            methods[key] = found;
            return found;
        }

        internal static Type FindType(string name)
        {
            Type found;
            if (types.TryGetValue(name, out found)) return found;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try { all = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { all = e.Types; }
                foreach (Type t in all)
                    if (t != null && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && (t.Name == name || t.FullName == name))
                        found = t;
            }
            types[name] = found;
            return found;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.owner == (object)owner) Finish(co);
            invokes.RemoveAll(i => i.Key == (object)owner);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add(new KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>(owner, new KeyValuePair<string, float>(method, Time.time + delay)));
        }

        static void Step(Coroutine co)
        {
            if (co.done) return;
            try
            {
                if (!co.routine.MoveNext())
                {
                    Finish(co);
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                Finish(co);
                return;
            }
            object yielded = co.routine.Current;
            co.resumeFrame = Time.frameCount + 1;
            co.resumeAt = 0f;
            co.waiting = null;
            if (yielded is WaitForSeconds wait) co.resumeAt = Time.time + wait.seconds;
            else if (yielded is Coroutine child && !child.done) co.waiting = child;
        }

        static void Finish(Coroutine co)
        {
            if (co.done) return;
            co.done = true;
            coroutines.Remove(co);
            foreach (Coroutine parent in coroutines.ToArray())
                if (parent.waiting == co)
                {
                    parent.waiting = null;
                    Step(parent);
                }
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal Coroutine waiting;
        internal int resumeFrame;
        internal float resumeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
