using System;
using System.Collections.Generic;
using System.IO;

using RallaRia.EIC.Models;
using RallaRia.EIC.ModelsImpl.Licensing;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Accumulators;
using RallaRia.Core.Util;


namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	/// <summary>
	/// This class provides access to the master setup.
	/// </summary>
	public class MasterSetup : SetupAccumulator
	{

		/// <summary>
		/// Shared with other code as the identifier of the planting cart implement type.
		/// GetOutOfBoxID returns this field for ImplementType.PlantingCart instead of a literal, so
		/// the two always match.
		/// </summary>
		public static readonly Guid PlanterImplementTypeId = new Guid("da444c99-a25f-4a8e-99b0-925b4071c601");

		/// <summary>
		/// Builds a throwaway setup file with a fresh identifier and every licensed feature turned
		/// off. It imports the embedded default setup into it, then seeds this accumulator from the
		/// result. Initialize must run after ProxyImport, because setupFile.Setup is only filled by
		/// the import.
		/// </summary>
		private MasterSetup(DisplayInfo displayInfo) {
			SetupFile setupFile = new SetupFile(
				Guid.NewGuid(),
				string.Empty,
				string.Empty,
				new FileStreamCreator(ModelUtil.CreateImportStream),
				new ExportFileStreamCreator(ModelUtil.CreateExportStream),
				new LicensedFeatures(false, false, false, false, false, false, false, false),
				displayInfo);

			// The culture passed here is fixed, so GetFileName resolves it to "setup_en". The
			// stream only needs to live for the import, and is disposed as soon as Initialize has
			// copied the setup.
			using (
				MemoryStream masterSetupSteam =
					new MemoryStream(ExtractFileBytes(GetFileName("en-US")))) {
				setupFile.ProxyImport(masterSetupSteam, false, false);
				Initialize(setupFile.Setup);
			}
		}

		/// <summary>
		/// Gets the instance of a master (out of box) setup.
		/// </summary>
		///
		/// <param name="displayInfo">
		/// Display information
		/// </param>
		///
		/// <returns>
		/// The instance of a master (out of box) setup.
		/// </returns>
		///
		public static MasterSetup GetInstance(DisplayInfo displayInfo) {
			// Every call decompresses and imports the embedded setup again. Callers that need
			// several lookups should keep the returned instance.
			return new MasterSetup(displayInfo);
		}

		/// <summary>
		/// Finds the out-of-box chemical type with the specified type.
		/// </summary>
		///
		/// <param name="type">
		/// The type of chemical type.
		/// </param>
		///
		/// <returns> The out-of-box chemical type.</returns>
		///
		public IProductType FindOutOfBoxChemicalType(Models.RCD.Enums.ChemicalType type) {
			// The identifier comes from a fixed table, so the result depends on the loaded setup
			// containing an entry with that identifier.
			return ModelUtil.FindById(ChemicalTypes, GetOutOfBoxID(type));
		}

		/// <summary>
		/// Finds the out-of-box fertilizer type with the specified type.
		/// </summary>
		///
		/// <param name="type">
		/// The type of fertilizer type.
		/// </param>
		///
		/// <returns> The out-of-box fertilizer type.</returns>
		///
		public IProductType FindOutOfBoxFertilizerType(Models.RCD.Enums.FertilizerType type) {
			return ModelUtil.FindById(FertilizerTypes, GetOutOfBoxID(type));
		}

		/// <summary>
		/// Finds the out-of-box implement type with the specified type.
		/// </summary>
		///
		/// <param name="type">
		/// The type of implement type.
		/// </param>
		///
		/// <returns> The out-of-box implement type.</returns>
		///
		public IImplementType FindOutOfBoxImplementType(ImplementType type) {
			return ModelUtil.FindById(ImplementTypes, GetOutOfBoxID(type));
		}

		/// <summary>
		/// Finds the out-of-box machine type with the specified type.
		/// </summary>
		///
		/// <param name="type">
		/// The type of machine type.
		/// </param>
		///
		/// <returns> The out-of-box machine type.</returns>
		///
		public IMachineType FindOutOfBoxMachineType(MachineType type) {
			return ModelUtil.FindById(MachineTypes, GetOutOfBoxID(type));
		}

		/// <summary>
		/// Finds the out-of-box implement model with the specified Model.
		/// </summary>
		///
		/// <param name="type">
		/// The Model of implement Model.
		/// </param>
		///
		/// <returns> The out-of-box implement Model.</returns>
		///
		public IImplementModel FindOutOfBoxImplementModel(ImplementModel type) {
			return ModelUtil.FindById(ImplementModels, GetOutOfBoxID(type));
		}

		/// <summary>
		/// Finds the out-of-box machine Model with the specified Model.
		/// </summary>
		///
		/// <param name="type">
		/// The Model of machine Model.
		/// </param>
		///
		/// <returns> The out-of-box machine Model.</returns>
		///
		public IMachineModel FindOutOfBoxMachineModel(MachineModel type) {
			return ModelUtil.FindById(MachineModels, GetOutOfBoxID(type));
		}

		/// <summary>
		/// Finds the out-of-box tillage type with the specified type.
		/// </summary>
		///
		/// <param name="type">
		/// The type of tillage type.
		/// </param>
		///
		/// <returns> The out-of-box tillage type.</returns>
		///
		public IUserDefinedTypeInstance FindOutOfBoxTillageType(TillageType type) {
			// Tillage types, tillage practices, load carts and residue management entries are
			// instances of user-defined types. They are found through FindUserDefinedTypeInstance
			// rather than a typed collection.
			return FindUserDefinedTypeInstance(GetOutOfBoxID(type));
		}

		/// <summary>
		/// Finds the out-of-box tillage practice with the specified type.
		/// </summary>
		///
		/// <param name="type">
		/// The type of tillage practice.
		/// </param>
		///
		/// <returns> The out-of-box tillage practice.</returns>
		///
		public IUserDefinedTypeInstance FindOutOfBoxTillagePractice(TillagePractice type) {
			return FindUserDefinedTypeInstance(GetOutOfBoxID(type));
		}

		/// <summary>
		/// Finds the out-of-box load cart type with the specified type.
		/// </summary>
		///
		/// <param name="type">
		/// The type of load cart type.
		/// </param>
		///
		/// <returns> The out-of-box load cart type.</returns>
		///
		public IUserDefinedTypeInstance FindOutOfBoxLoadCartType(LoadCartType type) {
			return FindUserDefinedTypeInstance(GetOutOfBoxID(type));
		}

		/// <summary>
		/// Finds the out-of-box residue management type with the specified
		/// type.
		/// </summary>
		///
		/// <param name="type">
		/// The type of residue management type.
		/// </param>
		///
		/// <returns>
		/// The out-of-box residue management type.
		/// </returns>
		///
		public IUserDefinedTypeInstance FindOutOfBoxResidueManagementType(ResidueManagementType type) {
			return FindUserDefinedTypeInstance(GetOutOfBoxID(type));
		}

		/// <summary>
		/// Finds the out-of-box chemical carrier with the specified type.
		/// </summary>
		///
		/// <param name="type">
		/// The type of chemical carrier.
		/// </param>
		///
		/// <returns> The out-of-box chemical carrier.</returns>
		///
		public IChemical FindOutOfBoxChemicalCarrier(CarrierType type) {
			return ModelUtil.FindById(Chemicals, GetOutOfBoxID(type));
		}

		/// <summary>
		/// Finds the out-of-box flag with the specified type.
		/// </summary>
		///
		/// <param name="type">
		/// The type of flag.
		/// </param>
		///
		/// <returns> The out-of-box flag.</returns>
		///
		public IFlag FindOutOfBoxFlag(Flags type) {
			// The parameter type is the Flags enum, while the first argument is the Flags
			// collection property of this setup.
			return ModelUtil.FindById(Flags, GetOutOfBoxID(type));
		}

		/// <summary>
		/// Finds the out-of-box other type.
		/// </summary>
		///
		/// <returns> The out-of-box other type.</returns>
		///
		public IUserDefinedType FindOutOfBoxOtherType() {
			// The "other" type is the shared parent for the constructed types below. It is looked
			// up by its fixed identifier, not built.
			return FindUserDefinedType(new Guid("e47b11f4-9495-4c36-a474-dd2e6558acf1"));
		}

		/// <summary>
		/// Finds the out-of-box transport type.
		/// </summary>
		///
		/// <returns> The out-of-box transport type.</returns>
		///
		public IUserDefinedType FindOutOfBoxTransportType() {
			// The transport type and the baling, conditioning, miscellaneous, mowing, scouting and
			// soil sampling types below are all parented to the "other" type. That parent is
			// looked up again on each call.
			return ConstructUserDefinedType(new Guid("f5123955-8825-489c-be90-c159e994dec9"), FindOutOfBoxOtherType());
		}

		/// <summary>
		/// Finds the out-of-box baling type.
		/// </summary>
		///
		/// <returns> The out-of-box baling type.</returns>
		///
		public IUserDefinedType FindOutOfBoxBalingType() {
			return ConstructUserDefinedType(new Guid("db972a66-da82-4bb2-998c-361d2c34f37c"), FindOutOfBoxOtherType());
		}

		/// <summary>
		/// Finds the out-of-box conditioning type.
		/// </summary>
		///
		/// <returns> The out-of-box conditioning type.</returns>
		///
		public IUserDefinedType FindOutOfBoxConditioningType() {
			return ConstructUserDefinedType(new Guid("c1e7103d-2ee2-4781-bd3c-0bc3f647905b"),
											FindOutOfBoxOtherType());
		}

		/// <summary>
		/// Finds the out-of-box miscellaneous type.
		/// </summary>
		///
		/// <returns> The out-of-box miscellaneous type.</returns>
		///
		public IUserDefinedType FindOutOfBoxMiscellaneousType() {
			return ConstructUserDefinedType(new Guid("b6326cad-3757-483f-8ade-6583f931a0ee"),
											FindOutOfBoxOtherType());
		}

		/// <summary>
		/// Finds the out-of-box mowing type.
		/// </summary>
		///
		/// <returns> The out-of-box mowing type.</returns>
		///
		public IUserDefinedType FindOutOfBoxMowingType() {
			return ConstructUserDefinedType(new Guid("f775799a-41a8-4548-81bd-b06421c509ad"), FindOutOfBoxOtherType());
		}

		/// <summary>
		/// Finds the out-of-box scouting type.
		/// </summary>
		///
		/// <returns> The out-of-box scouting type.</returns>
		///
		public IUserDefinedType FindOutOfBoxScoutingType() {
			return ConstructUserDefinedType(new Guid("84d15525-1727-414d-a7fc-87d3fb900858"), FindOutOfBoxOtherType());
		}

		/// <summary>
		/// Finds the out-of-box soil sampling type.
		/// </summary>
		///
		/// <returns> The out-of-box soil sampling type.</returns>
		///
		public IUserDefinedType FindOutOfBoxSoilSamplingType() {
			return ConstructUserDefinedType(new Guid("9b031e2d-672b-4ac1-ad2a-b4396fe2e1b1"),
											FindOutOfBoxOtherType());
		}

		/// <summary>
		/// Finds the out-of-box residue management type.
		/// </summary>
		///
		/// <returns> The out-of-box residue management type.</returns>
		///
		public IUserDefinedType FindOutOfBoxResidueManagementType(bool includeInstances) {
			// When includeInstances is true, the Instances list on the returned type is replaced
			// with a fresh list built from the ResidueManagementType enum. Any instances it held
			// before are discarded.
			var result = FindUserDefinedType(new Guid("93a85c5d-7d67-4e3f-9561-95b34fb0207d"));

			if (includeInstances) {
				result.Instances = FindOutOfBoxResidueManagementTypeInstances();
			}
			return result;
		}

		/// <summary>
		/// Finds the out-of-box load cart type.
		/// </summary>
		///
		/// <returns> The out-of-box load cart type.</returns>
		///
		public IUserDefinedType FindOutOfBoxLoadCartType(bool includeInstances) {
			// When includeInstances is true, Instances is replaced with the load cart instances
			// found for every LoadCartType value.
			var result = FindUserDefinedType(new Guid("db4f1d89-8a19-4d02-a821-1db3926502c4"));

			if (includeInstances) {
				result.Instances = FindOutOfBoxLoadCartTypeInstances();
			}
			return result;
		}

		/// <summary>
		/// Finds the out-of-box tillage practice.
		/// </summary>
		///
		/// <returns> The out-of-box tillage practice.</returns>
		///
		public IUserDefinedType FindOutOfBoxTillagePractice(bool includeInstances) {
			// When includeInstances is true, Instances is replaced with the tillage practice
			// instances found for every TillagePractice value.
			var result = FindUserDefinedType(new Guid("59af1349-f54c-456c-b8f5-6d1496bcf1c8"));

			if (includeInstances) {
				result.Instances = FindOutOfBoxTillagePracticeInstances();
			}
			return result;
		}

		/// <summary>
		/// Finds the out-of-box tillage type.
		/// </summary>
		///
		/// <returns> The out-of-box tillage type.</returns>
		///
		public IUserDefinedType FindOutOfBoxTillageType(bool includeInstances) {
			// When includeInstances is true, Instances is replaced with the tillage type instances
			// found for every TillageType value.
			var result = FindUserDefinedType(new Guid("0f592078-a596-477d-8e6a-8f12a50b7389"));

			if (includeInstances) {
				result.Instances = FindOutOfBoxTillageTypeInstances();
			}
			return result;
		}

		/// <summary>
		/// Finds the out-of-box carrier chemicals.
		/// </summary>
		///
		/// <returns> The out-of-box carrier chemicals.</returns>
		///
		public IList<IChemical> FindOutOfBoxCarrierChemicals() {
			// Lists the carrier chemicals found for every CarrierType value. An unmapped value
			// is skipped.
			return
				CreateOutOfBoxTypes(new ModelUtil.TypeCreator<CarrierType, IChemical>(FindOutOfBoxChemicalCarrier));
		}

		/// <summary>
		/// Lists the predefined implement models. It goes through the non-throwing wrapper, so
		/// ImplementModel values without a fixed identifier are left out rather than failing the
		/// call.
		/// </summary>
		public IList<IImplementModel> FindOutOfBoxImplementModels() {
			return
				CreateOutOfBoxTypes(new ModelUtil.TypeCreator<ImplementModel, IImplementModel>(FindOutOfBoxImplementModelInternal));
		}

		/// <summary>
		/// Lists the predefined machine models. An unmapped MachineModel value is skipped, as
		/// for the implement models.
		/// </summary>
		public IList<IMachineModel> FindOutOfBoxMachineModels() {
			return
				CreateOutOfBoxTypes(new ModelUtil.TypeCreator<MachineModel, IMachineModel>(FindOutOfBoxMachineModel));
		}

		/// <summary>
		/// Finds the out-of-box implement types.
		/// </summary>
		///
		/// <returns> The out-of-box implement types.</returns>
		///
		public IList<IImplementType> FindOutOfBoxImplementTypes() {
			// Lists the implement types for every ImplementType value. An ImplementType member
			// without a case in GetOutOfBoxID is skipped.
			return
				CreateOutOfBoxTypes(new ModelUtil.TypeCreator<ImplementType, IImplementType>(FindOutOfBoxImplementType));
		}

		/// <summary>
		/// Finds the out-of-box machine types.
		/// </summary>
		///
		/// <returns> The out-of-box machine types.</returns>
		///
		public IList<IMachineType> FindOutOfBoxMachineTypes() {
			// Lists the machine types for every MachineType value. An unmapped value is skipped.
			return
				CreateOutOfBoxTypes(new ModelUtil.TypeCreator<MachineType, IMachineType>(FindOutOfBoxMachineType));
		}

		/// <summary>
		/// Finds the out-of-box tillage type instances.
		/// </summary>
		///
		/// <returns>
		/// The out-of-box tillage type instances.
		/// </returns>
		///
		public IList<IUserDefinedTypeInstance> FindOutOfBoxTillageTypeInstances() {
			// Lists the tillage type instances for every TillageType value. Entries not present in
			// the setup are skipped.
			return
				CreateOutOfBoxTypes(new ModelUtil.TypeCreator<TillageType, IUserDefinedTypeInstance>(FindOutOfBoxTillageType));
		}

		/// <summary>
		/// Finds the out-of-box tillage practice instances.
		/// </summary>
		///
		/// <returns>
		/// The out-of-box tillage practice instances.
		/// </returns>
		///
		public IList<IUserDefinedTypeInstance> FindOutOfBoxTillagePracticeInstances() {
			// Lists the tillage practice instances for every TillagePractice value, including
			// NotSpecified.
			return
				CreateOutOfBoxTypes(
					new ModelUtil.TypeCreator<TillagePractice, IUserDefinedTypeInstance>(FindOutOfBoxTillagePractice));
		}

		/// <summary>
		/// Finds the out-of-box load cart type instances.
		/// </summary>
		///
		/// <returns>
		/// The out-of-box load cart type instances.
		/// </returns>
		///
		public IList<IUserDefinedTypeInstance> FindOutOfBoxLoadCartTypeInstances() {
			return
				CreateOutOfBoxTypes(new ModelUtil.TypeCreator<LoadCartType, IUserDefinedTypeInstance>(FindOutOfBoxLoadCartType));
		}

		/// <summary>
		/// Finds the out-of-box residue management type instances.
		/// </summary>
		///
		/// <returns>
		/// The out-of-box residue management type instances.
		/// </returns>
		///
		public IList<IUserDefinedTypeInstance> FindOutOfBoxResidueManagementTypeInstances() {
			// Lists the residue management instances for every ResidueManagementType value,
			// including NotSpecified, which has its own identifier.
			return
				CreateOutOfBoxTypes(
					new ModelUtil.TypeCreator<ResidueManagementType, IUserDefinedTypeInstance>(FindOutOfBoxResidueManagementType));
		}

		/// <summary>
		/// Finds the out-of-box chemical types.
		/// </summary>
		///
		public IList<IProductType> FindOutOfBoxChemicalTypes() {
			return CreateOutOfBoxTypes(new ModelUtil.TypeCreator<Models.RCD.Enums.ChemicalType, IProductType>(FindOutOfBoxChemicalType));
		}

		/// <summary>
		/// Finds the out-of-box fertilizer types.
		/// </summary>
		///
		public IList<IProductType> FindOutOfBoxFertilizerTypes() {
			return
				CreateOutOfBoxTypes(new ModelUtil.TypeCreator<Models.RCD.Enums.FertilizerType, IProductType>(FindOutOfBoxFertilizerType));
		}

		/// <summary>
		/// Finds the out-of-box flags.
		/// </summary>
		///
		public IList<IFlag> FindOutOfBoxFlags() {
			return CreateOutOfBoxTypes(new ModelUtil.TypeCreator<Flags, IFlag>(FindOutOfBoxFlag));
		}

		/// <summary>
		/// Maps a culture name to its embedded resource name. Exactly "fr-FR", "ru-RU", "pt-BR" and
		/// "es-ES" get their own file. Null, other cultures, and different casing all fall back to
		/// "setup_en", so an unknown culture never fails here.
		/// </summary>
		private static string GetFileName(string culture) {
			string str = culture;
            if (str != null)
            {
                if (!(str == "fr-FR"))
                {
                    if (!(str == "ru-RU"))
                    {
                        if (str == "pt-BR")
                        {
                            return "setup_pt";
                        }
                        if (str == "es-ES")
                        {
                            return "setup_es";
                        }
                    }
                    else
                    {
                        return "setup_ru";
                    }
                }
                else
                {
                    return "setup_fr";
                }
            }
			return "setup_en";
		}

		/// <summary>
		/// Each GetOutOfBoxID overload maps an enum value to the fixed identifier of its entry in
		/// the embedded setup. A value with no case throws NotSupportedException with the value's
		/// name. The matching FindOutOfBox... listing skips an enum member without a case.
		/// </summary>
		private static Guid GetOutOfBoxID(Models.RCD.Enums.ChemicalType type) {
			switch (type) {
				case Models.RCD.Enums.ChemicalType.Liquid:
					return new Guid("cdd99744-8a85-4215-8756-215a45a554c8");
				case Models.RCD.Enums.ChemicalType.Dry:
					return new Guid("3c6cb8e5-3416-40da-ae1f-e683a028ac0e");
				case Models.RCD.Enums.ChemicalType.Custom:
					return new Guid("7c1d277e-c1b0-4a76-94e1-ac53a630f4b1");
				case Models.RCD.Enums.ChemicalType.Solid:
					return new Guid("e443333a-e60b-4363-87f8-acc7fcd4eca5");
				case Models.RCD.Enums.ChemicalType.Fumigant:
					return new Guid("ca0687e8-8c87-4bac-8f65-20b124b82a70");
				case Models.RCD.Enums.ChemicalType.Gas:
					return new Guid("fb436e9c-2b11-43b4-8fe8-a5e69cd4bd44");
				case Models.RCD.Enums.ChemicalType.Oil:
					return new Guid("077df20c-74e9-43e4-a9fc-e3c666cae578");
				default:
					throw new NotSupportedException(type.ToString());
			}
		}

		/// <summary>
		/// Only Custom and NPK are mapped. Any other FertilizerType value throws, and
		/// FindOutOfBoxFertilizerTypes skips it.
		/// </summary>
		private static Guid GetOutOfBoxID(Models.RCD.Enums.FertilizerType type) {
			switch (type) {
				case Models.RCD.Enums.FertilizerType.Custom:
					return new Guid("fd2bfe9d-51c6-46f4-98ef-d2a02d7859ea");
				case Models.RCD.Enums.FertilizerType.NPK:
					return new Guid("eb2be46e-8876-44d4-9a05-5e2e874a8598");
				default:
					throw new NotSupportedException(type.ToString());
			}
		}

		private static Guid GetOutOfBoxID(ImplementType type) {
			switch (type) {
				case ImplementType.Auxiliary:
					return new Guid("66c0d7ae-a13f-4184-b6c8-fc33ff9cca54");
				case ImplementType.Sprayer:
					return new Guid("bc43b404-cc50-41bf-9c44-a675545f72a1");
				case ImplementType.Spreader:
					return new Guid("d3c71163-9e1f-44db-842d-6e91e2936a2e");
				case ImplementType.Mixer:
					return new Guid("242a1d81-254d-4223-bd76-abd3c330f2fc");
				case ImplementType.ExternalPackTank:
					return new Guid("643e2308-7c81-4078-9b28-af60a4c4d9d9");
				case ImplementType.ExternalPackTankSpot:
					return new Guid("c2ceac69-f304-4496-a09b-c623174524ff");
				case ImplementType.Mower:
					return new Guid("d9d1c11f-35e0-43af-84ae-696d9ea3c18b");
				case ImplementType.ModularMower:
					return new Guid("d649e05f-e784-42e8-ac90-498077d9b5dc");
				case ImplementType.EdgeMower:
					return new Guid("1e187f19-658c-4168-93fa-a1bd4cf86424");
				case ImplementType.Scythe:
					return new Guid("12feed97-18c3-430f-b20a-c0e20af914da");
				case ImplementType.RotaryMower:
					return new Guid("567d155d-8a20-4955-90d9-e1698aafacba");
				case ImplementType.Planter:
					return new Guid("f786c5c1-969d-45b6-8719-f2fba4ce1c53");
				case ImplementType.PlanterSection:
					return new Guid("247a0ada-8f4a-4cca-9a57-ffbc8ed83c26");
				case ImplementType.Baler:
					return new Guid("ae8c6cea-303d-4c42-a5ac-dfdce93ccaa6");
				case ImplementType.Conditioner:
					return new Guid("001a5c0f-6f9a-4ee9-b885-c8ec9766bb40");
				case ImplementType.Wagon:
					return new Guid("bcb321b9-521d-4761-9e64-f59816a2ab6b");
				case ImplementType.Baylage:
					return new Guid("f2fde3e1-5e6c-4fc9-94a4-4b99c3e2548e");
				// PlantingCart resolves to the public PlanterImplementTypeId constant, not to a
				// private literal.
				case ImplementType.PlantingCart:
					return PlanterImplementTypeId;
				case ImplementType.Spreader1D:
					return new Guid("80b8206e-5094-4a3b-88ea-e2f775f41ba1");
				case ImplementType.LoadCart:
					return new Guid("b46bdfd3-bea1-44b2-ba4a-3b59014ca297");
				case ImplementType.CultivatorBulkTank:
					return new Guid("42b8651c-589b-446c-8bff-a5d8056cb9f8");
				case ImplementType.CultivatorDryBulk:
					return new Guid("d2b57f21-0410-4a57-91b5-5f81c1189465");
				case ImplementType.CultivatorDryApplicator:
					return new Guid("7554e347-51f5-4656-9a00-17acb231df83");
				case ImplementType.CultivatorFertApplicator:
					return new Guid("06be888a-a8db-480f-b6cb-196418eeea68");
				case ImplementType.CultivatorCarrierSection:
					return new Guid("e28f2723-b5d8-449a-a0c2-838aa20dd292");
				case ImplementType.CultivatorCarrierTool:
					return new Guid("e09f503b-31b0-481c-8d4d-6c5bca4f33c2");
				case ImplementType.CultivatorAnhydrousAmmoniaTool:
					return new Guid("40686885-89b1-4ba6-a0ca-c64cf1c680ac");
				case ImplementType.Toolbar:
					return new Guid("5373b15d-7366-4305-ae7d-9392f05b4b08");
				case ImplementType.Tillage:
					return new Guid("c19852e3-5acd-43bd-aa6f-8e536ce55275");
				case ImplementType.Mulcher:
					return new Guid("a29fb2e7-c75d-4521-91fa-c9a4311c5f53");
				case ImplementType.Cultivator:
					return new Guid("cd805caf-9b07-4943-8ddb-4d46fe4a306a");
				case ImplementType.AgitatorBox:
					return new Guid("392661ef-7ad2-46fc-aca8-1786e2c839a0");
				case ImplementType.Piler:
					return new Guid("770a906d-84e4-4977-b444-3b6a76054152");
				default:
					throw new NotSupportedException(type.ToString());
			}
		}

		private static Guid GetOutOfBoxID(MachineType type) {
			switch (type) {
				case MachineType.Combine:
					return new Guid("4086adbf-7255-44e0-81ba-71194737fb7c");
				case MachineType.Reefer:
					return new Guid("d8dce5b0-cc8d-4c34-afac-27d93793bd86");
				case MachineType.TianDeHybrid1902GYB:
					return new Guid("574705bc-c7d5-4a07-9501-5515d02268ec");
				case MachineType.DongfangHongHybrid2002GXB:
					return new Guid("5758b5fd-f224-4344-bfae-c219631f1006");
				case MachineType.TennisCourtLinePaintingMachine:
					return new Guid("99edf0e0-4abb-42d3-9798-327439a39c38");
				case MachineType.RaisedPlant:
					return new Guid("54020ebb-def8-4f36-8a0c-6f713a3f9868");
				case MachineType.Spot:
					return new Guid("6cf945ec-9e62-4bcc-a402-41d917bd906c");
				case MachineType.GrassMachine:
					return new Guid("82115264-9385-460c-bfbe-177a59445fd9");
				case MachineType.AirSeeder:
					return new Guid("a00ac8a0-7f2f-4c5f-b156-dc8982cf9040");
				case MachineType.Tractor:
					return new Guid("502355a9-53fa-4b08-99e6-ec1f5aefab31");
				default:
					throw new NotSupportedException(type.ToString());
			}
		}

		private static Guid GetOutOfBoxID(ImplementModel type) {
			switch (type) {
				case ImplementModel.LgBd42:
					return new Guid("8fc4655d-e879-4d70-aa72-5847c61a9461");
				case ImplementModel.LgMd48:
					return new Guid("d143fca4-bad0-4281-b53e-8f93becd1230");
				case ImplementModel.RcrFst156F:
					return new Guid("7e99e14b-8929-4e6e-9c2b-19cb9d904083");
				case ImplementModel.Lgs425M:
					return new Guid("627c6389-07c4-43c4-aa5f-77bb56b36240");
				case ImplementModel.DeBd831:
					return new Guid("42e2c573-abb7-4c05-a087-b14799a7105e");
				case ImplementModel.DeSx26:
					return new Guid("f9279813-3d3a-4b66-abc6-b532cbea4076");
				case ImplementModel.RuMixer:
					return new Guid("3c6881c6-ca37-4401-a5c6-8338c0498a4e");
				case ImplementModel.RuRev5540:
					return new Guid("fd7ea714-ac04-4c07-b239-328c91634d49");
				case ImplementModel.PtBd831:
					return new Guid("28af3243-7c2b-4786-8d14-f6ead96e59fd");
				case ImplementModel.PtKnSmall:
					return new Guid("737cbe4a-a230-4767-8967-0ecb0ca8898b");
				case ImplementModel.PtRtBk:
					return new Guid("f2614536-c6b4-47db-8c5e-4c93cb64fd4a");
				case ImplementModel.PtRx600:
					return new Guid("90c0810f-f492-485b-8ce3-179a8be45fbe");
				case ImplementModel.PtSx26:
					return new Guid("0cbbe717-9ae4-4f99-bf63-80a33f5ef24d");
				case ImplementModel.PlttAf1280:
					return new Guid("fe8204d8-ab46-4a1c-a502-e6d6bf6472f7");
				case ImplementModel.PlttAf1780:
					return new Guid("d28a788e-a110-4608-8850-abed7c92d658");
				case ImplementModel.PlttOc1355:
					return new Guid("6a743d49-2438-4153-ae32-7f2ae8d06ab1");
				case ImplementModel.PmChuckchansi:
					return new Guid("f52565be-c560-468a-a30b-93e16bf4521a");
				case ImplementModel.PmXs9:
					return new Guid("bfd14398-11de-4a26-8f68-d1c0a938dab5");
				case ImplementModel.BlrBb506:
					return new Guid("248b70b4-3c2b-4051-8669-8e6fad8f7d91");
				case ImplementModel.ConditioningUnit:
					return new Guid("d071a985-9867-488b-a92b-b1c02db8f222");
				case ImplementModel.WgnBrch600:
					return new Guid("26f24d37-a51b-4658-98cb-b2ed7e514b2c");
				case ImplementModel.WgnFullCap:
					return new Guid("61d95c1e-bff3-4f57-9125-c7de3ba8399b");
				case ImplementModel.BalageBb510:
					return new Guid("3b2767ae-6eef-45d8-8002-020c6092f12b");
				case ImplementModel.Plc195L:
					return new Guid("ee235ec3-7e08-42ec-ae70-df0bcac6f505");
				case ImplementModel.Sa275Ps:
					return new Guid("af0c55c9-7a27-4ee2-91a7-4662b520c9e1");
				case ImplementModel.Sp360Hr:
					return new Guid("61543e12-ba91-460b-9907-01e8c11918a0");
				case ImplementModel.Epto1600:
					return new Guid("36b029c8-bcde-4850-818d-80471e60b03c");
				case ImplementModel.Epto3200:
					return new Guid("0885bafa-ce83-499f-b154-1487cfd758e8");
				case ImplementModel.Pc170A:
					return new Guid("bc252a49-2081-4ee9-847f-a5a54e95a2b4");
				case ImplementModel.BlrBb330:
					return new Guid("2612db4e-0c01-4ea3-a45e-777140db5824");
				case ImplementModel.BalageBb320:
					return new Guid("cd6af416-a1c4-4aa2-9620-ca3214a3b981");
				case ImplementModel.PlcPlc195B:
					return new Guid("614669b8-d7b8-463b-947f-003a3fcdcca7");
				case ImplementModel.Edge24gM:
					return new Guid("4f23ed27-7919-45fe-98c2-c35c9e12a173");
				case ImplementModel.Scythe18:
					return new Guid("3eeb3c1f-3858-435f-8386-9c40c708c74d");
				default:
					throw new NotSupportedException(type.ToString());
			}
		}

		private static Guid GetOutOfBoxID(MachineModel type) {
			switch (type) {
				case MachineModel.S700:
					return new Guid("756ab752-19c2-42f3-a65b-2d8f156d59e8");
				case MachineModel.S690:
					return new Guid("554480f4-7286-41f7-bacd-7972c7dfcdcc");
				case MachineModel.T8300:
					return new Guid("92a7fbdd-1a20-429b-a20f-05e805037707");
				case MachineModel.A6800:
					return new Guid("6eb82f27-fd70-4522-8d31-ef8181ecbb3a");
				case MachineModel.S9:
					return new Guid("c45d3063-9680-498d-93c0-85a9dfb60707");
				case MachineModel.T8:
					return new Guid("80bc222d-4dee-4bb1-897f-0af6e9ae2e9e");
				case MachineModel.S7:
					return new Guid("1eb2ef7a-74d3-42fe-9b52-afa6a88e4163");
				case MachineModel.T7:
					return new Guid("be207158-932a-4b6c-8bd7-c42954227ca4");
				case MachineModel.G1:
					return new Guid("b7812809-aa6e-4149-b7ca-5dcbd8c77caf");
				case MachineModel.TianDeHybrid1902GYB:
					return new Guid("0a96ed5a-ca67-4501-ba28-6ab6e45773cc");
				case MachineModel.DongfangHongHybrid2002GKK:
					return new Guid("05928c56-9bb3-464d-8fee-67205ded3c6b");
				case MachineModel.DongfangHongHybrid2002GXB:
					return new Guid("5c3cab35-9829-42fe-932f-5c8b3331a8e4");
				case MachineModel.TennisCourtLinePaintingMachine:
					return new Guid("54bfc1f4-d4c1-4288-a260-0d85186d9be6");
				case MachineModel.StructurePrimer:
					return new Guid("e1348933-38ac-4387-83a4-c3e216359e43");
				case MachineModel.RacingPrimerMachine:
					return new Guid("387f1c01-ecb9-4f2f-a6d1-ef40f02a200b");
				case MachineModel.RaisedPlantActuator:
					return new Guid("d7dca058-f7c6-4c4c-a606-9745a6ac1abe");
				case MachineModel.Raised1420:
					return new Guid("854a238d-3625-4c5f-bfd2-8d38f67546c5");
				case MachineModel.Raised1620:
					return new Guid("a1456823-6425-4fa6-b841-3e2c8ea69c5e");
				case MachineModel.Raised1618:
					return new Guid("d29b6028-c49c-4cc1-affb-bd36158706d1");
				case MachineModel.Scott3016:
					return new Guid("46925515-16a4-4e60-a9a2-4f8822047c51");
				case MachineModel.SpotActuator:
					return new Guid("8f85c6ac-2948-4ad0-a9e9-54b81c108234");
				case MachineModel.Sport1420:
					return new Guid("99b0a31a-914d-47e3-a461-2355c14a83da");
				case MachineModel.Sport1817:
					return new Guid("93c47b03-f2e0-499f-b7b8-1b8278fe29e1");
				default:
					throw new NotSupportedException(type.ToString());
			}
		}

		private static Guid GetOutOfBoxID(TillageType type) {
			switch (type) {
				case TillageType.Minimum:
					return new Guid("ddaf2662-df39-488d-9a40-2fec15887cd7");
				case TillageType.NoTill:
					return new Guid("6c55529d-5b4d-4e3e-b986-18cebf54f4d6");
				case TillageType.Other:
					return new Guid("842c34a2-0585-4d3d-b115-33788f0c62e8");
				case TillageType.Conventional:
					return new Guid("4e51f08c-5e52-42fb-b1b0-0732207e189a");
				default:
					throw new NotSupportedException(type.ToString());
			}
		}

		private static Guid GetOutOfBoxID(TillagePractice type) {
			switch (type) {
				case TillagePractice.Permanent:
					return new Guid("c9c74920-e920-44ea-b28b-c4c65b9b0cdc");
				case TillagePractice.Ridge:
					return new Guid("f84ce98b-564b-4dc8-98e1-7a2fc3129d0e");
				case TillagePractice.Seedbed:
					return new Guid("a0e97081-48ca-4ff5-b4d6-313fd6d849a3");
				case TillagePractice.GroundWork:
					return new Guid("248d0627-d13a-4f9c-968f-ba9ea8b5e205");
				case TillagePractice.Strip:
					return new Guid("eb1fa803-302b-464b-b133-fdc36b2c5513");
				case TillagePractice.NotSpecified:
					return new Guid("8ab0c735-dcbb-4495-bdd6-7879fcb7fe6c");
				default:
					throw new NotSupportedException(type.ToString());
			}
		}

		private static Guid GetOutOfBoxID(LoadCartType type) {
			switch (type) {
				case LoadCartType.Harvest:
					return new Guid("8bb60273-e533-422d-8709-7a90482b98c9");
				case LoadCartType.Planting:
					return new Guid("20e7565c-549e-4a6a-ba94-dd70d4e53c69");
				case LoadCartType.Fertilizer:
					return new Guid("5f79968b-5cf7-4029-bfdd-789e36608b9c");
				default:
					throw new NotSupportedException(type.ToString());
			}
		}

		private static Guid GetOutOfBoxID(ResidueManagementType type) {
			switch (type) {
				case ResidueManagementType.NotSpecified:
					return new Guid("d4765065-fc8e-4787-a222-98f120bfd51c");
				case ResidueManagementType.Residue:
					return new Guid("936bfac4-cf82-4f8c-b8cd-7fabb588dcf2");
				case ResidueManagementType.ScalpMax:
					return new Guid("03b73715-7d6f-49be-b202-77cb07c5417f");
				case ResidueManagementType.ScalpMaxRc:
					return new Guid("66bb9df6-1b66-4164-b006-a7f5c234ceee");
				default:
					throw new NotSupportedException(type.ToString());
			}
		}

		private static Guid GetOutOfBoxID(CarrierType type) {
			switch (type) {
				case CarrierType.LimeStone:
					return new Guid("44d91e7a-3409-4dfd-877a-c250305093b0");
				case CarrierType.Miscellaneous:
					return new Guid("df4c35d6-c44b-4815-bef9-1b5904b4a842");
				case CarrierType.Urea:
					return new Guid("e767c7d2-ac9e-4059-8f23-34ea76509ed2");
				case CarrierType.Rice:
					return new Guid("543a57c7-bd74-44a0-a240-8733c4d6410f");
				case CarrierType.Starter:
					return new Guid("f35b7f67-8c59-4303-bb41-28e84bee80cd");
				case CarrierType.Dry:
					return new Guid("53b03c91-d9e8-4d8e-a6dc-7e7ac43b8e87");
				case CarrierType.Advantage:
					return new Guid("fd859b30-20fa-41dc-a449-cf71ead27e99");
				default:
					throw new NotSupportedException(type.ToString());
			}
		}

		/// <summary>
		/// Only Yellow and Red are mapped. Any other Flags value throws, and FindOutOfBoxFlags
		/// skips it.
		/// </summary>
		private static Guid GetOutOfBoxID(Flags type) {
			switch (type) {
				case Models.RCD.Enums.Flags.Yellow:
					return new Guid("688c20bb-9609-4590-95c9-649ba65c06df");
				case Models.RCD.Enums.Flags.Red:
					return new Guid("186b9781-04e3-4c8a-a872-fe9fa1493914");
				default:
					throw new NotSupportedException(type.ToString());
			}
		}

		/// <summary>
		/// Looks up the type by identifier and sets its Parent on the object returned. Each call
		/// writes Parent again, so repeated calls leave the same parent in place.
		/// </summary>
		private IUserDefinedType ConstructUserDefinedType(Guid id, IUserDefinedType parent) {
			IUserDefinedType userDefinedType = FindUserDefinedType(id);
			userDefinedType.Parent = parent;
			return userDefinedType;
		}

		/// <summary>
		/// Builds one entry per value of the enum TK, in the order Enum.GetValues returns them
		/// (sorted by underlying value). Null results from the creator are dropped, so the list
		/// holds only the entries the loaded setup contains. A value that the creator refuses with
		/// NotSupportedException (one with no out-of-box identifier) is skipped too.
		/// </summary>
		private static IList<T> CreateOutOfBoxTypes<TK, T>(ModelUtil.TypeCreator<TK, T> creator) where T : class {
			List<T> tList = new List<T>();
			Array types = Enum.GetValues(typeof (TK));
			foreach (object type in types) {
				var tType = (TK) type;
				T t;
				try {
					t = creator(tType);
				} catch (NotSupportedException) {
					continue;
				}
				if (t != null) {
					tList.Add(t);
				}
			}
			return tList;
		}

		/// <summary>
		/// The resource is stored compressed. The bytes are decompressed before the import reads
		/// them, so the returned array is the plain setup data.
		/// </summary>
		private static byte[] ExtractFileBytes(string fileName) {
			var dataObject = (byte[]) Strings.ResourceManager.GetObject(fileName);
			return StreamUtil.Decompress(dataObject);
		}

		/// <summary>
		/// Wraps FindOutOfBoxImplementModel so that enum values with no fixed identifier give null
		/// instead of throwing NotSupportedException. CreateOutOfBoxTypes then skips them, and
		/// FindOutOfBoxImplementModels can enumerate every ImplementModel value.
		/// </summary>
		private IImplementModel FindOutOfBoxImplementModelInternal(ImplementModel type) {
			IImplementModel implementModel = null;
			try {
				implementModel = FindOutOfBoxImplementModel(type);
			} catch (NotSupportedException) {
			}
			return implementModel;
		}
	}
}
