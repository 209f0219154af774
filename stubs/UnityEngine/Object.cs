// Stand-in for Unity's scene objects (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): only the members that the game calls. The scene and the player loop live in Host.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // deep-copies a GameObject with its children and its components' field values
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject can be copied here, and the copy keeps the original name; Unity
            // also clones components and adds "(Clone)" to the name.
            GameObject copy = (original as GameObject).Copy();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.Awaken(copy);
            return copy as T;
        }

        // takes effect at the end of the frame
        public static void Destroy(Object obj)
        {
            Host.destroyed.Add(obj as GameObject);
        }

        // there is one scene only, so nothing is unloaded
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        public bool activeSelf = true;
        internal List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform(this);
            Host.roots.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Host.Awaken(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            // Before the first frame, Awake waits for Host.Frame here, whereas Unity calls it at
            // once on an active object.
            Host.Awaken(this);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // an active object by name
        public static GameObject Find(string name)
        {
            return Host.Scene().FirstOrDefault(obj => obj.name == name && obj.activeInHierarchy);
        }

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.rotation = transform.rotation;
            foreach (Component c in components)
            {
                Component cc = c.Copy();
                cc.gameObject = copy;
                copy.components.Add(cc);
            }
            foreach (Transform child in transform)
                child.gameObject.Copy().transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Copy()
        {
            // This is a shallow copy, so fields that refer to objects inside the copied hierarchy
            // still point at the original; Unity redirects such references to the clone.
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.StartCoroutine(this, routine);
        }

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    // Parents compose by translation only: the scene's holders are neither rotated nor scaled.
    public class Transform : Component, IEnumerable
    {
        private Transform m_parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        internal Transform(GameObject obj)
        {
            gameObject = obj;
        }

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
            set { localPosition = m_parent == null ? value : value - m_parent.position; }
        }

        // the setter keeps the world position
        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (m_parent == null) Host.roots.Remove(gameObject); else m_parent.children.Remove(this);
            m_parent = newParent;
            if (m_parent == null) Host.roots.Add(gameObject); else m_parent.children.Add(this);
            if (worldPositionStays) position = world;
        }

        // a child by name, inactive ones included
        public Transform Find(string name)
        {
            // Unlike Unity, a name that contains slashes is not followed as a path of children.
            return children.FirstOrDefault(child => child.gameObject.name == name);
        }

        // over a copy, so that children can be destroyed inside the loop
        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }
}
