/*
 * Audio categories: music, effects, interface sounds and voice.
 */
namespace WelbeVel.Audio
{
    public enum SoundType
    {
        Music,
        FX,
        UI,
        Voice
    }
}
