// Stand-in of the Unity engine's Animation, Animator and ParticleSystem: they keep the state they are
// given (clips played, parameters set, playing or not) so a test can read it, and move nothing. A
// clip's animation events are called by the test, as the clip would.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object { public float length = 1f; }
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        /// <summary>Every clip played, in order; the last one is LastPlayed.</summary>
        public readonly List<string> Played = new List<string>();
        public string LastPlayed { get { return Played.Count > 0 ? Played[Played.Count - 1] : null; } }
        public bool isPlaying { get; private set; }

        public bool Play() { return Play(clip != null ? clip.name : ""); }
        /// <summary>
        /// Records any name and returns true, unlike Unity, whose Animation.Play returns false when
        /// no clip of that name is on the component.
        /// </summary>
        public bool Play(string animation) { Played.Add(animation); isPlaying = true; return true; }
        public bool Play(PlayMode mode) { return Play(); }
        public bool Play(string animation, PlayMode mode) { return Play(animation); }
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        /// <summary>
        /// Plays at once instead of waiting, unlike Unity, whose PlayQueued starts the clip after
        /// the current one ends and returns its AnimationState.
        /// </summary>
        public void PlayQueued(string animation) { Play(animation); }
        public bool IsPlaying(string name) { return isPlaying && LastPlayed == name; }
        public void Stop() { isPlaying = false; }
        public void Stop(string name) { if (LastPlayed == name) isPlaying = false; }
        public void Rewind() { }
        public void Rewind(string name) { }
        public void Sample() { }
    }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state == name; }
        /// <summary>
        /// Fixed at 1, so every state reads as finished, unlike Unity, where normalizedTime grows
        /// as the state plays.
        /// </summary>
        public float normalizedTime { get { return 1f; } }
        public float length { get { return 1f; } }
    }

    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        /// <summary>Every state played and trigger set, in order.</summary>
        public readonly List<string> Played = new List<string>();
        public readonly List<string> Triggers = new List<string>();
        public string CurrentState { get; private set; }
        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;
        public bool applyRootMotion;

        public void Play(string stateName) { CurrentState = stateName; Played.Add(stateName); }
        public void Play(string stateName, int layer) { Play(stateName); }
        public void Play(string stateName, int layer, float normalizedTime) { Play(stateName); }
        public void CrossFade(string stateName, float duration) { Play(stateName); }
        public void SetTrigger(string name) { Triggers.Add(name); parameters[name] = true; }
        public void ResetTrigger(string name) { parameters[name] = false; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && v is bool b && b; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out var v) && v is float f ? f : 0f; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out var v) && v is int i ? i : 0; }
        /// <summary>
        /// The layer is ignored: every layer reports the one CurrentState.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = CurrentState }; }
    }

    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            internal ParticleSystem system;
            public MinMaxGradient startColor { get { return system.startColor; } set { system.startColor = value.color; } }
            public float duration { get { return system.duration; } set { system.duration = value; } }
            public bool loop { get { return system.loop; } set { system.loop = value; } }
            /// <summary>
            /// Reads 1 and drops what is set, unlike Unity, where the set speed scales the
            /// simulation.
            /// </summary>
            public float simulationSpeed { get { return 1f; } set { } }
        }
        public struct EmissionModule
        {
            internal ParticleSystem system;
            public bool enabled { get { return system.emitting; } set { system.emitting = value; } }
        }
        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
        }

        public Color startColor = Color.white;
        public float duration = 5f;
        public bool loop = true;
        internal bool emitting = true;
        public bool isPlaying { get; private set; }
        public bool isStopped { get { return !isPlaying; } }
        public bool isEmitting { get { return isPlaying && emitting; } }
        public int PlayCount { get; private set; }
        public MainModule main { get { return new MainModule { system = this }; } }
        public EmissionModule emission { get { return new EmissionModule { system = this }; } }

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            isPlaying = true; PlayCount++;
            if (withChildren) foreach (var c in GetComponentsInChildren<ParticleSystem>(true)) if (c != this) c.Play(false);
        }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren)
        {
            isPlaying = false;
            if (withChildren) foreach (var c in GetComponentsInChildren<ParticleSystem>(true)) if (c != this) c.Stop(false);
        }
        public void Pause() { isPlaying = false; }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        /// <summary>
        /// Emits nothing, unlike Unity, whose Emit spawns count particles at once.
        /// </summary>
        public void Emit(int count) { }
    }

    public enum CursorMode { Auto, ForceSoftware }
    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
        /// <summary>The cursor image set last (null: the system cursor).</summary>
        public static Texture2D Current { get; private set; }
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { Current = texture; }
    }
}
