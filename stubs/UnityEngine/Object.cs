// Stand-in for Unity (not on these machines): scene objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

    /// <summary>
    /// Only sets a flag: the object stays in Host.Objects and its behaviours keep getting Update,
    /// unlike Unity, which removes it after the current update loop.
    /// </summary>
    public static void DestroyObject(Object obj) => obj.destroyed = true;

    // Copies a GameObject with its children, then points every field that refers inside the
    // copied hierarchy at the copy; fields that refer outside it stay.
    public static Object Instantiate(Object original)
    {
        var copies = new Dictionary<Object, Object>();
        // Only a GameObject can be copied; any other Object fails this cast, unlike Unity, which
        // also copies a lone component with its object.
        var root = Copy((GameObject)original, null, copies);
        root.name = original.name + "(Clone)";
        foreach (var component in copies.Values.OfType<Component>())
            foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (field.GetValue(component) is Object target && copies.TryGetValue(target, out var copy))
                    field.SetValue(component, copy);
        return root;
    }

    static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
    {
        var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
        copies[original] = copy;
        copies[original.transform] = copy.transform;
        copy.transform.parent = parent;
        copy.transform.position = original.transform.position;
        foreach (var component in original.components.Skip(1))
        {
            var clone = (Component)component.MemberwiseClone();
            if (clone is MonoBehaviour behaviour)
                behaviour.started = false;
            copies[component] = copy.Add(clone);
        }
        foreach (var child in original.transform.children)
            Copy(child.gameObject, copy.transform, copies);
        return copy;
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public Transform transform;
    internal bool active = true;
    internal readonly List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Host.Objects.Add(this);
    }

    public bool activeSelf => active;
    internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        bool enabling = value && !active;
        active = value;
        // Deactivating sends no OnDisable, and children get no OnEnable, unlike Unity.
        if (enabling)
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
                behaviour.Send("OnEnable");
    }

    /// <summary>
    /// No Awake or OnEnable is sent on adding, unlike Unity, which calls them at once on an active
    /// object.
    /// </summary>
    public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

    internal Component Add(Component component)
    {
        component.gameObject = this;
        components.Add(component);
        if (component is MonoBehaviour behaviour)
            Host.behaviours.Add(behaviour);
        return component;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    public static GameObject Find(string name) => Host.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    public Camera camera => GetComponent<Camera>();
    public AudioSource audio => GetComponent<AudioSource>();
    public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
}

public class MonoBehaviour : Component
{
    const BindingFlags AnyMethod = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    internal bool started;

    public void StartCoroutine(string methodName) => Host.Run((IEnumerator)GetType().GetMethod(methodName, AnyMethod).Invoke(this, null));

    public static void print(object message) => Debug.Log(message);

    // Sends a message such as Update to the method of that name, as Unity does; an exception
    // is logged and the caller goes on.
    internal void Send(string message, params object[] args)
    {
        try { GetType().GetMethod(message, AnyMethod)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null); }
        catch (Exception e) { Debug.Log(e); }
    }
}

public class Transform : Component
{
    public Vector3 localPosition;
    Transform parentTransform;
    internal readonly List<Transform> children = new List<Transform>();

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
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            position = world;
        }
    }

    public void Translate(Vector3 translation) => position = position + translation;
}
