using UnityEngine;

public class CharacterScript : MonoBehaviour
{
    public Animator characterAnimator;

    public HandInfo leftHand;
    public HandInfo rightHand;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void CastProjectile(HandInfo handUsed)
    {
        // Restarts the hand's state on layer 0 from normalized time 0, so a repeat cast replays
        // from the start.
        characterAnimator.Play(handUsed.animationName, 0, 0);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    [System.Serializable]
    public class HandInfo
    {
        public GameObject hand;
        public string animationName;
    }
}
