/*
 * Each frame, places this object at the loaded actor's center of mass, shifted by offset.
 */
using UnityEngine;
using Obi;

public class ActorCOMTransform : MonoBehaviour {

    public Vector3 offset;
    public ObiActor actor;
    public void Update()
    {
        // Only proceeds when actor is contructed
        if (actor != null && actor.isLoaded)
        {
            Vector3 localCenterOfMass;
            actor.GetMass(out localCenterOfMass);
            // The center is given in solver space, so the solver's transform converts it to world
            // space.
            transform.position = actor.solver.transform.TransformPoint(localCenterOfMass ) + offset;
        }
    }
}
