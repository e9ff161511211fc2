// Stand-in of the Unity engine's UnityException, thrown by engine calls that cannot be done.
namespace UnityEngine
{
    public class UnityException : System.Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }
}
