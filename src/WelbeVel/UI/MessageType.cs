/*
 * Message dialog kinds by button set, plus rate and buy prompts.
 */
namespace WelbeVel.UI
{
    public enum MessageType
    {
        Default,
        Ok,
        OKCANCEL,
        YESNO,
        Rate,
        Buy
    }
}
