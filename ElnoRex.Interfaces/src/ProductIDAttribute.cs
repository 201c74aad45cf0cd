/*
 * Attribute that marks a class with product identifier strings, each fixed when the attribute is
 * constructed.
 */
using System;

namespace ElnoRex.Interfaces
{
    /// <summary>
    /// AllowMultiple lets one class carry several product IDs, one attribute instance per ID.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ProductIDAttribute : Attribute
    {
        public string ProductId 
        { 
            get; private set;
        }

        public ProductIDAttribute(string productId)
        {
            ProductId = productId;
        }
    }
}
