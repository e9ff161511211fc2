// Test helpers for the bench experiments: objects and tools as their scenes hold them, and the Inspector's
// setting of the scripts' object fields.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Bench
{
    /// <summary>An object with a box collider and the tag given, shown or hidden.</summary>
    public static GameObject Thing(string name, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        go.AddComponent<BoxCollider>();
        go.SetActive(active);
        return go;
    }

    /// <summary>A tool the player drags: collider, tag, Animation, MouseTarget2D and its script.</summary>
    public static T Tool<T>(string name, string tag = "Untagged") where T : Component { return (T)Tool(name, typeof(T), tag); }

    public static Component Tool(string name, System.Type script, string tag = "Untagged")
    {
        var go = Thing(name, tag);
        go.AddComponent<Animation>();
        go.AddComponent<MouseTarget2D>();
        return go.AddComponent(script);
    }

    /// <summary>Sets the unset public object fields of the game scripts as the scene does: the shared
    /// object of that field name, else the scene's one script of that kind, else a new engine object (hidden,
    /// with an Animation), transform, component or material named after the field.</summary>
    public static void FillFields(IDictionary<string, object> shared = null)
    {
        var game = typeof(GameSteps).Assembly;
        var scripts = EngineLoop.AllObjects().SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
        foreach (var script in scripts.Where(s => s.GetType().Assembly == game))
            foreach (var f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var t = f.FieldType;
                if (f.GetValue(script) != null || f.IsInitOnly) continue;
                object value = null;
                if (shared != null && shared.TryGetValue(f.Name, out var given)) value = given;
                else if (t.Assembly == game) value = scripts.Where(t.IsInstanceOfType).Count() == 1 ? scripts.First(t.IsInstanceOfType) : null;
                else if (t == typeof(GameObject)) { var go = new GameObject(f.Name, typeof(Animation)); go.SetActive(false); value = go; }
                else if (t == typeof(Transform)) value = new GameObject(f.Name).transform;
                else if (t == typeof(Material)) value = new Material((Shader)null) { name = f.Name };
                else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) value = new GameObject(f.Name).AddComponent(t);
                if (value != null) f.SetValue(script, value);
            }
    }
}
