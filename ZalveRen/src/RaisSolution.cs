/*
 * Grows this object's scale from zero to a fixed size to show liquid rising, starting once
 * TimeToStart seconds of fill time have passed.
 */
using UnityEngine;

public class RaisSolution : MonoBehaviour
{
    [SerializeField]
    private float TimeToStart=1f;
    private float timeCounter = 0;
    private float FillAmount;

    private const float X_SCALE = 79.90419f;
    private const float Y_SCALE = 8.596501f;
    private const float Z_SCALE = 79.90417f;

    public bool StartFill { get; set; }
    // Start is called before the first frame update
    void Start()
    {
        StartFill = true;
        EmpetySolution();
        FillAmount = 0;
    }

    private void FixedUpdate()
    {
        if (StartFill == false)
            return;

        timeCounter += Time.deltaTime;
        if (timeCounter < TimeToStart)
            return;
        
        if(gameObject.transform.localScale.y < Y_SCALE)
        {
            // FillAmount grows each step and the whole of it is added to y, so the rise speeds up.
            // With a 0.02-second fixed step, y gains 0.002, then 0.004, and so on, passing Y_SCALE
            // after 93 steps, about 1.9 seconds.
            FillAmount += Time.deltaTime * 0.1f;
            transform.localScale = new Vector3(X_SCALE, gameObject.transform.localScale.y, Z_SCALE);

            gameObject.transform.localScale += new Vector3(0, FillAmount, 0);
        }
    }

    public void EmpetySolution()
    {
        // timeCounter is not reset here, so a later fill starts without the delay.
        gameObject.transform.localScale = new Vector3(0, 0, 0);
        FillAmount = 0;
    }

}
