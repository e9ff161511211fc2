// Stand-in of UnityEngine.Assertions.Must (the engine's assertion extensions): the namespace a script
// names; no script calls its members.
namespace UnityEngine.Assertions.Must
{
    public static class MustExtensions { }
}
