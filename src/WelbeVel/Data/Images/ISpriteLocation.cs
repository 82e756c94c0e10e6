/*
 * Names a sprite by atlas and sprite name, read as properties and set through methods.
 */
namespace WelbeVel.Data.Images
{
    public interface ISpriteLocation
    {
        string AtlasName { get; }
        string SpriteName { get; }

        void SetAtlasName(string atlasName);
        void SetSpriteName(string spriteName);
    }
}
