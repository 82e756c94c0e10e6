using System;
using System.Collections.Generic;
using UnityEngine;
using WelbeVel.Events.Api;

namespace WelbeVel.Events.Impl
{
    /// <summary>
    /// A component's door to the one bus that every controller shares: a raise reaches every listener
    /// of that event type, on any object. The bus needs no setup, so subclasses may skip base.Awake
    /// and base.OnEnable. Subclasses remove their listeners in their own OnDisable.
    /// </summary>
    public class EventController : MonoBehaviour, IEventSystem
    {
        private static readonly Dictionary<Type, Delegate> _listeners = new Dictionary<Type, Delegate>();

        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        public void AddListener<T>(EventDelegate<T> del) where T : BaseEvent
        {
            Delegate existing;
            _listeners.TryGetValue(typeof(T), out existing);
            _listeners[typeof(T)] = Delegate.Combine(existing, del);
        }

        public void RemoveListener<T>(EventDelegate<T> del) where T : BaseEvent
        {
            Delegate existing;
            if (_listeners.TryGetValue(typeof(T), out existing))
            {
                _listeners[typeof(T)] = Delegate.Remove(existing, del);
            }
        }

        /// <summary>
        /// Calls the listeners of the event's own type; listeners whose object was destroyed are dropped.
        /// </summary>
        public void Raise(BaseEvent e)
        {
            Delegate listeners;
            if (!_listeners.TryGetValue(e.GetType(), out listeners) || listeners == null)
            {
                return;
            }
            foreach (Delegate listener in listeners.GetInvocationList())
            {
                var owner = listener.Target as UnityEngine.Object;
                if (!ReferenceEquals(owner, null) && owner == null)
                {
                    _listeners[e.GetType()] = Delegate.Remove(_listeners[e.GetType()], listener);
                    continue;
                }
                listener.DynamicInvoke(e);
            }
        }

        public void RaiseEvent(BaseEvent e)
        {
            Raise(e);
        }
    }
}
