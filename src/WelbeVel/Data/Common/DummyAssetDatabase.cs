/*
 * Implements IAssetDatabase with SaveAssets and Refresh methods that do nothing when called.
 */
namespace WelbeVel.Data.Common { 
    public class DummyAssetDatabase : IAssetDatabase
    {
        public DummyAssetDatabase()
        {

        }

        public void SaveAssets()
        {
        }

        public void Refresh()
        {
        }
    }
}
