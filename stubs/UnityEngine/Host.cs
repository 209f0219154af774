// Stand-in for Unity's player: the scene, the player loop on a game clock that the host advances
// itself, coroutines, the host's click and the registered resources. Not a Unity API.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float until;
        }

        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<GameObject> destroyed = new List<GameObject>();
        internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
        private static List<Routine> routines = new List<Routine>();
        private static bool loaded;
        private static Vector3? click;
        public static float time;

        // a new, empty scene before the first frame
        public static void Reset()
        {
            roots.Clear();
            destroyed.Clear();
            resources.Clear();
            routines.Clear();
            loaded = false;
            click = null;
            time = 0;
        }

        // a prefab or asset that Resources.Load finds under this path; it leaves the scene
        public static void AddResource(string path, Object asset)
        {
            roots.Remove(asset as GameObject);
            resources[path] = asset;
        }

        // the point that Input reports as released during the next frame
        public static void Click(Vector3 screenPoint)
        {
            click = screenPoint;
        }

        internal static IEnumerable<GameObject> Scene()
        {
            return roots.ToList().SelectMany(Tree);
        }

        private static IEnumerable<GameObject> Tree(GameObject obj)
        {
            return new[] { obj }.Concat(obj.transform.children.SelectMany(child => Tree(child.gameObject)));
        }

        private static void Call(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new System.Type[0], null);
            if (method != null) method.Invoke(behaviour, null);
        }

        // Awake, once, for the behaviours of an object that is active, once the scene is loaded
        internal static void Awaken(GameObject obj)
        {
            if (!loaded || !obj.activeInHierarchy) return;
            foreach (GameObject o in Tree(obj).Where(o => o.activeInHierarchy).ToList())
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
                    if (!b.awoken)
                    {
                        b.awoken = true;
                        Call(b, "Awake");
                    }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
            return new Coroutine();
        }

        // runs a coroutine to its next yield
        private static void Step(Routine routine)
        {
            if (!routine.body.MoveNext())
                routines.Remove(routine);
            else if (routine.body.Current is WaitForSeconds)
                routine.until = time + ((WaitForSeconds)routine.body.Current).seconds;
        }

        private static void Resume(bool endOfFrame)
        {
            foreach (Routine r in routines.ToList())
                if ((r.body.Current is WaitForEndOfFrame) == endOfFrame && time >= r.until)
                    Step(r);
        }

        // one frame: Start, Update, coroutines, the end of the frame
        public static void Frame(float deltaTime)
        {
            if (!loaded)
            {
                loaded = true;
                foreach (GameObject root in roots.ToList()) Awaken(root);
            }
            time += deltaTime;
            Input.mouseUp = click != null;
            Input.mousePosition = click ?? Input.mousePosition;
            click = null;

            List<MonoBehaviour> live = Scene().Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
            foreach (MonoBehaviour b in live)
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (MonoBehaviour b in live)
                if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
            Resume(false);
            Resume(true);

            // destroyed objects leave the scene, and their coroutines stop
            foreach (GameObject obj in destroyed)
            {
                obj.transform.SetParent(null, false);
                roots.Remove(obj);
                foreach (GameObject o in Tree(obj)) o.destroyed = true;
            }
            destroyed.Clear();
            routines.RemoveAll(r => r.owner.gameObject.destroyed);
            Input.mouseUp = false;
        }

        // at least one frame, then frames until no coroutine waits
        public static void RunUntilIdle()
        {
            do Frame(0.1f); while (routines.Count > 0);
        }
    }

    public class Coroutine
    {
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame : YieldInstruction
    {
    }

    public static class Resources
    {
        // a sprite that nothing registered is a blank placeholder named after the path's last part
        public static T Load<T>(string path) where T : Object
        {
            Object asset;
            if (!Host.resources.TryGetValue(path, out asset) && typeof(T) == typeof(Sprite))
                Host.resources[path] = asset = new Sprite { name = path.Substring(path.LastIndexOf('/') + 1) };
            return asset as T;
        }
    }
}
