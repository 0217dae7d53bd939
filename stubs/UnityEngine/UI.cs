// A stand-in for the Unity engine's UI, written for this game: widgets that only hold their values.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour { }

    public class Slider : Behaviour
    {
        private float current;
        public float maxValue = 1;

        // Kept within 0..maxValue.
        public float value
        {
            get => current;
            set => current = Math.Clamp(value, 0, maxValue);
        }
    }

    public class Dropdown : Behaviour
    {
        private int current;
        public Action<int> onValueChanged;

        // The listeners hear only a change.
        public int value
        {
            get => current;
            set
            {
                if (value == current)
                    return;
                current = value;
                onValueChanged?.Invoke(value);
            }
        }
    }
}
