using UnityEngine;
using UnityEngine.UI;

public class QuizzClick : MonoBehaviour
{
    public Image or;
    public Image or1;
    public Image or2;
    public Image or3;
    public Sprite newS;
    public Sprite oldS;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void newIm()
    {
        or.sprite = newS;
    }
    public void oldIM()
    {
        // Only or1 to or3 are reset; or keeps whatever sprite it has.
        or1.sprite = oldS;
        or2.sprite = oldS;
        or3.sprite = oldS;
    }
}
