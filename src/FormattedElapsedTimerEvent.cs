/*
 * Event that carries the elapsed time already formatted as a string.
 */
using WelbeVel.Events.Api;

public class FormattedElapsedTimerEvent : BaseEvent
{
    public readonly string FormattedTime;

    public FormattedElapsedTimerEvent(string formattedTime)
    {
        this.FormattedTime = formattedTime;
    }
}
