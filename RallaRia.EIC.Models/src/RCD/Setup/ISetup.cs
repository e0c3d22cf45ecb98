/*
 * The root setup catalog: one list per kind of setup entity, with finders that look up an entry by
 * Guid and by name, and for a few kinds by another key. Crops are found by an Int32 ID instead of
 * a Guid. Crop varieties, job tasks and user-defined type instances have finders but no list
 * property in this interface. Products and ProductTypes are get-only, while the other lists can be
 * replaced by assignment.
 */
using System;
using System.Collections.Generic;

using RallaRia.EIC.Models.RCD.Enums;

using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface ISetup
    {
        /// <summary>
        /// Get-only: the licensed features can be read but not replaced through this interface.
        /// </summary>
        ILicensedFeatures LicensedFeatures
        {
            get;
        }

        IList<IBrand> Brands { get; set; }
        /// <summary>
        /// Brands, like most kinds below, have a pair of finders: one by Guid and one by name.
        /// </summary>
        IBrand FindBrand(Guid id);
        IBrand FindBrand(String name);

        IList<IChemical> Chemicals { get; set; }
        IChemical FindChemical(Guid id);
        IChemical FindChemical(String name);

        IList<IProductType> ChemicalTypes { get; set; }
        IProductType FindChemicalType(Guid id);
        IProductType FindChemicalType(String name);

        IList<IClient> Clients { get; set; }
        IClient FindClient(Guid id);
        IClient FindClient(String name);

        IList<ICrop> Crops { get; set; }
        ICrop FindCrop(Int32 id);
        ICrop FindCrop(String name);
        /// <summary>
        /// Finds a crop from a variety instead of from a key.
        /// </summary>
        ICrop FindCrop(ICropVariety variety);

        /// <summary>
        /// Varieties can be found here even though this interface keeps no variety list.
        /// </summary>
        ICropVariety FindCropVariety(Guid id);
        ICropVariety FindCropVariety(String name);

        IList<IFarm> Farms { get; set; }
        IFarm FindFarm(Guid id);
        IFarm FindFarm(String name);

        IList<IFertilizer> Fertilizers { get; set; }
        IFertilizer FindFertilizer(Guid id);
        IFertilizer FindFertilizer(String name);

        IList<IProductType> FertilizerTypes { get; set; }
        IProductType FindFertilizerType(Guid id);
        IProductType FindFertilizerType(String name);

        IList<IField> Fields { get; set; }
        IField FindField(Guid id);
        IField FindField(String name);

        IList<IFlag> Flags { get; set; }
        IFlag FindFlag(Guid id);
        IFlag FindFlag(String name);

        IList<IImplement> Implements { get; set; }
        IImplement FindImplement(Guid id);
        IImplement FindImplement(String name);

        IList<IImplementModel> ImplementModels { get; set; }
        IImplementModel FindImplementModel(Guid id);
        IImplementModel FindImplementModel(String name);

        IList<IImplementType> ImplementTypes { get; set; }
        IImplementType FindImplementType(Guid id);
        IImplementType FindImplementType(String name);

        IList<IJob> Jobs { get; set; }
        IJob FindJob(Guid id);
        IJob FindJob(String name);

        /// <summary>
        /// Job tasks are found directly here, while each job reaches its own task through
        /// IJob.Task.
        /// </summary>
        IJobTask FindJobTask(Guid id);
        IJobTask FindJobTask(String name);

        IList<IMachine> Machines { get; set; }
        IMachine FindMachine(Guid id);
        IMachine FindMachine(String name);

        IList<IMachineModel> MachineModels { get; set; }
        IMachineModel FindMachineModel(Guid id);
        IMachineModel FindMachineModel(String name);

        IList<IMachineType> MachineTypes { get; set; }
        IMachineType FindMachineType(Guid id);
        IMachineType FindMachineType(String name);

        IList<IOperator> Operators { get; set; }
        IOperator FindOperator(Guid id);
        IOperator FindOperator(String name);

        /// <summary>
        /// Get-only, unlike most lists here: the list reference cannot be reassigned through this
        /// interface.
        /// </summary>
        IList<IProduct> Products { get; }
        IProduct FindProduct(Guid id);
        IProduct FindProduct(String name);

        /// <summary>
        /// Also get-only, like Products.
        /// </summary>
        IList<IProductType> ProductTypes { get;  }
        IProductType FindProductType(Guid id);
        IProductType FindProductType(String name);

        IList<IProductMix> ProductMixes { get; set; }
        IProductMix FindProductMix(Guid id);
        IProductMix FindProductMix(String name);

        IList<ISequence> Sequences { get; set; }
        ISequence FindSequence(Guid id);
        ISequence FindSequence(String name);

        IList<ITask> Tasks { get; set; }
        ITask FindTask(Guid id);
        ITask FindTask(String name);
        
        IList<IUserDefinedType> UserDefinedTypes { get; set; }
        IUserDefinedType FindUserDefinedType(Guid id);
        IUserDefinedType FindUserDefinedType(String name);
        /// <summary>
        /// Finds a type from one of its instances rather than from a key.
        /// </summary>
        IUserDefinedType FindUserDefinedType(IUserDefinedTypeInstance instance);

        /// <summary>
        /// Instances have no list here; each IUserDefinedType holds its own in Instances.
        /// </summary>
        IUserDefinedTypeInstance FindUserDefinedTypeInstance(Guid id);
        IUserDefinedTypeInstance FindUserDefinedTypeInstance(String name);

        IList<IProductDetail> ProductDetails { get; set; }
        /// <summary>
        /// Takes name, type and value together; details have no Guid finder.
        /// </summary>
        IProductDetail FindProductDetail(String name, ProductDetailType type, VariableNumber value);

        IList<ITankFillCalculatorMix> TankMixes { get; set; }
        /// <summary>
        /// Tank mixes can be found only by Guid; there is no name finder.
        /// </summary>
        ITankFillCalculatorMix FindTankMix(Guid id);
    }
}
