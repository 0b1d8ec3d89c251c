// A stand-in of the Unity engine: objects, components and the built-in components the game's
// scripts use. A destroyed object equals null, as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable 660, 661
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b) { return (!a && !b) || (a && ReferenceEquals(a, b)); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override string ToString() { return name; }

        // Copies the original's whole object, with new components, public fields copied and
        // references into the copied hierarchy pointed at their copies; the copy wakes at once.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, null, copies);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in copies.Where(p => p.Key is Component).ToList())
            {
                foreach (System.Reflection.FieldInfo field in pair.Key.GetType().GetFields())
                {
                    object value = field.GetValue(pair.Key);
                    Object reference = value as Object;
                    if (value is Object[] array)
                    {
                        Array mapped = (Array)array.Clone();
                        for (int i = 0; i < array.Length; i++) mapped.SetValue(array[i] != null && copies.ContainsKey(array[i]) ? copies[array[i]] : array[i], i);
                        value = mapped;
                    }
                    else if (reference != null && copies.ContainsKey(reference)) value = copies[reference];
                    field.SetValue(pair.Value, value);
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy);
            return copies[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.activeSelf = source.activeSelf;
            copy.transform.SetParent(parent);
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                Component added = (Component)Activator.CreateInstance(component.GetType());
                added.gameObject = copy;
                copy.components.Add(added);
                copies[component] = added;
            }
            foreach (Transform child in source.transform.children) Copy(child.gameObject, copy.transform, copies);
            return copy;
        }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        public static void Destroy(Object obj, float t) { Engine.Later(Time.time + t, () => Engine.Destroy(obj)); }

        public static T FindObjectOfType<T>() where T : Component
        {
            return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }
#pragma warning restore 660, 661

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; }
        // Host only: a prefab stays out of the scene, and so does all below it.
        public bool isPrefab;

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeInHierarchy
        {
            get { return activeSelf && !isPrefab && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

        public bool CompareTag(string tag) { return this.tag == tag; }

        /// <summary>
        /// Deactivating only clears the flag; Unity also sends OnDisable to the object's enabled
        /// scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (activeInHierarchy) Engine.Wake(this);
        }

        /// <summary>
        /// Nothing is called when the component is added; Unity runs Awake at once when the object
        /// is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

        // Its own components first, then its children's, inactive ones included.
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            // Unity's parameterless form skips inactive children.
            return GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        // Calls the named method, of any visibility, on each script of an active object.
        public void SendMessage(string methodName, object value = null)
        {
            // A message that no script answers is dropped silently; Unity's default options log an
            // error for it.
            if (!activeInHierarchy) return;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList()) Engine.Call(script, methodName, value);
        }

        public static GameObject Find(string name)
        {
            // Only whole names match, never a path with slashes as Unity allows.
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
        public Camera camera { get { return gameObject.GetComponent<Camera>(); } }
        public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;
        public void Invoke(string methodName, float time)
        {
            Engine.Later(Time.time + time, () => { if (this) Engine.Call(this, methodName, null); });
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            // The parent's scale is not applied; in Unity a scaled parent also scales a child's
            // world offset.
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }
        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        // Setting the parent keeps the world pose.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                SetParent(value);
                position = worldPosition;
                rotation = worldRotation;
            }
        }
        internal void SetParent(Transform value)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = value;
            if (value != null) value.children.Add(this);
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1;
        public Vector3 centerOfMass;
        public bool isKinematic;
        public void AddForce(Vector3 force) { velocity += force / mass * Time.deltaTime; }
        public void AddTorque(Vector3 torque) { angularVelocity += torque / mass * Time.deltaTime; }
    }

    public class Collider : Component { }

    public class WheelCollider : Collider
    {
        public float rpm, radius, motorTorque, brakeTorque, steerAngle;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public Bounds bounds;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5, aspect = 1;
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public bool isPlaying;
        /// <summary>
        /// This only sets the flag, which then stays true; Unity plays the clip and clears
        /// isPlaying when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, int> integers = new Dictionary<string, int>();
        public void SetInteger(string name, int value) { integers[name] = value; }
        public int GetInteger(string name) { return integers.TryGetValue(name, out int value) ? value : 0; }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1;
        public bool isPlaying;
        /// <summary>
        /// Like AudioSource here, this only sets a flag that stays true, with nothing emitted.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class Texture : Object { }
    public class Cubemap : Texture { }

    public class Material : Object
    {
        Dictionary<string, object> properties = new Dictionary<string, object>();
        public void SetColor(string name, Color color) { properties[name] = color; }
        public Color GetColor(string name) { return properties.TryGetValue(name, out object color) ? (Color)color : new Color(); }
        public void SetTexture(string name, Texture texture) { properties[name] = texture; }
        public Texture GetTexture(string name) { return properties.TryGetValue(name, out object texture) ? (Texture)texture : null; }
    }
}
