// Stand-in of TextMesh Pro's TMP_Dropdown: keeps its options and chosen value, shows the chosen option's
// text in its caption and fires onValueChanged as the engine does (only for a new value, not while empty).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Dropdown : Selectable
    {
        [Serializable] public class DropdownEvent : UnityEvent<int> { }

        [Serializable]
        public class OptionData
        {
            public string text;
            public Sprite image;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
        }

        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        public TMP_Text captionText;
        int current;

        /// <summary>The chosen option; a player's pick sets it.</summary>
        public int value
        {
            get { return current; }
            set { Set(value, true); }
        }
        public void SetValueWithoutNotify(int input) { Set(input, false); }

        void Set(int input, bool notify)
        {
            if (input == current || options.Count == 0) return;
            current = Mathf.Clamp(input, 0, options.Count - 1);
            RefreshShownValue();
            if (notify) onValueChanged.Invoke(current);
        }

        public void AddOptions(List<string> texts)
        {
            foreach (var t in texts) options.Add(new OptionData(t));
            RefreshShownValue();
        }
        public void AddOptions(List<OptionData> data)
        {
            options.AddRange(data);
            RefreshShownValue();
        }
        public void ClearOptions()
        {
            options.Clear();
            current = 0;
            RefreshShownValue();
        }
        public void RefreshShownValue()
        {
            if (captionText != null) captionText.text = options.Count > 0 ? options[Mathf.Clamp(current, 0, options.Count - 1)].text : "";
        }
    }
}
