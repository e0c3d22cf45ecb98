/*
 * Declares the enumerations the GSx import model uses for data types, map features, assignment
 * targets and field conditions. Members without explicit values number from 0 in order, and
 * several types reserve a sentinel outside their normal range, such as NoType = 999, Unk = -1 or
 * None = -1.
 */
using System;
using RallaRia.EquipmentInterface.GSxProviderCommon;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EquipmentInterface.GSxImportModel
{
	/// <summary>
	/// on is 0 and off is 1, so a default FixRate is on.
	/// </summary>
	public enum FixRate
	{
		on,
		off
	}

	public enum PressureDataType
	{
		Liquid = 0,
		Air = 1,
		Vacuum = 2,
		NoType = 999
	}

    public enum HarvestDataType
    {
        Mass = 0,
        Moisture = 1,
        Protein = 2,
        NoType = 999
    }



        	/// <summary>
        	/// Values come in numbered blocks, 1 to 7, 21 to 23 and 41 to 44, each followed by an
        	/// Other entry at 20, 40 or 60; Unk is -1 and sits outside every block.
        	/// </summary>
        	public enum FeatureType 
		{	GrassWaterWay = 1,
			Water  = 2,
			WetArea = 3,
			Trees = 4, 
			Rocks = 5, 
			Terrace = 6, 
			Cliff = 7,
			OtherExclude = 20, 
			DrainTile = 21, 
			PowerLine = 22,
			BuriedPipeLine = 23,
			OtherLine = 40,
			CenterPivot = 41,
			Well = 42, 
			TileDrain = 43, 
			Rock = 44, 
		OtherPoint = 60, 
			Unk= -1
		};

	public enum RecordControlType
	{
		MtlFlow,
		Header
	}

	public enum AssignEntity
	{
		Carrier = 0, 
		Destination = 1, 
		Farm = 2, 
		Field = 3, 
		Implement = 4, 
		Machine = 5, 
		ModuleID = 6, 
		Operator = 7, 
		Product = 8, 
		TankMix = 9, 
		Task = 10, 
		Tillage = 11, 
		Type = 12, 
		Other = 13
	}

    public enum TillageType
    {
        Undefined = 0,
        NoTillStripTill = 1,
        RidgeTill = 2,
        MulchTill = 3,
        ReducedTill = 4,
        Conventional = 5
    }

    public enum ApplicationMethod
    {
        Broadcast = 0,
        Row = 1,
        Drilled = 2
    }

    public enum SoilMoisture
    {
        Undefined = 0,
        Dry = 1,
        Wet = 2,
        Cloddy = 3,
        Muddy = 4,
        Frozen = 5
    }

    public enum ResidueType
    {
        Undefined = 0,
        Chop = 1,
        Spread = 2,
        ChopAndSpread = 3,
        Windrow = 4
    }

    public enum LoadExtent
    {
        Truck = 0,
        Tank = 1,
        Field = 2
    }

    public enum Sky
    {
        Sunny = 0,
        Cloudy = 1,
        PartlyCloudy = 2,
        Rain = 3,
        Snow = 4
    }

    public enum Source
    {
        Field = 0,
        GarviRen = 1
    }

    /// <summary>
    /// Y is 0, so an unset Treated value reads as Y rather than U.
    /// </summary>
    public enum Treated
    {
        Y = 0,
        N = 1,
        U = 2
    }

    public enum AssignType
    {
		None=-1,
        Fertilizer = 0,
        Implement = 1,
        Machine = 2,
        Other = 3,
		Pest = 4,
		Pesticide = 5
    }



    public enum ShapeType
    {
        Include = 0,
        Exclude = 1,
        Line = 2,
        Point = 3
    }
}
