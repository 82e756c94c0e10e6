/*
 * Serialization format choices, and an asset store that can save and refresh.
 */
namespace WelbeVel.Data.Common
{
    public enum DataType
    {
        XML,
        Binary,
        JSON
    }

    public interface IAssetDatabase
    {
        void SaveAssets();
        void Refresh();
    }
}
