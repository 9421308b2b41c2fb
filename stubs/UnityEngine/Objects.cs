// A stand-in for the Unity engine, written for this project: the scene objects and components that
// the scripts in src/ use, plus the few members the host (example/) needs to build a scene.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Copies original, its tag and its components with their fields, as a new scene object.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy(null);
            copy.transform.position = position;
            Engine.Add(copy);
            return copy;
        }

        /// <summary>
        /// The copy goes under parent, at the parent's position plus the original's own position.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = original.Copy(parent);
            Engine.Add(copy);
            return copy;
        }

        /// <summary>
        /// Only marks the object; it leaves the scene at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            obj.destroyed = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.scene.Where(Engine.Alive))
            {
                foreach (Component component in go.components)
                {
                    if (component is T found) return found;
                }
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;

        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        internal bool inScene;

        /// <summary>
        /// A new object is not in the scene (a prefab) until the host puts it there with Engine.Add.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found) return found;
            }
            return default;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.scene.Where(go => Engine.Alive(go) && go.tag == tag).ToArray();
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag };
            copy.transform.parentTransform = parent;
            copy.transform.localPosition = transform.localPosition;
            foreach (Component component in components.Where(c => !(c is Transform)))
            {
                copy.Attach(component.Copy());
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        internal bool started;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }

        internal Component Copy()
        {
            Component copy = (Component)MemberwiseClone();
            copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    /// <summary>
    /// A child's position follows its parent's. Nothing here rotates, so right is always +x.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal Vector3 localPosition;

        public Vector3 right => new Vector3(1f, 0f, 0f);

        /// <summary>
        /// Setting the parent keeps the world position.
        /// </summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform = value;
                position = world;
            }
        }

        public Vector3 position
        {
            get
            {
                if (parentTransform == null) return localPosition;
                Vector3 origin = parentTransform.position;
                return new Vector3(origin.x + localPosition.x, origin.y + localPosition.y, origin.z + localPosition.z);
            }
            set
            {
                Vector3 origin = parentTransform == null ? new Vector3(0f, 0f, 0f) : parentTransform.position;
                localPosition = new Vector3(value.x - origin.x, value.y - origin.y, value.z - origin.z);
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = value;
        }
    }

    /// <summary>
    /// A box centred on the transform. Every collider here acts as a trigger.
    /// </summary>
    public class Collider2D : Component
    {
        /// <summary>
        /// The box's width and height: the stand-in's own field.
        /// </summary>
        public Vector2 size = new Vector2(1f, 1f);

        internal bool Overlaps(Collider2D other)
        {
            Vector2 a = transform.position;
            Vector2 b = other.transform.position;
            return System.Math.Abs(a.x - b.x) * 2f < size.x + other.size.x
                && System.Math.Abs(a.y - b.y) * 2f < size.y + other.size.y;
        }
    }
}
