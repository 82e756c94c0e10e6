/*
 * Event that carries a star index and asks for that star to be switched on.
 */
using WelbeVel.Events.Api;

public class ActivateStarEvent : StarEvent
{
    public ActivateStarEvent(int index)
        : base(index)
    {
    }
}
