using TMPro;
using UnityEngine;

public class UIarabic : MonoBehaviour
{
    public TextMeshProUGUI txt;
    // Start is called before the first frame update
    void Start()
    {
       
       

    }

    // Update is called once per frame
    void Update()
    {

        // Copied every frame so text changes reach the fixer; ArabicFixerTMPRO must be on txt's
        // object.
        txt.GetComponent<ArabicFixerTMPRO>().fixedText = txt.text;
    }
}
