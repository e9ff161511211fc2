/*
 * Shows gob and resets the linked timer in a single call.
 */
using UnityEngine;

public class StartTimerT : MonoBehaviour
{
    public GameObject gob;
    public TimerCount TC;
    void TimerStartt() 
    {
        gob.SetActive(true);
        TC.ResetTimer();
    }      
}
