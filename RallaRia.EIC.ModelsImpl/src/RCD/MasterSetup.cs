/*
 * Loads a built-in setup once from the byte array ModelsImpl.MasterSetup and turns enum values
 * into the matching named entries of that setup. Each public getter maps its enum to a display
 * name with a private GetName overload, then searches the matching list of the loaded setup for an
 * entry with exactly that name. Tillage, practice, load cart and residue kinds are searched among
 * the instances of all user-defined types. The single instance is built lazily under a lock, so
 * only the factory passed on the first call is used and later factory arguments are ignored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.ModelsImpl.Factories;

namespace RallaRia.EIC.ModelsImpl.RCD
{
	public class MasterSetup
	{
		/// <summary>
		/// Volatile, so a thread reading it outside the lock sees a fully assigned reference once
		/// another thread has set it.
		/// </summary>
		private static volatile MasterSetup instance;

		/// <summary>
		/// Assigned once in the constructor and read by every getter through its Setup property.
		/// </summary>
		private ISetupStream setupStream;

		/// <summary>
		/// Guards creation of the single instance in Instance.
		/// </summary>
		private static object syncRoot = new object();

		private MasterSetup(RcdModelFactory factory)
		{
			// The import must finish inside this using block, because the memory stream is
			// disposed when the block ends.
			using (MemoryStream stream = new MemoryStream(ModelsImpl.MasterSetup))
			{
				ISetup setup = factory.CreateSetup();
				// The factory must return a TargetStream here, or the cast on the next line throws
				// InvalidCastException and no instance is stored.
				setupStream = factory.CreateSetupStream(setup);
				((TargetStream)setupStream).ProxyImport(stream, false, false);
			}
		}

		/// <summary>
		/// If construction throws, instance stays null, so the next call tries again.
		/// </summary>
		public static MasterSetup Instance(RcdModelFactory factory)
		{
			if (instance == null)
			{
				lock (syncRoot)
				{
					// The second check stops two threads that both passed the outer check from
					// each building an instance.
					if (instance == null)
					{
						instance = new MasterSetup(factory);
					}
				}
			}
			return instance;
		}

		public IProductType GetChemicalType(ChemicalType type)
		{
			// Returns null when the loaded setup has no chemical type with the mapped name; an
			// enum value with no mapping throws NotSupportedException from GetName before any
			// search.
			return this.FindByName<IProductType>(setupStream.Setup.ChemicalTypes, this.GetName(type));
		}

		public IProductType GetFertilizerType(FertilizerType type)
		{
			return this.FindByName<IProductType>(setupStream.Setup.FertilizerTypes, this.GetName(type));
		}

		public IImplementType GetImplementType(ImplementType type)
		{
			return this.FindByName<IImplementType>(setupStream.Setup.ImplementTypes, this.GetName(type));
		}

		public IMachineType GetMachineType(MachineType type)
		{
			return this.FindByName<IMachineType>(setupStream.Setup.MachineTypes, this.GetName(type));
		}

		public IImplementModel GetImplementModel(ImplementModel type)
		{
			return this.FindByName<IImplementModel>(setupStream.Setup.ImplementModels, this.GetName(type));
		}

		public IMachineModel GetMachineModel(MachineModel type)
		{
			return this.FindByName<IMachineModel>(setupStream.Setup.MachineModels, this.GetName(type));
		}

		public IUserDefinedTypeInstance GetTillageType(TillageType type)
		{
			// This getter and the three after it share one search over all user-defined types, so
			// which instance they return depends only on the name, not on the kind of enum.
			return this.FindInstanceByName(setupStream.Setup.UserDefinedTypes, this.GetName(type));
		}

		public IUserDefinedTypeInstance GetTillagePractice(TillagePractice type)
		{
			return this.FindInstanceByName(setupStream.Setup.UserDefinedTypes, this.GetName(type));
		}

		public IUserDefinedTypeInstance GetLoadCartType(LoadCartType type)
		{
			return this.FindInstanceByName(setupStream.Setup.UserDefinedTypes, this.GetName(type));
		}

		public IUserDefinedTypeInstance GetResidueManagementType(ResidueManagementType type)
		{
			return this.FindInstanceByName(setupStream.Setup.UserDefinedTypes, this.GetName(type));
		}

		public IChemical GetChemicalCarrier(CarrierType type)
		{
			// Carriers are looked up in the Chemicals list, not in ChemicalTypes, so
			// CarrierType.Water finds a chemical named "Water".
			return this.FindByName<IChemical>(setupStream.Setup.Chemicals, this.GetName(type));
		}

		public IFlag GetFlag(Flags type)
		{
			return this.FindByName<IFlag>(setupStream.Setup.Flags, this.GetName(type));
		}

		/// <summary>
		/// Walks the list in order and returns the first item whose Name equals the given name,
		/// using case-sensitive ordinal string comparison. With no match it returns default(T),
		/// which is null for these interface types.
		/// </summary>
		private T FindByName<T>(IList<T> items, string name) where T : INamedEntity<Guid>
		{
			T found = default(T);
			foreach (T item in items)
			{
				if (item.Name == name)
				{
					found = item;
					break;
				}
			}
			return found;
		}

		/// <summary>
		/// Searches every instance of every user-defined type in list order and returns the first
		/// name match. If two types hold instances with the same name, the instance in the earlier
		/// type is returned.
		/// </summary>
		private IUserDefinedTypeInstance FindInstanceByName(IList<IUserDefinedType> types, string name)
		{
			foreach (IUserDefinedType userDefinedType in types)
			{
				foreach (IUserDefinedTypeInstance instanceItem in userDefinedType.Instances)
				{
					// Each instance is cast to INamedEntity<Guid> to read its Name, so an instance
					// not implementing it throws InvalidCastException.
					if (((INamedEntity<Guid>)instanceItem).Name == name)
					{
						return instanceItem;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The strings must match setup names exactly, including case and spaces; for example,
		/// ChemicalType.GrowthRegulator maps to "Growth Regulator". Any value without a case throws
		/// NotSupportedException carrying the enum's text.
		/// </summary>
		private string GetName(ChemicalType type)
		{
			return type switch
			{
				ChemicalType.Carrier => "Carrier", 
				ChemicalType.Herbicide => "Herbicide", 
				ChemicalType.Additive => "Additive", 
				ChemicalType.GrowthRegulator => "Growth Regulator", 
				ChemicalType.Insecticide => "Insecticide", 
				ChemicalType.Fungicide => "Fungicide", 
				ChemicalType.NitrogenStabilizer => "Nitrogen Stabilizer", 
				_ => throw new NotSupportedException(type.ToString()), 
			};
		}

		private string GetName(FertilizerType type)
		{
			return type switch
			{
				FertilizerType.Fertilizer => "Fertilizer", 
				FertilizerType.Manure => "Manure", 
				_ => throw new NotSupportedException(type.ToString()), 
			};
		}

		/// <summary>
		/// Some names differ from the enum members: PickupHead maps to "Pickup", PullBehind to
		/// "Pull Behind Sprayer", and NH3Applicator to "NH3 Tool".
		/// </summary>
		private string GetName(ImplementType type)
		{
			return type switch
			{
				ImplementType.CornHead => "Corn Head", 
				ImplementType.GrainDrill => "Grain Drill", 
				ImplementType.PickupHead => "Pickup", 
				ImplementType.BeltPickup => "Belt Pickup", 
				ImplementType.Scraper => "Scraper", 
				ImplementType.PullBehind => "Pull Behind Sprayer", 
				ImplementType.Boom => "Boom", 
				ImplementType.Seeder => "Seeder", 
				ImplementType.Draper => "Draper", 
				ImplementType.Other => "Other", 
				ImplementType.SpreaderLiquid => "Liquid Fert. Tool", 
				ImplementType.NH3Applicator => "NH3 Tool", 
				ImplementType.RotaryDitcher => "Rotary Ditcher", 
				ImplementType.RowDependent => "Row Dependent", 
				ImplementType.RowIndependent => "Row Independent", 
				ImplementType.RowUnits => "Row Units", 
				ImplementType.RowCrop => "Row Crop", 
				ImplementType.AirCart => "Air Cart", 
				ImplementType.DryBoxSpreader => "Dry Box Spreader", 
				ImplementType.Planter => "Planter", 
				ImplementType.Platform => "Platform", 
				ImplementType.Tillage => "Tillage", 
				_ => throw new NotSupportedException(type.ToString()), 
			};
		}

		/// <summary>
		/// "Other" also appears among implement types, but the two names never collide because each
		/// is searched in its own list.
		/// </summary>
		private string GetName(MachineType type)
		{
			return type switch
			{
				MachineType.Tractor => "Tractor", 
				MachineType.Combine => "Combine", 
				MachineType.PickupTruck => "Pickup Truck", 
				MachineType.Sprayer => "Sprayer", 
				MachineType.Other => "Other", 
				MachineType.CottonPicker => "Cotton Picker", 
				MachineType.CottonStripper => "Cotton Stripper", 
				MachineType.UtilityVehicle => "Utility Vehicle", 
				MachineType.ForageHarvestor => "Forage Harvestor", 
				_ => throw new NotSupportedException(type.ToString()), 
			};
		}

		/// <summary>
		/// Enum members carry an "n" prefix that is not part of the name, and some names add a
		/// suffix; for example, n2410 maps to "2410 Chisel Plow".
		/// </summary>
		private string GetName(ImplementModel type)
		{
			return type switch
			{
				ImplementModel.n1770NT => "1770NT", 
				ImplementModel.n2210 => "2210 Field Cult", 
				ImplementModel.DeereBauer => "Deere Bauer", 
				ImplementModel.n1790 => "1790", 
				ImplementModel.n2210LL => "2210LL Field Cult", 
				ImplementModel.n2410 => "2410 Chisel Plow", 
				ImplementModel.n2310 => "2310 Mulch Finisher", 
				ImplementModel.n637 => "637 Disk", 
				ImplementModel.DN345 => "DN345", 
				ImplementModel.n1990 => "1990", 
				_ => throw new NotSupportedException(type.ToString()), 
			};
		}

		/// <summary>
		/// Model names such as "8xxxR" and "8xxxRT" are matched as whole strings, so neither can
		/// match the other.
		/// </summary>
		private string GetName(MachineModel type)
		{
			return type switch
			{
				MachineModel.n9970 => "9970", 
				MachineModel.n7760 => "7760", 
				MachineModel.n9996 => "9996", 
				MachineModel.n7x30 => "7x30", 
				MachineModel.n9x30 => "9x30", 
				MachineModel.n8x30T => "8x30T", 
				MachineModel.n8x30 => "8x30", 
				MachineModel.n9x30T => "9x30T", 
				MachineModel.n9976 => "9976", 
				MachineModel.n9986 => "9986", 
				MachineModel.n6x30 => "6x30", 
				MachineModel.n8xxxR => "8xxxR", 
				MachineModel.n8xxxRT => "8xxxRT", 
				_ => throw new NotSupportedException(type.ToString()), 
			};
		}

		/// <summary>
		/// These names share the user-defined search with practices, cart and residue names, so
		/// they must stay distinct from them to return the intended instance.
		/// </summary>
		private string GetName(TillageType type)
		{
			return type switch
			{
				TillageType.PrimaryTillage => "Primary Tillage", 
				TillageType.SecondaryTillage => "Secondary Tillage", 
				TillageType.RotaryHoe => "Rotary Hoe", 
				TillageType.RowCropCultivation => "Row Crop Cultivation", 
				_ => throw new NotSupportedException(type.ToString()), 
			};
		}

		private string GetName(TillagePractice type)
		{
			return type switch
			{
				TillagePractice.ConventionalTill => "Conventional Till", 
				TillagePractice.ReducedTill => "Reduced Till", 
				TillagePractice.MulchTill => "Mulch Till", 
				TillagePractice.RidgeTill => "Ridge Till", 
				TillagePractice.NoTill => "No Till", 
				TillagePractice.StripTill => "Strip Till", 
				_ => throw new NotSupportedException(type.ToString()), 
			};
		}

		private string GetName(LoadCartType type)
		{
			return type switch
			{
				LoadCartType.Truck => "Truck", 
				LoadCartType.GrainCart => "Grain Cart", 
				LoadCartType.BollBuggy => "Boll Buggy", 
				_ => throw new NotSupportedException(type.ToString()), 
			};
		}

		private string GetName(ResidueManagementType type)
		{
			return type switch
			{
				ResidueManagementType.Chopped => "Chopped", 
				ResidueManagementType.Spread => "Spread", 
				ResidueManagementType.ChopAndSpread => "Chop and Spread", 
				ResidueManagementType.Windrow => "Windrow", 
				_ => throw new NotSupportedException(type.ToString()), 
			};
		}

		/// <summary>
		/// Numeric members drop their "n" prefix and gain dashes; for example, n28028UAN maps to
		/// "28-0-0 UAN" and n10340Sol to "10-34-0 Sol".
		/// </summary>
		private string GetName(CarrierType type)
		{
			return type switch
			{
				CarrierType.Water => "Water", 
				CarrierType.FarmerFertilizerLiquid => "Fertilizer (Liquid)", 
				CarrierType.FarmerFertilizerDry => "Fertilizer (Dry)", 
				CarrierType.WaterFert => "Water and Fert", 
				CarrierType.n28028UAN => "28-0-0 UAN", 
				CarrierType.n32032UAN => "32-0-0 UAN", 
				CarrierType.n10340Sol => "10-34-0 Sol", 
				_ => throw new NotSupportedException(type.ToString()), 
			};
		}

		/// <summary>
		/// Only Rocks and Weeds have names; any other value throws NotSupportedException.
		/// </summary>
		private string GetName(global::RallaRia.EIC.Models.RCD.Enums.Flags type)
		{
			return type switch
			{
				global::RallaRia.EIC.Models.RCD.Enums.Flags.Rocks => "Rocks", 
				global::RallaRia.EIC.Models.RCD.Enums.Flags.Weeds => "Weeds", 
				_ => throw new NotSupportedException(type.ToString()), 
			};
		}
	}
}
