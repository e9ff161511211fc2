// Stand-in of the Obi physics asset's actor and solver: an actor is loaded once it stands under a solver
// and holds particles; GetMass gives their total mass and centre of mass in the solver's space.
using UnityEngine;

namespace Obi
{
    public class ObiSolver : MonoBehaviour { }

    public class ObiActor : MonoBehaviour
    {
        /// <summary>The particles as the blueprint loads them: positions in the solver's space, and masses.</summary>
        public Vector3[] particlePositions = new Vector3[0];
        public float[] particleMasses = new float[0];

        public ObiSolver solver { get { return GetComponentInParent<ObiSolver>(); } }
        public bool isLoaded { get { return solver != null && particlePositions.Length > 0; } }

        public float GetMass(out Vector3 com)
        {
            float mass = 0f;
            com = Vector3.zero;
            for (int i = 0; i < particlePositions.Length; i++)
            {
                mass += particleMasses[i];
                com += particlePositions[i] * particleMasses[i];
            }
            if (mass > 0f) com /= mass;
            return mass;
        }
    }
}
