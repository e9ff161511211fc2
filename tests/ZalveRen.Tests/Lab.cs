// Test helpers that build the shared parts of an experiment scene: the step manager, the main camera
// a lab object with a collider and a tag, a child object, a hidden object and a dragged tool; and the Inspector's setting of a serialized field.
using System.Reflection;
using UnityEngine;

public static class Lab
{
    public static ExperimentStepManager StepManager(int step = 0)
    {
        var manager = new GameObject("ExperimentStepManager").AddComponent<ExperimentStepManager>();
        manager.CurrentStep = step;
        return manager;
    }

    /// <summary>A camera tagged "MainCamera" at the position, looking along +z.</summary>
    public static Camera MainCamera(Vector3 position)
    {
        var camera = new GameObject("Main Camera").AddComponent<Camera>();
        camera.tag = "MainCamera";
        camera.transform.position = position;
        return camera;
    }

    /// <summary>An object with a box collider, the tag and position given.</summary>
    public static GameObject Thing(string name, string tag = "Untagged", Vector3 position = default(Vector3), Transform parent = null)
    {
        var go = new GameObject(name);
        go.tag = tag;
        go.AddComponent<BoxCollider>();
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.position = position;
        return go;
    }

    /// <summary>An object under the parent (none: at the root), active or not.</summary>
    public static GameObject Child(GameObject parent, string name, bool active)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>An inactive object with the components given, as a scene holds what is hidden at start.</summary>
    public static GameObject Off(string name, params System.Type[] components)
    {
        var go = new GameObject(name, components);
        go.SetActive(false);
        return go;
    }

    /// <summary>A tool the player drags: a lab object with its clips and the drag component.</summary>
    public static GameObject Tool(string name, string tag)
    {
        var go = Thing(name, tag);
        go.AddComponent<Animation>();
        go.AddComponent<MouseTarget2D>();
        return go;
    }

    /// <summary>Sets a field, private ones too, as the Inspector sets a [SerializeField].</summary>
    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
