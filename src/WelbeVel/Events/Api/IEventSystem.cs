/*
 * Event bus contract where listeners register per BaseEvent subtype through a typed delegate, and
 * Raise takes any BaseEvent.
 */
namespace WelbeVel.Events.Api
{
    public delegate void EventDelegate<T>(T e) where T : BaseEvent;

    public interface IEventSystem
    {
        void AddListener<T>(EventDelegate<T> del) where T : BaseEvent;
        void RemoveListener<T>(EventDelegate<T> del) where T : BaseEvent;
        void Raise(BaseEvent e);
    }
}
