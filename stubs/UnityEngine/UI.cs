// Stand-in for Unity's UI and event modules (UnityEngine.UI Image, Text, Button; UnityEngine.Events
// UnityEvent; UnityEngine.EventSystems EventTrigger). Events carry runtime listeners and the
// persistent calls the inspector would set.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        class PersistentCall { public Object target; public string method; public object argument; }
        readonly List<PersistentCall> calls = new List<PersistentCall>();

        /// <summary>A call as the inspector sets it: a method of target by name, with an optional
        /// fixed argument (else the event's own argument, if the method takes one).</summary>
        public void AddPersistentCall(Object target, string methodName, object argument = null) =>
            calls.Add(new PersistentCall { target = target, method = methodName, argument = argument });

        protected void InvokePersistent(object eventArgument)
        {
            foreach (PersistentCall call in calls.ToArray())
            {
                if (!call.target) continue;
                MethodInfo zero = null, one = null;
                foreach (MethodInfo m in call.target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
                    if (m.Name == call.method)
                    {
                        if (m.GetParameters().Length == 0) zero ??= m;
                        if (m.GetParameters().Length == 1) one ??= m;
                    }
                if (call.argument == null && zero != null) zero.Invoke(call.target, null);
                else one?.Invoke(call.target, new[] { call.argument ?? eventArgument });
            }
        }

        internal UnityEventBase CopyFor(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (PersistentCall call in calls)
                copy.calls.Add(new PersistentCall { target = (Object)Object.Remap(call.target, map), method = call.method, argument = call.argument });
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke()
        {
            InvokePersistent(null);
            foreach (UnityAction a in listeners.ToArray()) a();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0);
            foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Holds only some of Unity's trigger types, with the same numeric values.
    /// </summary>
    public enum EventTriggerType { PointerDown = 2, PointerUp = 3, PointerClick = 4, Drag = 5, BeginDrag = 13, EndDrag = 14 }

    public class BaseEventData { }

    /// <summary>
    /// Only holds the entry list here; Unity's EventTrigger also receives pointer and drag events
    /// and invokes each entry whose eventID matches, which nothing in this stub does.
    /// </summary>
    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font = new Font("Arial");
        public FontStyle fontStyle;
    }

    /// <summary>
    /// Only holds its fields here; Unity's Button invokes onClick itself on a pointer click while
    /// active and interactable, which this stub never does.
    /// </summary>
    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
