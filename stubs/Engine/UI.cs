// Stand-in for Unity's engine (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): UI state, UnityEvent, pointer handlers.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    // An inspector wiring: methodName on target, given argument when set (Unity's object argument).
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public Object argument;

        internal void Invoke(object[] dynamicArgs)
        {
            if (target == null) return;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            object[] args = argument != null ? new object[] { argument } : dynamicArgs;
            foreach (object[] tried in new[] { args, new object[0] })
                for (Type type = target.GetType(); type != null; type = type.BaseType)
                    foreach (MethodInfo method in type.GetMethods(flags | BindingFlags.DeclaredOnly))
                        if (method.Name == methodName && Fits(method.GetParameters(), tried))
                        {
                            // Parameters past the given ones are optional: they take their defaults.
                            method.Invoke(target, Pad(method.GetParameters(), tried));
                            return;
                        }
            throw new MissingMethodException(target.GetType().Name, methodName);
        }

        static bool Fits(ParameterInfo[] parameters, object[] args)
        {
            if (parameters.Length < args.Length || (parameters.Length > args.Length && !parameters[args.Length].IsOptional)) return false;
            for (int i = 0; i < args.Length; i++)
                if (args[i] != null ? !parameters[i].ParameterType.IsInstanceOfType(args[i]) : parameters[i].ParameterType.IsValueType)
                    return false;
            return true;
        }

        static object[] Pad(ParameterInfo[] parameters, object[] args)
        {
            var full = new object[parameters.Length];
            for (int i = 0; i < full.Length; i++) full[i] = i < args.Length ? args[i] : parameters[i].DefaultValue;
            return full;
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] List<PersistentCall> persistentCalls = new List<PersistentCall>();

        // Host side: Unity's inspector wiring of this event.
        public void AddPersistentListener(Object target, string methodName, Object argument = null) =>
            (persistentCalls ??= new List<PersistentCall>()).Add(new PersistentCall { target = target, methodName = methodName, argument = argument });

        protected void InvokePersistent(object[] args)
        {
            if (persistentCalls == null) return;
            foreach (PersistentCall call in persistentCalls.ToArray()) call.Invoke(args);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> listeners;

        public void AddListener(UnityAction call) => (listeners ??= new List<UnityAction>()).Add(call);

        public void Invoke()
        {
            InvokePersistent(new object[0]);
            if (listeners == null) return;
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        /// <summary>
        /// Only inspector-wired calls run; this stub has no runtime listeners, which Unity's
        /// UnityEvent&lt;T0&gt; accepts through AddListener.
        /// </summary>
        public void Invoke(T0 arg0) => InvokePersistent(new object[] { arg0 });
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform => transform as RectTransform;

        public virtual void SetNativeSize()
        {
        }
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        [SerializeField] float m_FillAmount = 1f;

        public float fillAmount
        {
            get => m_FillAmount;
            set => m_FillAmount = Mathf.Clamp01(value);
        }

        public override void SetNativeSize()
        {
            if (sprite == null) return;
            rectTransform.anchorMax = rectTransform.anchorMin;
            rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] bool m_IsOn;

        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class LayoutElement : MonoBehaviour
    {
        public float minWidth = -1f;
    }
}
