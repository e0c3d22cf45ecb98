/*
 * A branded product with a reference ID, material classification, EPA registration number, a list
 * of detail entries and a read-only product type.
 */
using System;
using System.Collections.Generic;

using RallaRia.RepresentationSystem;

using RallaRia.EIC.Models.RCD.Enums;

namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface IProduct : IBrandedEntity, IReferenceID
    {
        MaterialClassification MaterialClassification { get; set; }
        String EPARegistrationNumber { get; set; }

        // Product details
        IList<IProductDetail> ProductDetails { get; set; }
        IProductType ProdType { get; }
    }
}
