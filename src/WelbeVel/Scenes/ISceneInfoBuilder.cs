/*
 * A builder with a single parameterless Build step.
 */
namespace WelbeVel.Scenes
{
    public interface ISceneInfoBuilder
    {
        void Build();
    }
}
