// Stand-in for the Unity engine's objects (not the engine): a scene of GameObjects with their components.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        // The components of type T on the scene's active objects.
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.Scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Scene.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that was never defined gives an empty array in this stub, unlike Unity, which
            // throws.
            return Engine.Scene.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs the coroutine to its first yield; the frame loop steps it on from the next frame.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Engine.Coroutines.Add(routine);
            }
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// This is a plain field: moving a parent does not move its children, unlike Unity, where
        /// position is the world position worked out through the parents.
        /// </summary>
        public Vector3 position;
        public Vector3 eulerAngles;
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
            }
        }

        public void DetachChildren()
        {
            foreach (Transform child in children.ToArray())
            {
                child.parent = null;
            }
        }

        // Turns to face the point: yaw about y from +z, pitch about x (up is negative), no roll.
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            float length = direction.magnitude;
            if (length == 0f)
            {
                return;
            }
            float yaw = (float)(System.Math.Atan2(direction.x, direction.z) * 180 / System.Math.PI);
            float pitch = (float)(-System.Math.Asin(direction.y / length) * 180 / System.Math.PI);
            eulerAngles = new Vector3(pitch, (yaw + 360f) % 360f, 0f);
        }
    }
}
