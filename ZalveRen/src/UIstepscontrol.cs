/*
 * Snaps a Scrollbar to evenly spaced stops, one per child of this transform. next and prev step
 * between those stops.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIstepscontrol : MonoBehaviour
{
    public GameObject sc;
    private float scroll_pos;
    private float[] pos;
    public int posisi;

    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void next()
    {
        // pos is built in Update, so next and prev need at least one frame to have run first.
        if(posisi < pos.Length-1)
        {
            posisi = posisi +1;
            scroll_pos = pos[posisi];
        }
    }
    public void prev()
    {
        if (posisi > 0)
        {
            posisi = posisi - 1;
            scroll_pos = pos[posisi];
        }
    }
    // Update is called once per frame
    void Update()
    {
        // The stops are rebuilt every frame, so adding or removing children changes them. With 5
        // children, distance is 0.25 and the stops are 0, 0.25, 0.5, 0.75 and 1.
        pos = new float[transform.childCount];
        float distance= 1f / (pos.Length - 1f);
         
        for (int i = 0; i < pos.Length; i++)
        {
            pos[i] = distance * i;
        }


        for (int i = 0; i < pos.Length; i++)
        {
            // Each frame, the bar moves 15% of the remaining gap toward the stop whose half-width
            // window holds scroll_pos, and posisi is set to that stop.
            if (scroll_pos < pos[i] + (distance / 2) && scroll_pos > pos[i] - (distance / 2))
            {
               sc.GetComponent<Scrollbar>().value = Mathf.Lerp(sc.GetComponent<Scrollbar>().value, pos[i], 0.15f);
                posisi = i;
            }
           
           
        }
    }
}
