// Stand-in for the Unity engine, not Unity's code: scene loading and the frame loop, which the
// host in example/ drives. Each frame: Awake and Start for scripts not yet started, Update on
// active objects, due Invoke calls, trigger contacts, then Destroy and a requested level load.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        class Call
        {
            public MonoBehaviour target;
            public string method;
            public double time;
            public float? rate;
            public int frame;
        }

        static Func<GameObject[]>[] levels;
        static List<GameObject> roots = new List<GameObject>();
        static readonly List<Call> calls = new List<Call>();
        static readonly HashSet<MonoBehaviour> awake = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static int? requested;
        static int frame;
        static double time;

        /// <summary>
        /// Starts the game as a new launch: PlayerPrefs are read again and level 0 is loaded.
        /// </summary>
        public static void Launch(params Func<GameObject[]>[] scenes)
        {
            levels = scenes;
            frame = 0;
            time = 0;
            Input.touchCount = 0;
            PlayerPrefs.values = null;
            Social.Active = null;
            Load(0);
        }

        /// <summary>
        /// Runs one frame; a button press is handled after the Start calls, as input is.
        /// </summary>
        public static void Frame(Action press = null)
        {
            frame++;
            time += Time.deltaTime;
            foreach (MonoBehaviour b in Live().ToList())
            {
                if (awake.Add(b)) { Send(b, "Awake"); }
                if (started.Add(b)) { Send(b, "Start"); }
            }
            press?.Invoke();
            foreach (MonoBehaviour b in Live().ToList())
            {
                if (started.Contains(b) && b.gameObject.activeInHierarchy) { Send(b, "Update"); }
            }
            foreach (Call c in calls.ToList())
            {
                if (c.frame < frame && c.time <= time)
                {
                    if (c.rate == null) { calls.Remove(c); } else { c.time += c.rate.Value; }
                    Send(c.target, c.method);
                }
            }
            Touch();
            var gone = new HashSet<GameObject>(doomed.SelectMany(Tree));
            foreach (GameObject o in doomed)
            {
                roots.Remove(o);
                o.transform.parent?.gameObject.children.Remove(o);
            }
            doomed.Clear();
            calls.RemoveAll(c => gone.Contains(c.target.gameObject));
            if (requested != null) { Load(requested.Value); }
        }

        // Sends OnTriggerEnter2D to both sides of each contact that is new this frame.
        static void Touch()
        {
            // Unlike Unity, any two overlapping boxes on active objects make a trigger contact,
            // with no Rigidbody2D or isTrigger needed. Contacts are sent after Update, not in a
            // physics step before it.
            var colliders = Objects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (colliders[i].Touches(colliders[j])) { now.Add((colliders[i], colliders[j])); }
                }
            }
            foreach ((Collider2D a, Collider2D b) in now.Except(contacts).ToList())
            {
                foreach (MonoBehaviour m in a.gameObject.Behaviours()) { Send(m, "OnTriggerEnter2D", b); }
                foreach (MonoBehaviour m in b.gameObject.Behaviours()) { Send(m, "OnTriggerEnter2D", a); }
            }
            contacts = now;
        }

        static void Load(int level)
        {
            requested = null;
            calls.Clear();
            awake.Clear();
            started.Clear();
            contacts.Clear();
            doomed.Clear();
            Application.loadedLevel = level;
            roots = levels[level]().ToList();
            foreach (GameObject o in roots.ToList()) { Wake(o); }
        }

        internal static void Add(GameObject o)
        {
            roots.Add(o);
            Wake(o);
        }

        // Awake runs on load or instantiation for scripts on active objects.
        static void Wake(GameObject o)
        {
            foreach (MonoBehaviour b in Tree(o).Where(g => g.activeInHierarchy).SelectMany(g => g.Behaviours()))
            {
                if (awake.Add(b)) { Send(b, "Awake"); }
            }
        }

        internal static void Schedule(MonoBehaviour target, string method, float delay, float? rate)
        {
            calls.Add(new Call { target = target, method = method, time = time + delay, rate = rate, frame = frame });
        }

        internal static IEnumerable<GameObject> Objects() { return roots.SelectMany(Tree); }

        static IEnumerable<GameObject> Tree(GameObject o) { return new[] { o }.Concat(o.children.SelectMany(Tree)); }

        static IEnumerable<MonoBehaviour> Live() { return Objects().Where(o => o.activeInHierarchy).SelectMany(o => o.Behaviours()); }

        static void Send(MonoBehaviour target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // With DoNotWrapExceptions, an exception from a script ends the frame at once, whereas
            // Unity logs it and goes on with other scripts.
            m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
