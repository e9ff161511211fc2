// Stand-in of the Unity engine's Time: the engine loop's frame clock, not the wall clock.
namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get { return (float)EngineLoop.Now; } }
        public static float unscaledTime { get { return (float)EngineLoop.Now; } }
        public static float timeSinceLevelLoad { get { return (float)EngineLoop.Now; } }
        public static float realtimeSinceStartup { get { return (float)EngineLoop.Now; } }
        public static float deltaTime { get { return EngineLoop.DeltaTime * timeScale; } }
        public static float unscaledDeltaTime { get { return EngineLoop.DeltaTime; } }
        /// <summary>
        /// Unlike Unity, which keeps its own fixed step, this returns the frame delta and ignores
        /// assignment.
        /// </summary>
        public static float fixedDeltaTime { get { return EngineLoop.DeltaTime; } set { } }
        public static float smoothDeltaTime { get { return EngineLoop.DeltaTime; } }
        public static int frameCount { get { return (int)EngineLoop.FrameCount; } }
    }
}
