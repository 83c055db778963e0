// Stand-in for Unity's UI (UnityEngine.UI): the widgets hold their values as plain state.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        float fill = 1;
        /// <summary>Clamped to 0..1.</summary>
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
    }

    public class Button : Component
    {
        public bool interactable = true;
    }

    public class Slider : Component
    {
        float current;
        /// <summary>Clamped to 0..1.</summary>
        public float value { get => current; set => current = Math.Clamp(value, 0f, 1f); }
    }
}
