// Stand-in for the Unity engine, which is not on these machines and is not rebuilt: the scene's
// objects, their components and the calls that the scripts in src/ make on them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Copies a GameObject with its components and children into the scene.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = original.Copy(null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.SetActive(false);
                gameObject.transform.parent = null;
                Engine.Remove(gameObject);
            }
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Engine.EndCoroutines();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>Depth first through this object and its children, active objects only.</summary>
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
                return default;
            var own = GetComponent<T>();
            return own != null ? own : transform.children.Select(child => child.gameObject.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);
        }

        /// <summary>Calls the method on every script of this object, as a coroutine when it returns
        /// IEnumerator: how the engine runs clip events and button clicks.</summary>
        public void SendMessage(string methodName)
        {
            foreach (var script in GetComponents<MonoBehaviour>())
                Engine.Call(script, methodName);
        }

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(name) { active = active };
            foreach (var component in components.Skip(1))
                copy.components.Add(component.CopyTo(copy));
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.rotation = transform.rotation;
            foreach (var child in transform.children.ToList())
                child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponents<T>() => gameObject.GetComponents<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine to its first yield; the engine resumes it after each wait.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
    }

    /// <summary>Positions without rotation: a child's position is its parent's plus its own.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);
    }
}
