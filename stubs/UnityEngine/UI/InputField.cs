// Stand-in for UnityEngine.UI.InputField (Unity engine): text, caret and focus state; while focused it types the frame's Input.inputString.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }

        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }
        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        [SerializeField] string m_Text = "";
        [SerializeField] ContentType m_ContentType;
        [SerializeField] Text m_TextComponent;
        [SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        int m_Caret, m_Anchor;

        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public Graphic placeholder;
        public LineType lineType;
        public int characterLimit;
        public bool readOnly;
        public bool isFocused { get; private set; }

        public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; UpdateLabel(); } }
        public ContentType contentType { get { return m_ContentType; } set { m_ContentType = value; UpdateLabel(); } }

        public string text { get { return m_Text; } set { SetText(value, true); } }

        public int caretPosition { get { return m_Caret; } set { m_Caret = m_Anchor = Clamp(value); } }
        public int selectionAnchorPosition { get { return m_Anchor; } set { m_Anchor = Clamp(value); } }

        int Clamp(int pos) { return Math.Max(0, Math.Min(pos, m_Text.Length)); }

        void SetText(string value, bool sendCallback)
        {
            value = value ?? "";
            // Only the character limit applies to text set here; Unity's setter also filters the
            // value through the content type's character validation and strips line breaks from
            // single-line fields.
            if (characterLimit > 0 && value.Length > characterLimit)
                value = value.Substring(0, characterLimit);
            if (value == m_Text)
                return;
            m_Text = value;
            m_Caret = Clamp(m_Caret);
            m_Anchor = Clamp(m_Anchor);
            UpdateLabel();
            if (sendCallback)
                m_OnValueChanged.Invoke(value);
        }

        void UpdateLabel()
        {
            if (m_TextComponent != null)
                m_TextComponent.text = m_ContentType == ContentType.Password ? new string('*', m_Text.Length) : m_Text;
            if (placeholder != null)
                placeholder.enabled = m_Text.Length == 0;
        }

        // Focus comes at once (Unity waits a frame); the caret goes to the end with the whole text selected.
        public void ActivateInputField()
        {
            if (isFocused || !IsActive() || !IsInteractable())
                return;
            isFocused = true;
            m_Anchor = 0;
            m_Caret = m_Text.Length;
            if (EventSystem.current.currentSelectedGameObject != gameObject)
                EventSystem.current.SetSelectedGameObject(gameObject);
        }

        public void DeactivateInputField()
        {
            if (!isFocused)
                return;
            isFocused = false;
            m_Anchor = m_Caret;
            m_OnEndEdit.Invoke(m_Text);
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            if (eventData.button == PointerEventData.InputButton.Left)
                ActivateInputField();
        }

        // Types the characters of this frame's Input.inputString: '\b' deletes (the selection or one character), Enter ends a single line.
        protected virtual void LateUpdate()
        {
            if (!isFocused || readOnly)
                return;
            string typed = Input.inputString;
            if (string.IsNullOrEmpty(typed))
                return;
            foreach (char c in typed)
            {
                int start = Math.Min(m_Caret, m_Anchor), end = Math.Max(m_Caret, m_Anchor);
                if (c == '\b')
                {
                    if (start == end && start > 0)
                        start--;
                    Replace(start, end, "");
                }
                else if ((c == '\n' || c == '\r') && lineType != LineType.MultiLineNewline)
                {
                    DeactivateInputField();
                    return;
                }
                else if (Accepts(c, start))
                {
                    if (characterLimit <= 0 || m_Text.Length - (end - start) < characterLimit)
                        Replace(start, end, c == '\r' ? "\n" : c.ToString());
                }
            }
        }

        void Replace(int start, int end, string insert)
        {
            SetText(m_Text.Substring(0, start) + insert + m_Text.Substring(end), true);
            m_Caret = m_Anchor = Clamp(start + insert.Length);
        }

        bool Accepts(char c, int pos)
        {
            switch (m_ContentType)
            {
                case ContentType.IntegerNumber:
                    return char.IsDigit(c) || (c == '-' && pos == 0 && !m_Text.StartsWith("-"));
                case ContentType.DecimalNumber:
                    return char.IsDigit(c) || (c == '-' && pos == 0 && !m_Text.StartsWith("-")) || (c == '.' && !m_Text.Contains("."));
                case ContentType.Pin:
                    // Digits only; Unity validates Pin as an integer, so it also accepts a leading
                    // minus sign.
                    return char.IsDigit(c);
                default:
                    return !char.IsControl(c) || c == '\n' || c == '\r' || c == '\t';
            }
        }
    }
}
