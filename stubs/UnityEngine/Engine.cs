// Stand-in for the game engine's own part: the scene loader, the frame loop, messages and coroutines.
// The host (the example program and the tests) builds the scene and runs frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator it;
            public int frame;
            public float wakeAt;
        }

        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<Object> s_PendingDestroy = new List<Object>();
        internal static readonly List<Routine> s_Routines = new List<Routine>();
        internal static readonly Dictionary<string, Object> s_Resources = new Dictionary<string, Object>();
        private static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private const int BuildDepth = 5;
        private static int s_Hold;
        private static int s_Frame;

        /// <summary>
        /// Makes a scene object with component T the way a scene file would: every null public or
        /// serialized field of a component type gets a child named after the field, before Awake.
        /// </summary>
        public static T Build<T>(string name, Transform parent = null) where T : Component
        {
            s_Hold++;
            var go = new GameObject(name);
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            T c = go.AddComponent<T>();
            Fill(go, 0);
            s_Hold--;
            Refresh(go);
            return c;
        }

        /// <summary>
        /// The same as Build, as an asset outside the scene: no messages, not found by Find.
        /// </summary>
        public static T Prefab<T>(string name) where T : Component
        {
            s_Hold++;
            var go = new GameObject(name);
            go.m_Asset = true;
            T c = go.AddComponent<T>();
            Fill(go, 0);
            s_Hold--;
            return c;
        }

        /// <summary>
        /// Serves an asset to Resources.Load under that path.
        /// </summary>
        public static void AddResource(string path, Object asset)
        {
            s_Resources[path] = asset;
        }

        /// <summary>
        /// One frame: Start, FixedUpdate, Update, coroutines, LateUpdate, then pending destroys.
        /// </summary>
        public static void Frame(float deltaTime = 0.1f)
        {
            s_Frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> live = SceneObjects().SelectMany(g => g.m_Components).OfType<MonoBehaviour>().Where(b => b.m_Live).ToList();
            foreach (MonoBehaviour b in live)
            {
                if (b.m_Live && !b.m_Started)
                {
                    b.m_Started = true;
                    Send(b, "Start");
                }
            }
            // FixedUpdate is sent exactly once per frame, with the same Time.deltaTime as Update,
            // unlike Unity, which runs it zero or more times per frame on its own fixed time step.
            foreach (string message in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour b in live.Where(b => b.m_Live && b.m_Started))
                {
                    Send(b, message);
                }
            }
            foreach (Routine r in s_Routines.ToList())
            {
                if (r.frame < s_Frame && Time.time + 1e-4f >= r.wakeAt && s_Routines.Contains(r))
                {
                    Step(r);
                }
            }
            foreach (MonoBehaviour b in live.Where(b => b.m_Live && b.m_Started))
            {
                Send(b, "LateUpdate");
            }
            DestroyPending();
        }

        /// <summary>
        /// Empties the scene: every object is destroyed at once, with its messages.
        /// </summary>
        public static void Clear()
        {
            s_PendingDestroy.AddRange(s_Objects.Where(g => g.transform.parent == null));
            DestroyPending();
            s_Objects.Clear();
            s_Routines.Clear();
            s_Resources.Clear();
            Time.time = 0f;
        }

        /// <summary>
        /// The scene's root objects, for the host's view of the scene.
        /// </summary>
        public static List<GameObject> Roots()
        {
            return SceneObjects().Where(g => g.transform.parent == null).ToList();
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return s_Objects.Where(g => !g.m_Destroyed && !IsAsset(g)).ToList();
        }

        private static bool IsAsset(GameObject go)
        {
            Transform t = go.transform;
            while (t.parent != null)
            {
                t = t.parent;
            }
            return t.gameObject.m_Asset;
        }

        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(AnyInstance))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly)
                    {
                        yield return f;
                    }
                }
            }
        }

        private static void Fill(GameObject go, int depth)
        {
            foreach (Component c in go.m_Components.ToList())
            {
                foreach (FieldInfo f in SerializedFields(c.GetType()))
                {
                    Type ft = f.FieldType;
                    if (f.GetValue(c) != null)
                    {
                        continue;
                    }
                    if (ft == typeof(string))
                    {
                        f.SetValue(c, string.Empty);
                    }
                    else if (ft.IsArray)
                    {
                        f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        f.SetValue(c, Activator.CreateInstance(ft));
                    }
                    else if (depth < BuildDepth && (ft == typeof(GameObject) || (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)))
                    {
                        var child = new GameObject(f.Name);
                        child.transform.SetParent(go.transform, false);
                        if (ft == typeof(GameObject))
                        {
                            f.SetValue(c, child);
                        }
                        else
                        {
                            f.SetValue(c, ft == typeof(Transform) ? child.transform : child.AddComponent(ft));
                            Fill(child, depth + 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Instantiate: copies the whole object with its children and components; serialized fields
        /// are copied, and a reference into the copied tree points at its copy.
        /// </summary>
        internal static T Copy<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            s_Hold++;
            GameObject copy = CopyTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    foreach (FieldInfo f in SerializedFields(pair.Key.GetType()))
                    {
                        f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                    }
                }
            }
            copy.transform.SetParent(parent, false);
            s_Hold--;
            Refresh(copy);
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            go.tag = source.tag;
            go.m_Active = source.m_Active;
            go.transform.m_LocalPosition = source.transform.m_LocalPosition;
            go.transform.m_EulerAngles = source.transform.m_EulerAngles;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.m_Components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.m_GameObject = go;
                go.m_Components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform)
            {
                CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
            }
            return go;
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object copy) ? copy : o;
            }
            if (value is Array array)
            {
                var result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    result.SetValue(Remap(array.GetValue(i), map), i);
                }
                return result;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var result = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    result.Add(Remap(item, map));
                }
                return result;
            }
            return value;
        }

        /// <summary>
        /// Brings every behaviour under root in step with its object's state: Awake and OnEnable when
        /// it becomes active, OnDisable when it stops (its coroutines stop with its object).
        /// </summary>
        internal static void Refresh(GameObject root)
        {
            if (s_Hold > 0)
            {
                return;
            }
            foreach (MonoBehaviour b in Behaviours(root).ToList())
            {
                if (!b.m_Awoken && IsLive(b, false))
                {
                    b.m_Awoken = true;
                    Send(b, "Awake");
                }
                if (!IsLive(b, false))
                {
                    s_Routines.RemoveAll(r => ReferenceEquals(r.owner, b));
                }
                bool live = IsLive(b, true);
                if (live != b.m_Live)
                {
                    b.m_Live = live;
                    Send(b, live ? "OnEnable" : "OnDisable");
                }
            }
        }

        private static bool IsLive(MonoBehaviour b, bool enabledToo)
        {
            return !b.m_Destroyed && b.gameObject.activeInHierarchy && !IsAsset(b.gameObject) && (b.enabled || !enabledToo);
        }

        private static IEnumerable<MonoBehaviour> Behaviours(GameObject root)
        {
            return root.m_Components.OfType<MonoBehaviour>()
                .Concat(root.transform.m_Children.ToList().SelectMany(c => Behaviours(c.gameObject)));
        }

        private static void DestroyPending()
        {
            while (s_PendingDestroy.Count > 0)
            {
                Object obj = s_PendingDestroy[0];
                s_PendingDestroy.RemoveAt(0);
                if (obj.m_Destroyed)
                {
                    continue;
                }
                GameObject root = obj as GameObject ?? ((Component)obj).gameObject;
                List<Component> dying = obj is GameObject ? Behaviours(root).Cast<Component>().ToList() : new List<Component> { (Component)obj };
                foreach (Component c in dying)
                {
                    c.m_Destroyed = true;
                }
                Refresh(root);
                foreach (MonoBehaviour b in dying.OfType<MonoBehaviour>().Where(b => b.m_Awoken))
                {
                    Send(b, "OnDestroy");
                }
                if (obj is GameObject)
                {
                    MarkDestroyed(root);
                    root.transform.SetParent(null, false);
                }
                else
                {
                    root.m_Components.Remove((Component)obj);
                }
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            go.m_Components.ForEach(c => c.m_Destroyed = true);
            s_Objects.Remove(go);
            foreach (Transform child in go.transform)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            string key = type.FullName + "." + name + "/" + args;
            if (!s_Methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = type; method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethods(AnyInstance).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
                }
                s_Methods[key] = method;
            }
            return method;
        }

        /// <summary>
        /// Calls a message by name at any access level, on the class and its bases, as the engine
        /// does; returns whether the behaviour has it.
        /// </summary>
        internal static bool Send(MonoBehaviour b, string name, object value = null)
        {
            MethodInfo method = FindMethod(b.GetType(), name, 1);
            object[] args = null;
            if (method != null && value != null)
            {
                Type pt = method.GetParameters()[0].ParameterType;
                args = new[] { value is string s && pt != typeof(string) ? Convert.ChangeType(s, pt, System.Globalization.CultureInfo.InvariantCulture) : value };
            }
            else
            {
                method = FindMethod(b.GetType(), name, 0);
            }
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                // An exception from a message propagates out of Frame, Build or whichever call
                // sent it, and the behaviours after it in that loop get no message that frame,
                // unlike Unity, which logs the exception and carries on with the others.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator it, string name)
        {
            var r = new Routine { owner = owner, name = name, it = it };
            s_Routines.Add(r);
            Step(r);
        }

        /// <summary>
        /// Runs a coroutine to its next yield: null or a number waits a frame, WaitForSeconds until
        /// that much time has passed.
        /// </summary>
        private static void Step(Routine r)
        {
            if (!r.it.MoveNext())
            {
                s_Routines.Remove(r);
                return;
            }
            r.frame = s_Frame;
            // Any yielded value other than WaitForSeconds, a nested IEnumerator included, only
            // waits one frame here, unlike Unity, which runs a yielded IEnumerator as a nested
            // coroutine and resumes the outer one after it finishes.
            r.wakeAt = r.it.Current is WaitForSeconds w ? Time.time + w.m_Seconds : 0f;
        }
    }
}
