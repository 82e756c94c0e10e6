/*
 * Event that carries a star index and asks for that star to be switched off.
 */
using WelbeVel.Events.Api;

public class DeactivateStarEvent : StarEvent
{
    public DeactivateStarEvent(int index)
        : base(index)
    {
    }
}
