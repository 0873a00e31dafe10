// Stand-in for the Unity engine, not Unity's code: the objects and components that the game's
// scripts and the host in example/ call, done plainly. No rendering.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Clones the object with its children into the scene; references inside it point at the copies.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<object, object>();
            // Unlike Unity, which appends "(Clone)" to the name, the copy keeps the original's
            // name.
            GameObject copy = original.Copy(copies);
            foreach (Component c in copies.Values.OfType<Component>())
            {
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    f.SetValue(c, Remap(f.GetValue(c), copies));
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            SceneManager.Add(copy);
            return copy;
        }

        static object Remap(object value, Dictionary<object, object> copies)
        {
            if (value is Object[] array)
            {
                array = (Object[])array.Clone();
                for (int i = 0; i < array.Length; i++) { array[i] = (Object)Remap(array[i], copies); }
                return array;
            }
            return value != null && copies.TryGetValue(value, out object copy) ? copy : value;
        }

        // Takes effect at the end of the frame.
        public static void Destroy(GameObject obj) { SceneManager.doomed.Add(obj); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time) { SceneManager.Schedule(this, methodName, time, null); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { SceneManager.Schedule(this, methodName, time, repeatRate); }
    }

    public class GameObject : Object
    {
        public string name;
        /// <summary>
        /// Any string can be assigned here, while Unity throws for a tag that is not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";
        bool active = true;
        List<Component> components = new List<Component>();
        internal List<GameObject> children = new List<GameObject>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// Only sets the flag. Unlike Unity, no OnEnable or OnDisable is sent.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unlike Unity, Awake is not sent here. SceneManager sends it on load, on
            // instantiation or in the next frame.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        internal IEnumerable<MonoBehaviour> Behaviours() { return components.OfType<MonoBehaviour>(); }

        /// <summary>
        /// Active objects of the scene with the tag; prefabs are not in the scene.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return SceneManager.Objects().Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
        }

        internal GameObject Copy(Dictionary<object, object> copies)
        {
            var copy = (GameObject)MemberwiseClone();
            copies[this] = copy;
            copy.components = components.Select(c => (Component)(copies[c] = c.CopyTo(copy))).ToList();
            copy.children = children.Select(c => c.Copy(copies)).ToList();
            return copy;
        }
    }

    public class Transform : Component
    {
        Transform up;
        Vector3 local;
        float angle;

        public Transform parent
        {
            get { return up; }
            // Unlike Unity, the old parent keeps this child in its list, and null throws instead
            // of detaching. The offset is kept rather than the world position.
            set { up = value; value.gameObject.children.Add(gameObject); }
        }

        // A child keeps its place relative to its parent.
        public Vector3 position
        {
            // Unlike Unity, a parent's rotation does not turn its children's offsets.
            get { return up == null ? local : up.position + local; }
            set { local = up == null ? value : value - up.position; }
        }

        // Only turns about z, as in 2D.
        public Quaternion rotation
        {
            get { return new Quaternion { angle = angle }; }
            set { angle = value.angle; }
        }

        public Vector3 eulerAngles
        {
            get { return new Vector3(0, 0, angle); }
            set { angle = value.z; }
        }

        // Moves in the object's own rotation.
        public void Translate(Vector3 translation)
        {
            double a = angle * System.Math.PI / 180;
            float cos = (float)System.Math.Cos(a), sin = (float)System.Math.Sin(a);
            position += new Vector3(translation.x * cos - translation.y * sin, translation.x * sin + translation.y * cos, translation.z);
        }

        public void Rotate(Vector3 eulers) { angle += eulers.z; }
    }

    /// <summary>
    /// A box of the given size about the object's position; touching boxes are trigger contacts.
    /// </summary>
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Touches(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return System.Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && System.Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
        }
    }

    /// <summary>
    /// Keeps the state it was told to play and the last trigger set; it has no transitions.
    /// </summary>
    public class Animator : Component
    {
        string state;
        public string trigger;

        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { name = state }; }

        public void SetTrigger(string name) { trigger = name; }
    }

    public struct AnimatorStateInfo
    {
        internal string name;

        public bool IsName(string name) { return this.name == name; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
