/*
 * Lets an item report, through GetBucketType, the Type of its bucket.
 */
using System;

namespace RallaRia.EIC.Models.GSx.Export
{
    public interface IBucketItem
    {
        Type GetBucketType();
    }
}
