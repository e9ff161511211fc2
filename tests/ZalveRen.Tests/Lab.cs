// Test helpers that build the shared parts of an experiment scene: the step manager, the main camera
// and a lab object with a collider and a tag; and the Inspector's setting of a serialized field.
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

    /// <summary>Sets a field, private ones too, as the Inspector sets a [SerializeField].</summary>
    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
