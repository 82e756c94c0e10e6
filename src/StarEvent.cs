/*
 * Base class for star events; it holds the star index in a public, mutable field.
 */
using WelbeVel.Events.Api;

public class StarEvent : BaseEvent
{
    public int Index;

    public StarEvent(int index)
    {
        this.Index = index;
    }
}
