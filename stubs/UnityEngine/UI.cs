// Stand-in for Unity's UI components (namespace UnityEngine.UI): Text, Image, Button, Toggle,
// ToggleGroup, Slider, Scrollbar and InputField. They hold plain values; a toggle calls its
// listeners when its value changes and a toggle turned on turns the others of its group off.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Font font;
        public Color color = Color.white;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Slider : MonoBehaviour
    {
        public float value;
        public float maxValue = 1;
    }

    public class Scrollbar : MonoBehaviour
    {
        public float value;
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }

    public class ToggleGroup : MonoBehaviour
    {
        internal List<Toggle> toggles = new List<Toggle>();

        internal override void OnCloned() { toggles = new List<Toggle>(); }
    }

    public class Toggle : MonoBehaviour
    {
        public class ToggleEvent
        {
            readonly List<Action<bool>> listeners = new List<Action<bool>>();

            public void AddListener(Action<bool> listener) { listeners.Add(listener); }

            public void RemoveAllListeners() { listeners.Clear(); }

            public void Invoke(bool value)
            {
                foreach (Action<bool> listener in listeners.ToArray())
                    listener(value);
            }
        }

        bool on;
        ToggleGroup toggleGroup;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public ToggleGroup group
        {
            get { return toggleGroup; }
            set
            {
                if (toggleGroup != null)
                    toggleGroup.toggles.Remove(this);
                toggleGroup = value;
                if (value != null)
                    value.toggles.Add(this);
            }
        }

        public bool isOn
        {
            get { return on; }
            // There is no allowSwitchOff rule here, so the group's last toggle that is on can be
            // turned off. In Unity, a group without allowSwitchOff keeps that toggle on.
            set
            {
                if (on == value)
                    return;
                on = value;
                if (value && toggleGroup != null)
                    foreach (Toggle other in toggleGroup.toggles.ToArray())
                        if (other != this)
                            other.isOn = false;
                onValueChanged.Invoke(value);
            }
        }

        internal override void OnCloned()
        {
            onValueChanged = new ToggleEvent();
            ToggleGroup copiedGroup = toggleGroup;
            toggleGroup = null;
            group = copiedGroup;
        }
    }
}
