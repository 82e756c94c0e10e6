/*
 * Holds the list of product assets, loaded from Resources at the path that matches SavePath and
 * FileName.
 */
using UnityEngine;

using System;

namespace WelbeVel.IAP
{
    [Serializable]
    public class IAPInfo : ScriptableObject
    {
        public const string FileName = "IAP";
        public const string SavePath = "Assets/Resources/WelbeVel/";
        public IAPProduct[] IAPProducts;

        public bool ShowDebugLogs;

        public static IAPInfo LoadIAPInfo()
        {
            return Resources.Load("WelbeVel/" + FileName, typeof(IAPInfo)) as IAPInfo;
        }

        /// <summary>
        /// Returns the first product whose ProductId equals id, or null when none match or the
        /// array is unset.
        /// </summary>
        public IAPProduct GetIAPProducts(string id)
        {
            if (IAPProducts == null)
                return null;

            return Array.Find(IAPProducts, a => a.ProductId == id);
        }
    }
}
