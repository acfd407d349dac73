// A plain stand-in for the Unity engine: the UI controls and the persistent events that wire a
// control to a script's method.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    // One persistent listener: a target object and the name of its method. Instantiate points the
    // target at the copy's own script.
    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] internal Object target;
        [SerializeField] internal string method;

        internal void Call(object arg)
        {
            if (target) Engine.Call(target, method, arg);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void Invoke() => Call(null);
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void Invoke(T0 arg0) => Call(arg0);
    }
}

namespace UnityEditor.Events
{
    using UnityEngine.Events;

    public static class UnityEventTools
    {
        public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call) => Wire(unityEvent, call);

        public static void AddPersistentListener<T0>(UnityEvent<T0> unityEvent, UnityAction<T0> call) => Wire(unityEvent, call);

        /// <summary>
        /// Overwrites the event's one target and method, where Unity adds another persistent
        /// listener to those already there.
        /// </summary>
        static void Wire(UnityEventBase unityEvent, Delegate call)
        {
            unityEvent.target = (UnityEngine.Object)call.Target;
            unityEvent.method = call.Method.Name;
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        [SerializeField] float fill = 1;

        public Color color = new Color(1, 1, 1, 1);
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    // A control whose value changes, by a click or by a script, calls the method wired to it.
    public class Toggle : Selectable
    {
        [SerializeField] bool on;

        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        [SerializeField] float current;

        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get => current;
            set
            {
                var v = Mathf.Clamp01(value);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public string text;
        }

        [SerializeField] int current;

        public List<OptionData> options = new List<OptionData>();
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();

        public int value
        {
            get => current;
            set
            {
                var v = Math.Max(0, Math.Min(value, options.Count - 1));
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }

        public void ClearOptions()
        {
            options.Clear();
            current = 0;
        }

        public void AddOptions(List<string> list) => options.AddRange(list.Select(t => new OptionData { text = t }));

        /// <summary>
        /// Does nothing here; Unity updates the caption to show the selected option.
        /// </summary>
        public void RefreshShownValue() { }
    }
}
