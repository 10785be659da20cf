// Stand-in for Unity's UI and event classes (part of the Unity engine stand-in, see Engine.cs): the
// members that the game's scripts call. Nothing is drawn; the console player prints what they hold.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke() { foreach (UnityAction listener in listeners.ToList()) listener(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> listener in listeners.ToList()) listener(arg0); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Image : Component { }

    public class Text : Component
    {
        public string text = "";
    }

    public class GridLayoutGroup : Component
    {
        /// <summary>
        /// Starts at zero here, unlike Unity's GridLayoutGroup, whose cell size starts at 100 by
        /// 100 and which also lays out its children.
        /// </summary>
        public Vector2 cellSize;
    }

    public class Selectable : Component
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        internal override Component Copy()
        {
            Button copy = (Button)base.Copy();
            copy.onClick = new ButtonClickedEvent();
            return copy;
        }
    }

    /// <summary>Its value stays within 0 and 1; a change fires onValueChanged.</summary>
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        public SliderEvent onValueChanged = new SliderEvent();
        float current;

        public float value
        {
            get => current;
            set
            {
                // The range is fixed at 0 to 1 here, while Unity's Slider clamps to its minValue
                // and maxValue, which merely default to those numbers.
                float clamped = Math.Clamp(value, 0f, 1f);
                if (clamped == current) return;
                current = clamped;
                onValueChanged.Invoke(clamped);
            }
        }
    }

    /// <summary>Its value is an index into options; a change fires onValueChanged.</summary>
    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
        }

        public class DropdownEvent : UnityEvent<int> { }

        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        int current;

        public int value
        {
            get => current;
            set
            {
                int clamped = Math.Clamp(value, 0, Math.Max(options.Count - 1, 0));
                if (clamped == current) return;
                current = clamped;
                onValueChanged.Invoke(clamped);
            }
        }

        public void ClearOptions()
        {
            options.Clear();
            current = 0;
        }

        public void AddOptions(List<string> options) => this.options.AddRange(options.Select(option => new OptionData { text = option }));
    }
}
