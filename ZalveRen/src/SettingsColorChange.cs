/*
 * Switches a TextMeshPro label between white and a fixed grey of 178/255 per channel.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SettingsColorChange : MonoBehaviour
{
    private Color newColor = new Color(178f / 255f, 178f / 255f, 178f / 255f);
    public TextMeshProUGUI m_TextMeshPro;
    public void ChangeTextColor()
    {
        m_TextMeshPro.color = Color.white;
    }
    public void ChangeTextColor2()
    {
        m_TextMeshPro.color = newColor;
    }
}
