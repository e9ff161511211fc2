// Stand-in of TextMesh Pro (TMPro): text components keep the text they are given and draw nothing; the
// input field keeps its text and focus and fires its events.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = "";
        public virtual string text { get { return m_text; } set { m_text = value ?? ""; } }
        public float fontSize = 36f;
        public bool enableAutoSizing;
        public TextAlignmentOptions alignment;
        public FontStyles fontStyle;
        public bool isRightToLeftText;
        public float alpha { get { return color.a; } set { color = new Color(color.r, color.g, color.b, value); } }
        public void SetText(string sourceText) { text = sourceText; }
        public void SetText(string format, float arg0) { text = string.Format(format.Replace("{0}", "{0:0.##}"), arg0); }
        /// <summary>
        /// ForceMeshUpdate does nothing in this stub, while TextMesh Pro regenerates the text mesh
        /// at once.
        /// </summary>
        public void ForceMeshUpdate() { }
    }

    public class TextMeshProUGUI : TMP_Text { }
    public class TextMeshPro : TMP_Text { }

    public enum TextAlignmentOptions { TopLeft = 257, Top = 258, TopRight = 260, Left = 513, Center = 514, Right = 516, BottomLeft = 1025, Bottom = 1026, BottomRight = 1028 }
    [Flags] public enum FontStyles { Normal = 0, Bold = 1, Italic = 2, Underline = 4, LowerCase = 8, UpperCase = 16 }

    public class TMP_InputField : Selectable
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class SelectionEvent : UnityEvent<string> { }
        static TMP_InputField focused;

        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();
        public SubmitEvent onSubmit = new SubmitEvent();
        public SelectionEvent onSelect = new SelectionEvent();
        public SelectionEvent onDeselect = new SelectionEvent();
        public TMP_Text textComponent;
        public Graphic placeholder;
        public ContentType contentType;
        public int characterLimit;
        public bool readOnly;
        string current = "";

        public string text
        {
            get { return current; }
            set
            {
                string v = value ?? "";
                if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
                if (v == current) return;
                current = v;
                if (textComponent != null) textComponent.text = v;
                onValueChanged.Invoke(v);
            }
        }
        /// <summary>
        /// Unlike TextMesh Pro, which updates the shown text and only skips onValueChanged, this
        /// stub stores the value without copying it to textComponent.
        /// </summary>
        public void SetTextWithoutNotify(string value) { current = value ?? ""; }
        public bool isFocused { get { return focused == this; } }

        public override void Select()
        {
            base.Select();
            if (focused != null && focused != this) focused.DeactivateInputField();
            focused = this;
            onSelect.Invoke(current);
        }
        public void ActivateInputField() { if (focused != this) Select(); }
        public void DeactivateInputField()
        {
            if (focused != this) return;
            focused = null;
            onDeselect.Invoke(current);
        }
        /// <summary>A player types into the field and leaves it: the text changes, then onEndEdit fires.</summary>
        public void Type(string value)
        {
            Select();
            text = value;
            DeactivateInputField();
            onEndEdit.Invoke(current);
        }
    }
}
