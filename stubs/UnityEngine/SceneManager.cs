// A stand-in for the Unity engine, written for this game: the scenes, the objects in them and the
// frames that send the behaviours their messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        private static string pending;
        private static bool inFrame;

        // Host: the scene builders by name, the loaded scene and its root objects.
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string sceneName { get; private set; }
        public static List<GameObject> roots => objects.Where(o => o.transform.parent is null).ToList();

        // Acts at the end of the frame, or at once between frames.
        public static void LoadScene(string name)
        {
            pending = name;
            if (!inFrame)
                Load();
        }

        // Host: clears every object for a fresh start.
        public static void Reset()
        {
            objects.ForEach(Destroy);
            objects.Clear();
            touching.Clear();
            pending = sceneName = null;
            Input.Clear();
            Application.quitCalled = false;
            Random.source = new System.Random(0);
        }

        // Host: one frame of Start, Update and trigger messages.
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            inFrame = true;
            var behaviours = Behaviours(objects);
            foreach (var b in behaviours.Where(b => !b.started && Live(b)))
            {
                Wake(b);
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in behaviours.Where(b => b.started && Live(b)))
                Send(b, "Update");
            // Trigger messages come here, after every Update, while Unity sends them from its
            // physics step, which runs before Update.
            var colliders = Live<Collider>().ToList();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    bool overlapping = a.Overlaps(b);
                    if ((a.isTrigger || b.isTrigger) && overlapping != touching.Contains((a, b)))
                    {
                        if (overlapping)
                            touching.Add((a, b));
                        else
                            touching.Remove((a, b));
                        var message = overlapping ? "OnTriggerEnter" : "OnTriggerExit";
                        Tell(a.gameObject, message, b);
                        Tell(b.gameObject, message, a);
                    }
                }
            Input.EndFrame();
            inFrame = false;
            if (pending != null)
                Load();
        }

        internal static IEnumerable<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>());

        // Awake for each enabled behaviour of these objects that has not had it.
        internal static void Wake(IEnumerable<GameObject> made) => Behaviours(made).ForEach(Wake);

        private static void Wake(MonoBehaviour b)
        {
            if (b.awoken)
                return;
            b.awoken = true;
            Send(b, "Awake");
        }

        private static void Load()
        {
            objects.Where(o => !Kept(o)).ToList().ForEach(Destroy);
            objects.RemoveAll(o => o.destroyed);
            touching.RemoveWhere(pair => pair.Item1 == null || pair.Item2 == null);
            sceneName = pending;
            pending = null;
            int before = objects.Count;
            scenes[sceneName]();
            Wake(objects.Skip(before).ToList());
        }

        private static bool Kept(GameObject o) => o.kept || (o.transform.parent != null && Kept(o.transform.parent.gameObject));

        private static void Destroy(GameObject o)
        {
            o.destroyed = o.transform.destroyed = true;
            o.components.ForEach(c => c.destroyed = true);
        }

        private static bool Live(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy && !b.destroyed;

        private static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> from) =>
            from.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        private static void Tell(GameObject o, string message, Collider other)
        {
            foreach (var b in o.components.OfType<MonoBehaviour>().Where(Live).ToList())
                Send(b, message, other);
        }

        // Messages are the behaviours' own methods, found by name, private ones too.
        private static void Send(MonoBehaviour b, string message, params object[] args) =>
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
}
