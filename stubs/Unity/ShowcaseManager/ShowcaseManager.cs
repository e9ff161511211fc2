// Stand-in of the effects showcase asset's manager: it keeps the effect selected for viewing.
using UnityEngine;

public class ShowcaseManager : MonoBehaviour
{
    public GameObject selectedEffect;
}
