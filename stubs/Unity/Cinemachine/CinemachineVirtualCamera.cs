// Stand-in of Cinemachine's virtual camera: it keeps its lens, targets and priority; nothing is drawn.
using UnityEngine;

namespace Cinemachine
{
    public struct LensSettings
    {
        public float FieldOfView;
        public float OrthographicSize;
        public float NearClipPlane;
        public float FarClipPlane;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public LensSettings m_Lens = new LensSettings { FieldOfView = 60f, OrthographicSize = 5f, NearClipPlane = 0.1f, FarClipPlane = 5000f };
        public Transform LookAt;
        public Transform Follow;
        public int Priority = 10;
    }
}
