// Stand-in of Cinemachine's dolly cart: an object carried along a track; the test places its transform.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineDollyCart : MonoBehaviour { }
}
