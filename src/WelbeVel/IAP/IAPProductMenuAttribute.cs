using System;

namespace WelbeVel.IAP
{
    /// <summary>
    /// Names the product type that a button or product class belongs to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class IAPProductMenuAttribute : Attribute
    {
        public IAPProductMenuAttribute(Type productType)
        {
            ProductType = productType;
        }

        public Type ProductType { get; private set; }
    }
}
