// Stand-in of the ArabicFixerTMPRO asset: the text given in fixedText is shown on the TextMesh Pro text
// of its object. Joining the Arabic letters into their shapes is drawing, so the text is shown as given.
using TMPro;
using UnityEngine;

public class ArabicFixerTMPRO : MonoBehaviour
{
    public string fixedText;
    string oldText;

    void Update()
    {
        if (fixedText == oldText) return;
        oldText = fixedText;
        var text = GetComponent<TMP_Text>();
        if (text != null) text.text = fixedText;
    }
}
