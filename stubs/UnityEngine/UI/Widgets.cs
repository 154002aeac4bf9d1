// Stand-in for UnityEngine.UI: the widgets the game reads and writes (Text, Image, Button, Toggle,
// Slider, Scrollbar, Dropdown, InputField, ScrollRect) holding their state. A widget's
// label or caption is a child Text object, made when first asked for.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;
        public Color pressedColor;
        public Color disabledColor;
    }

    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1f, 1f, 1f);

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;

        /// <summary>A widget's label: a Text on a child object of the owner, made when first asked for.</summary>
        internal static Text Label(Component owner, ref Text label, string name)
        {
            if (label == null)
            {
                GameObject child = new GameObject(name);
                child.transform.SetParent(owner.transform);
                label = child.AddComponent<Text>();
            }
            return label;
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : MonoBehaviour
    {
        /// <summary>The widget that has focus, as the UI's event system keeps it.</summary>
        public static Selectable focused;

        public bool interactable = true;
        public ColorBlock colors;

        public void Select()
        {
            focused = this;
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on;

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on != value)
                {
                    on = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        public SliderEvent onValueChanged = new SliderEvent();
        float min;
        float max = 1f;
        float current;

        /// <summary>Changing a limit clamps the value to it again, as the slider does.</summary>
        public float minValue
        {
            get { return min; }
            set
            {
                min = value;
                this.value = current;
            }
        }

        public float maxValue
        {
            get { return max; }
            set
            {
                max = value;
                this.value = current;
            }
        }

        public float value
        {
            get { return current; }
            set
            {
                // Unity's Slider also rounds here when wholeNumbers is on; this stub has no such
                // option and never rounds.
                float clamped = System.Math.Clamp(value, min, System.Math.Max(min, max));
                if (current != clamped)
                {
                    current = clamped;
                    onValueChanged.Invoke(clamped);
                }
            }
        }
    }

    public class Scrollbar : Selectable
    {
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;

            public OptionData()
            {
            }

            public OptionData(string text)
            {
                this.text = text;
            }
        }

        public class DropdownEvent : UnityEvent<int>
        {
        }

        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        Text caption;
        int current;

        public Text captionText
        {
            get { return Text.Label(this, ref caption, "Label"); }
        }

        /// <summary>The chosen option; the caption follows it.</summary>
        public int value
        {
            get { return current; }
            set
            {
                // Unity's Dropdown returns early when the value is unchanged or there are no
                // options; this stub still clamps, stores and refreshes the caption, and only the
                // callback waits for a change.
                int clamped = System.Math.Clamp(value, 0, System.Math.Max(0, options.Count - 1));
                bool changed = current != clamped;
                current = clamped;
                RefreshShownValue();
                if (changed)
                {
                    onValueChanged.Invoke(clamped);
                }
            }
        }

        public void RefreshShownValue()
        {
            captionText.text = current < options.Count ? options[current].text : "";
        }
    }

    public class InputField : Selectable
    {
        /// <summary>
        /// A plain field here: setting it neither updates textComponent nor raises an event,
        /// whereas Unity's InputField.text setter shows the new text and invokes onValueChanged.
        /// </summary>
        public string text = "";
        Text shownText;
        Text placeholderText;

        public Text textComponent
        {
            get { return Text.Label(this, ref shownText, "Text"); }
        }

        public Graphic placeholder
        {
            get { return Text.Label(this, ref placeholderText, "Placeholder"); }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        public Vector2 velocity;
    }
}
