// Stand-in for UnityEngine.UI and UnityEngine.Events: Graphic, Text, Image, Button, Dropdown, InputField
// and UnityEvent. Nothing is drawn: the host's `tree` prints their state.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T>(T arg);
    public class UnityEvent
    {
        readonly List<UnityAction> m_calls = new List<UnityAction>();
        public void AddListener(UnityAction a) => m_calls.Add(a);
        public void RemoveListener(UnityAction a) => m_calls.Remove(a);
        public void RemoveAllListeners() => m_calls.Clear();
        public void Invoke() { foreach (var a in m_calls.ToArray()) a(); }
    }
    public class UnityEvent<T>
    {
        readonly List<UnityAction<T>> m_calls = new List<UnityAction<T>>();
        public void AddListener(UnityAction<T> a) => m_calls.Add(a);
        public void RemoveAllListeners() => m_calls.Clear();
        public void Invoke(T v) { foreach (var a in m_calls.ToArray()) a(v); }
    }
}

namespace UnityEngine.UI
{
    public partial class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public partial class Text : Graphic
    {
        string m_text = "";
        UnityAction m_dirty;
        public int fontSize = 14;
        public TextAnchor alignment;
        public string text
        {
            get => m_text;
            set { if (m_text == value) return; m_text = value ?? ""; m_dirty?.Invoke(); }
        }
        public void RegisterDirtyVerticesCallback(UnityAction a) => m_dirty += a;
        public float preferredWidth => m_text.Length * fontSize;
        public float preferredHeight => fontSize * 1.2f;
    }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public partial class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public bool preserveAspect;
        public void SetNativeSize() { }
    }

    public partial class Selectable : Behaviour
    {
        public bool interactable = true;
        public Image image => GetComponent<Image>();
        public Graphic targetGraphic => image;
    }

    public partial class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public partial class Dropdown : Selectable
    {
        public class OptionData { public string text; public Sprite image; public OptionData(string t) { text = t; } public OptionData() { } }
        public class DropdownEvent : UnityEvent<int> { }
        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        int m_value;
        public Text captionText => transform.Find("Label").GetComponent<Text>();
        public int value
        {
            get => m_value;
            set
            {
                if (options.Count > 0) value = Mathf.Clamp(value, 0, options.Count - 1);
                if (m_value == value) return;
                m_value = value;
                RefreshShownValue();
                onValueChanged.Invoke(value);
            }
        }
        public void RefreshShownValue() { if (m_value < options.Count) captionText.text = options[m_value].text; }
        public void AddOptions(List<string> o) { o.ForEach(s => options.Add(new OptionData(s))); RefreshShownValue(); }
        public void ClearOptions() => options.Clear();
    }

    public partial class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit = new SubmitEvent();
        public Text textComponent => transform.Find("Text").GetComponent<Text>();
        public string text { get => textComponent.text; set => textComponent.text = value; }
    }
}
