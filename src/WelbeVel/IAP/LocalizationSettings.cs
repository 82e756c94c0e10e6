/*
 * Flags that choose the store-localized title, price and description over inspector values; each
 * defaults to true.
 */
namespace WelbeVel.IAP
{
    [System.Serializable]
        public class LocalizationSettings
        {
            public bool UseLocalizedTitel = true;
            public bool UseLocalizedPrice = true;
            public bool UseLocalizedDescription = true;
        }
}
