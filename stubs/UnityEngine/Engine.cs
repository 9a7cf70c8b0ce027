// Stand-in for the Unity player loop: the scene's objects, the frame (Start, Update, coroutines,
// Invoke, trigger overlaps, Destroy, scene loads) and the reset of a new start. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double due;
        }

        public static readonly List<GameObject> roots = new List<GameObject>();
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(GameObject obj, double due)> destroys = new List<(GameObject, double)>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static string pendingScene;
        internal static double time;

        // A new start: every object of the last run is gone, and the saved prefs are read again.
        public static void Reset()
        {
            foreach (GameObject g in roots.ToList())
            {
                Remove(g);
            }
            routines.Clear();
            invokes.Clear();
            destroys.Clear();
            touching.Clear();
            pendingScene = null;
            time = 0;
            PlayerPrefs.values = null;
            Application.quit = false;
        }

        public static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(g.transform.Cast<Transform>().SelectMany(t => Tree(t.gameObject)));

        static IEnumerable<MonoBehaviour> Scripts(GameObject g) => g.components.OfType<MonoBehaviour>().ToList();

        static IEnumerable<MonoBehaviour> Live() =>
            roots.ToList().SelectMany(Tree).Where(g => g.activeInHierarchy).SelectMany(Scripts).ToList();

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static void Send(MonoBehaviour m, string message, params object[] args)
        {
            var key = (m.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (method == null || m.destroyed)
            {
                return;
            }
            object result = method.Invoke(m, method.GetParameters().Length == 0 ? null : args);
            if (result is IEnumerator routine)
            {
                m.StartCoroutine(routine);
            }
        }

        // A touch on g: the message to each of its scripts.
        public static void Message(GameObject g, string message, params object[] args)
        {
            foreach (MonoBehaviour m in Scripts(g))
            {
                Send(m, message, args);
            }
        }

        // Awake for every script under g that is now active in the scene and has not had it.
        internal static void Wake(GameObject g)
        {
            foreach (GameObject o in Tree(g).Where(o => o.activeInHierarchy).ToList())
            {
                foreach (MonoBehaviour m in Scripts(o).Where(m => !m.awoken))
                {
                    m.awoken = true;
                    Send(m, "Awake");
                }
            }
        }

        public static void LoadScene(string name) => pendingScene = name;

        internal static void Run(Routine r)
        {
            if (r.owner.destroyed || !r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.due = time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
            if (!routines.Contains(r))
            {
                routines.Add(r);
            }
        }

        internal static void Destroy(GameObject g, float t) => destroys.Add((g, time + t));

        static void Remove(GameObject g)
        {
            foreach (GameObject o in Tree(g))
            {
                o.destroyed = o.transform.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
            g.transform.SetParent(null);
            roots.Remove(g);
        }

        public static void Frame()
        {
            time += Time.deltaTime;
            foreach (MonoBehaviour m in Live().Where(m => m.enabled && !m.started))
            {
                m.started = true;
                Send(m, "Start");
            }
            foreach (MonoBehaviour m in Live().Where(m => m.enabled && m.started))
            {
                Send(m, "Update");
            }
            foreach (Routine r in routines.Where(r => r.due <= time + 1e-6).ToList())
            {
                Run(r);
            }
            foreach (var call in invokes.Where(i => i.due <= time + 1e-6).ToList())
            {
                invokes.Remove(call);
                Send(call.owner, call.method);
            }
            Triggers();
            foreach (var d in destroys.Where(d => d.due <= time + 1e-6).ToList())
            {
                destroys.Remove(d);
                Remove(d.obj);
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                foreach (GameObject g in roots.Where(g => !g.keep).ToList())
                {
                    Remove(g);
                }
                // This stub prints a line on each scene load; Unity prints nothing.
                Console.WriteLine("scene " + name);
                scenes[name]();
                foreach (GameObject g in roots.ToList())
                {
                    Wake(g);
                }
            }
        }

        // OnTriggerEnter2D and OnTriggerExit2D on both objects when two enabled boxes start or stop overlapping.
        static void Triggers()
        {
            var boxes = roots.ToList().SelectMany(Tree).Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<BoxCollider2D>()).Where(b => b.enabled).ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            foreach (BoxCollider2D a in boxes)
            {
                foreach (BoxCollider2D b in boxes.Where(b => b.id > a.id && Overlap(a, b)))
                {
                    now.Add((a, b));
                }
            }
            // These messages go to both objects with no Rigidbody2D needed, unlike Unity, which
            // sends trigger messages only when one of the pair has a Rigidbody2D.
            foreach (var (a, b) in now.Except(touching).ToList())
            {
                Touch(a, b, "OnTriggerEnter2D");
            }
            foreach (var (a, b) in touching.Except(now).ToList())
            {
                Touch(a, b, "OnTriggerExit2D");
            }
            touching = now;
        }

        /// <summary>
        /// This stub compares axis-aligned boxes by transform position and size only, ignoring the
        /// collider offset, rotation and scale, which Unity's BoxCollider2D takes into account.
        /// </summary>
        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 p = a.transform.position, q = b.transform.position;
            return Math.Abs(p.x - q.x) < (a.size.x + b.size.x) / 2 && Math.Abs(p.y - q.y) < (a.size.y + b.size.y) / 2;
        }

        static void Touch(BoxCollider2D a, BoxCollider2D b, string message)
        {
            Message(a.gameObject, message, b);
            Message(b.gameObject, message, a);
        }
    }
}
