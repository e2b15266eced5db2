// Stand-in for the Unity engine (not Unity's code): objects, components, scripts and their
// messages, with only what the game's scripts and the example host call.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        public virtual string name { get; set; }

        public static T Instantiate<T>(T original) where T : Object
        {
            // This stub can clone only a GameObject. Unity also accepts a component, cloning its
            // object, whereas this cast throws.
            return (T)(Object)Engine.clone((GameObject)(Object)original);
        }

        public static void Destroy(Object obj)
        {
            // Unity destroys a component passed here on its own; in this stub anything but a
            // GameObject makes the cast throw.
            Engine.destroy_at_end((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keep = true;
        }

        internal Object copy()
        {
            return (Object)MemberwiseClone();
        }
    }

    public class GameObject : Object
    {
        public int layer;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool keep, destroyed, self_active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return self_active; } }
        public bool active { get { return activeInHierarchy; } }

        public bool activeInHierarchy
        {
            get { return self_active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            self_active = value;
            Engine.wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Engine.wake(this);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found) return found;
            }
            return default(T);
        }

        /// <summary>
        /// Calls the method of that name on every script of an active object, with value when the
        /// method takes a parameter.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (Component c in components.ToArray())
                {
                    if (c is MonoBehaviour && Engine.call(c, methodName, value)) received = true;
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                // Unity reports a missing receiver as an error; this stub only logs a plain
                // message.
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // Unity throws for a tag that is not defined; this stub accepts any string and returns
            // whatever active objects carry it.
            return Engine.objects.FindAll(o => o.activeInHierarchy && o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public void SendMessage(string methodName)
        {
            gameObject.SendMessage(methodName);
        }

        internal virtual void cloned()
        {
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        internal override void cloned()
        {
            awoken = started = false;
        }
    }

    /// <summary>
    /// Position only: a child keeps its offset from its parent.
    /// </summary>
    public class Transform : Component
    {
        Vector3 local;
        Transform parent_transform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get { return parent_transform == null ? local : parent_transform.position + local; }
            set { local = parent_transform == null ? value : value - parent_transform.position; }
        }

        public Transform parent
        {
            get { return parent_transform; }
            set
            {
                Vector3 keep = position;
                if (parent_transform != null) parent_transform.children.Remove(this);
                parent_transform = value;
                if (value != null) value.children.Add(this);
                position = keep;
            }
        }
    }
}
