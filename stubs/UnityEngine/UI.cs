// Stand-in for the Unity engine's UI, written for this project: texts, images, sliders and buttons.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic { }

    public class Slider : Behaviour
    {
        float current;
        public float minValue;
        public float maxValue = 1;
        /// <summary>When set, the handle stands at the value along the slider's height.</summary>
        public RectTransform handleRect;
        public float value
        {
            get => current;
            set
            {
                current = Math.Clamp(value, minValue, maxValue);
                if (handleRect != null) handleRect.localPosition = new Vector3(handleRect.localPosition.x, current, handleRect.localPosition.z);
            }
        }
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            List<Action> calls = new List<Action>();
            public void AddListener(Action call) => calls.Add(call);
            public void Invoke() => calls.ForEach(call => call());
        }
    }
}
