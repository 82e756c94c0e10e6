namespace WelbeVel.Events.Api
{
    /// <summary>
    /// Base of every event raised through the bus; listeners register per concrete event type.
    /// </summary>
    public class BaseEvent
    {
    }
}
