// Stand-in for the engine's player loop: it keeps the scene's objects, sends Awake, OnEnable,
// Start, Update and OnDisable as Unity does, destroys objects at the end of a frame and loads a
// scene by running the builder registered for it. The example drives it one frame at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static int suspended;
        static string pendingScene;

        /// <summary>Exceptions thrown by the game's code, as Unity would log them.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        public static string ActiveScene { get; private set; } = "";

        public static int FrameCount { get; private set; }

        public static void RegisterScene(string name, Action builder)
        {
            sceneBuilders[name] = builder;
        }

        /// <summary>Builds a scene: objects are made and wired first, then woken, as Unity loads one.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.Where(g => !g.transform.root.gameObject.keepOnLoad).ToList())
            {
                DestroyNow(go);
            }
            string previous = ActiveScene;
            ActiveScene = name;
            suspended++;
            try
            {
                sceneBuilders[name]();
            }
            finally
            {
                suspended--;
            }
            foreach (Behaviour b in behaviours.ToList())
            {
                Sync(b);
            }
            // What Awake destroyed (a duplicate singleton) is gone before any Start runs.
            DestroyQueued();
            SceneManagement.SceneManager.RaiseSceneLoaded(previous, name);
        }

        public static bool ScenePending
        {
            get { return pendingScene != null; }
        }

        internal static void RequestLoad(string name)
        {
            pendingScene = name;
        }

        /// <summary>One frame: Start for what has not started, Update, then the end-of-frame work.</summary>
        public static void Frame()
        {
            FrameCount++;
            foreach (Behaviour b in behaviours.ToList())
            {
                if (b.live && !b.started)
                {
                    b.started = true;
                    // Iterator bodies run only when enumerated, so a Start that returns
                    // IEnumerator does nothing here. Unity would run it as a coroutine.
                    Send(b, "Start");
                }
            }
            foreach (Behaviour b in behaviours.ToList())
            {
                if (b.live && b.started)
                {
                    Send(b, "Update");
                }
            }
            // No LateUpdate is sent after Update in this stub, unlike Unity, which sends it to
            // each live behaviour once every Update has run.
            DestroyQueued();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        static void DestroyQueued()
        {
            foreach (Object obj in destroyQueue.ToList())
            {
                DestroyNow(obj);
            }
            destroyQueue.Clear();
        }

        /// <summary>Removes every object, kept ones too, and forgets the errors (a fresh start).</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList())
            {
                DestroyNow(go);
            }
            destroyQueue.Clear();
            pendingScene = null;
            Errors.Clear();
        }

        /// <summary>Runs game code as Unity runs a callback: an exception is logged and play goes on.</summary>
        public static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null)
                {
                    e = e.InnerException;
                }
                Errors.Add(e);
                Debug.LogException(e);
            }
        }

        internal static IEnumerable<GameObject> Objects()
        {
            return objects.Where(g => !g.destroyed);
        }

        internal static IEnumerable<Component> ActiveComponents(Type type)
        {
            return Objects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components)
                .Where(type.IsInstanceOfType);
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static void Added(Component component)
        {
            Behaviour b = component as Behaviour;
            if (b != null)
            {
                behaviours.Add(b);
                Sync(b);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            Sync(b);
        }

        internal static void Refresh(GameObject go)
        {
            foreach (Transform t in go.transform.SelfAndDescendants().ToList())
            {
                foreach (Behaviour b in t.gameObject.components.OfType<Behaviour>().ToList())
                {
                    Sync(b);
                }
            }
        }

        /// <summary>Brings a behaviour's messages in line with its object's state.</summary>
        static void Sync(Behaviour b)
        {
            if (suspended > 0 || b.destroyed || b.gameObject.destroyed)
            {
                return;
            }
            if (!b.awoken && b.gameObject.activeInHierarchy)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            bool shouldLive = b.awoken && b.isActiveAndEnabled && !b.destroyed;
            if (shouldLive && !b.live)
            {
                b.live = true;
                Send(b, "OnEnable");
            }
            else if (!shouldLive && b.live)
            {
                b.live = false;
                Send(b, "OnDisable");
            }
        }

        static void Send(Behaviour b, string message)
        {
            MethodInfo method = null;
            for (Type t = b.GetType(); t != null && method == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            }
            if (method != null)
            {
                Run(() => method.Invoke(b, null));
            }
        }

        internal static void MarkForDestroy(Object obj)
        {
            if (!obj.pendingDestroy)
            {
                obj.pendingDestroy = true;
                destroyQueue.Add(obj);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<Transform> tree = go.transform.SelfAndDescendants().ToList();
                foreach (Transform t in tree)
                {
                    foreach (Behaviour b in t.gameObject.components.OfType<Behaviour>())
                    {
                        Retire(b);
                    }
                }
                go.transform.SetParent(null);
                foreach (Transform t in tree)
                {
                    t.gameObject.destroyed = true;
                    foreach (Component c in t.gameObject.components)
                    {
                        c.destroyed = true;
                    }
                    objects.Remove(t.gameObject);
                }
                return;
            }
            Component component = (Component)obj;
            if (component is Behaviour)
            {
                Retire((Behaviour)component);
            }
            component.destroyed = true;
            component.gameObject.components.Remove(component);
        }

        static void Retire(Behaviour b)
        {
            // Only OnDisable is sent when a behaviour is destroyed. Unity also sends OnDestroy to
            // every awoken behaviour it destroys, but no code here ever sends OnDestroy.
            if (b.live)
            {
                b.live = false;
                Send(b, "OnDisable");
            }
            b.destroyed = true;
            behaviours.Remove(b);
        }

        /// <summary>
        /// Copies an object with its children and components. Serialized fields are copied and a
        /// reference to something inside the copied tree points at its copy, as Instantiate does.
        /// </summary>
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            suspended++;
            GameObject copy;
            try
            {
                copy = CloneTree(source, null, map);
                foreach (KeyValuePair<Object, Object> pair in map.ToList())
                {
                    if (pair.Key is Component && !(pair.Key is Transform))
                    {
                        CopyFields(pair.Key, pair.Value, map);
                    }
                }
            }
            finally
            {
                suspended--;
            }
            Refresh(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            // The copy keeps the source's name exactly, unlike Unity's Instantiate, which adds
            // "(Clone)" to the name of the top copied object.
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            RectTransform from = (RectTransform)source.transform;
            RectTransform to = (RectTransform)copy.transform;
            // Only scale and the RectTransform offsets and size carry over to the copy. Unity's
            // Instantiate also gives the copy the original's position and rotation.
            to.localScale = from.localScale;
            to.offsetMin = from.offsetMin;
            to.offsetMax = from.offsetMax;
            to.sizeDelta = from.sizeDelta;
            if (parent != null)
            {
                copy.transform.SetParent(parent);
            }
            foreach (Component component in source.components.Skip(1))
            {
                Component made = copy.AddComponent(component.GetType());
                map[component] = made;
                if (component is Behaviour)
                {
                    ((Behaviour)made).enabled = ((Behaviour)component).enabled;
                }
            }
            foreach (Transform child in source.transform.children.ToList())
            {
                CloneTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            bool stub = from.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (stub ? field.IsInitOnly : !Serializer.IsSerialized(field))
                    {
                        continue;
                    }
                    field.SetValue(to, CopyValue(field.GetValue(from), map));
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            Object obj = value as Object;
            if (!ReferenceEquals(obj, null))
            {
                return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            }
            if (value is Events.UnityEventBase unityEvent)
            {
                return unityEvent.CopyFor(map);
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(CopyValue(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is System.Collections.IList && value.GetType().IsGenericType)
            {
                System.Collections.IList list = (System.Collections.IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (System.Collections.IList)value)
                {
                    list.Add(CopyValue(item, map));
                }
                return list;
            }
            return value;
        }
    }
}
