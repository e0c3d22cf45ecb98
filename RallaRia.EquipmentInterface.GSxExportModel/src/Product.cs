/*
 * Abstract product base whose GetBucketType returns typeof(Product), so every derived product
 * shares one bucket.
 */
using System;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    public abstract class Product : BaseInfo, IBucketItem
    {
        public Product() : base() { }
        public Product(int tag, string displayName, string longName):base(tag, displayName, longName) { }
   
        public Type GetBucketType()
        {
            return typeof(Product);
        }
    }
}
