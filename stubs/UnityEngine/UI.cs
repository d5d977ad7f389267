// Stand-in for UnityEngine.UI (Image, Text keep their values; nothing is drawn),
// UnityEngine.EventSystems (pointer enter/exit, sent by the frame loop from the mouse position over a
// RectTransform) and UnityEngine.Events (UnityEvent with Inspector-wired calls).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Text : Graphic
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IEventSystemHandler { }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.Events
{
    // A call wired in the Inspector: a method of a target object, found by name when invoked.
    [Serializable]
    public class PersistentCall
    {
        [SerializeField] internal Object m_Target;
        [SerializeField] internal string m_MethodName;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] List<PersistentCall> m_Calls = new List<PersistentCall>();

        // The stand-in's own: what the Inspector would wire (the target's method, by name).
        public void AddPersistentListener(Object target, string methodName) =>
            m_Calls.Add(new PersistentCall { m_Target = target, m_MethodName = methodName });

        protected void Invoke(object[] args)
        {
            foreach (var call in m_Calls.Where(c => c.m_Target))
            {
                var method = call.m_Target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .First(m => m.Name == call.m_MethodName && m.GetParameters().Length <= args.Length);
                Loop.Guard(call.m_MethodName, () => method.Invoke(call.m_Target, args.Take(method.GetParameters().Length).ToArray()));
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void Invoke() => Invoke(new object[0]);
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void Invoke(T0 arg0) => Invoke(new object[] { arg0 });
    }
}
