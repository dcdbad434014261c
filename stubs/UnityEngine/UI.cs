// Stand-in for UnityEngine.UI and UnityEngine.Events: Graphic, Text, Image, Button, Dropdown, InputField
// and UnityEvent. Nothing is drawn: the host's `tree` prints their state.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public class UnityEvent
    {
        readonly List<UnityAction> m_calls = new List<UnityAction>();
        public void AddListener(UnityAction a) => m_calls.Add(a);
        public void Invoke() { foreach (var a in m_calls.ToArray()) a(); }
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
        public string text
        {
            get => m_text;
            set { if (m_text == value) return; m_text = value ?? ""; m_dirty?.Invoke(); }
        }
        public void RegisterDirtyVerticesCallback(UnityAction a) => m_dirty += a;
    }

    public partial class Image : Graphic
    {
        public Sprite sprite;
    }

    public partial class Selectable : Behaviour
    {
        public bool interactable = true;
        public Image image => GetComponent<Image>();
    }

    public partial class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public partial class Dropdown : Selectable
    {
        public int value;
        /// <summary>
        /// Looks up or creates a child named Label; in Unity captionText is an assigned reference
        /// that can be null.
        /// </summary>
        public Text captionText => transform.Find("Label").GetComponent<Text>();
    }

    public partial class InputField : Selectable
    {
        public Text textComponent => transform.Find("Text").GetComponent<Text>();
        public string text { get => textComponent.text; set => textComponent.text = value; }
    }
}
