// Stand-in for the game engine's events and UI (namespaces UnityEngine.Events, UnityEngine.UI and
// UnityEngine.EventSystems): events with runtime and persistent listeners, and UI components that
// keep what a person would see. Nothing is drawn; the host presses buttons and types text.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// Persistent listeners, those a scene's inspector sets, come first and stay when the
    /// runtime listeners are removed.
    /// </summary>
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> calls = new List<Delegate>();
        private int persistent;

        public int GetPersistentEventCount() => persistent;
        public void RemoveAllListeners() => calls.RemoveRange(persistent, calls.Count - persistent);

        internal void Add(Delegate call, bool isPersistent)
        {
            if (isPersistent) calls.Insert(persistent++, call);
            else calls.Add(call);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call, false);
        public void AddPersistentListener(UnityAction call) => Add(call, true);

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray()) call();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call, false);
        public void AddPersistentListener(UnityAction<T0> call) => Add(call, true);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }

    /// <summary>
    /// Setting isOn to a new value invokes onValueChanged.
    /// </summary>
    public class Toggle : Selectable
    {
        private bool on;

        public ToggleEvent onValueChanged = new ToggleEvent();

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

        public class ToggleEvent : UnityEvent<bool>
        {
        }
    }

    public class InputField : Selectable
    {
        public string text = "";
        public SubmitEvent onEndEdit = new SubmitEvent();

        public class SubmitEvent : UnityEvent<string>
        {
        }
    }
}
