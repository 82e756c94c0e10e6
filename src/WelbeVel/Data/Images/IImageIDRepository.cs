/*
 * Sprite locations keyed by string, with an extra Add that takes the key explicitly.
 */
using WelbeVel.Data.Common;

namespace WelbeVel.Data.Images
{
    public interface IImageIDRepository : IRepository<ISpriteLocation, string>
    {
        void Add(string key, ISpriteLocation objectToAdd);
    }
}
