/*
 * Holds one assignment record: an entity kind, a type kind, an integer ID and a name. It can also
 * turn free-text entity and type names into those enums. The string constructor runs both parsers.
 * They match whole names case-insensitively under the invariant culture. Unmatched text falls back
 * to Other for entities and None for types. The Entity and Type setters also raise a matching
 * Specified flag. A default-constructed Assign therefore reports both as unspecified, while either
 * other constructor marks both as specified.
 */
namespace RallaRia.EquipmentInterface.GSxImportModel
{
	using System;
    using Exceptions;
    using System.Globalization;

    /// <summary>
    /// Fertilizer is explicitly 0, so an unassigned _type reads as Fertilizer rather than None;
    /// check TypeSpecified to tell a real Fertilizer from an unset value.
    /// </summary>
    public enum AssignType
    {
        Fertilizer = 0,
        Implement,
        Machine,
        None,
        Other,
        Pest,
        Pesticide,
    }

	/// <summary>
	/// Carrier is 0, so an unassigned _entity reads as Carrier; EntitySpecified is what tells a set
	/// value apart.
	/// </summary>
	public enum AssignEntity
    {
        Carrier = 0,
        Destination,
        Farm,
        Field,
        Implement,
        Machine,
        Operator,
        Product,
        Tank,
        Task,
        TankMix,
        Tillage,
        Type,
        Other
    }

	public class Assign
    {
		private AssignEntity _entity;
		/// <summary>
		/// Only the Entity setter raises this flag, and nothing lowers it again.
		/// </summary>
		private bool _entitySpecified;
        private AssignType _type;
        private bool _typeSpecified;
        private int _id;
        private string _name;

		public Assign() { }
        
		/// <summary>
		/// Both strings go through the parsers below. Unknown text therefore becomes Other and None
		/// rather than throwing, and both Specified flags end up true.
		/// </summary>
		public Assign(string entity,string type, int theID, string name)
        {
            Entity = StringToEntityEnum(entity);
            Type = StringToTypeEnum(type);
            ID = theID;
            Name = name;
        }
        public Assign(AssignEntity entity, AssignType type, int theID, string name)
        {
            Entity = entity;
            Type = type;
            ID = theID;
            Name = name;
        }

        public AssignEntity Entity
        {
            get { return _entity; }
            set { _entity = value; _entitySpecified = true; }
        }

        public bool EntitySpecified
        {
            get { return _entitySpecified; }
        }

        public AssignType Type
        {
            get { return _type; }
            set { _type = value; _typeSpecified = true; }
        }

        public bool TypeSpecified
        {
            get { return _typeSpecified; }
        }

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Each branch compares the whole string ignoring case, so "FIELD" gives Field while "
        /// Field" with a space falls through to Other. Both "Visit" and "Task" map to Task.
        /// String.Compare orders null before any string without throwing, so null input also
        /// returns Other.
        /// </summary>
        public AssignEntity StringToEntityEnum(string entityString)
        {
            AssignEntity rEntity = AssignEntity.Other;

            if (String.Compare(entityString,"Carrier",true,CultureInfo.InvariantCulture) == 0)
                rEntity = AssignEntity.Carrier;
            else if (String.Compare(entityString,"Destination",true, CultureInfo.InvariantCulture) == 0)
                rEntity = AssignEntity.Destination;
            else if (String.Compare(entityString,"Farm",true, CultureInfo.InvariantCulture) == 0)
                rEntity = AssignEntity.Farm;
            else if (String.Compare(entityString,"Field",true, CultureInfo.InvariantCulture) == 0)
                rEntity = AssignEntity.Field;
            else if (String.Compare(entityString,"Implement",true, CultureInfo.InvariantCulture) == 0)
                rEntity = AssignEntity.Implement;
            else if (String.Compare(entityString,"Machine",true, CultureInfo.InvariantCulture) == 0)
                rEntity = AssignEntity.Machine;
            else if (String.Compare(entityString,"Operator",true, CultureInfo.InvariantCulture) == 0)
                rEntity = AssignEntity.Operator;
            else if (String.Compare(entityString,"Other",true, CultureInfo.InvariantCulture) == 0)
                rEntity = AssignEntity.Other;
            else if (String.Compare(entityString,"Product",true, CultureInfo.InvariantCulture) == 0)
                rEntity = AssignEntity.Product;
            else if (String.Compare(entityString,"TankMix",true, CultureInfo.InvariantCulture) == 0)
                rEntity = AssignEntity.TankMix;
            else if (String.Compare(entityString,"Visit",true, CultureInfo.InvariantCulture) == 0 ||
                String.Compare(entityString, "Task", true, CultureInfo.InvariantCulture) == 0)
                rEntity = AssignEntity.Task;
            else if (String.Compare(entityString,"Tillage",true, CultureInfo.InvariantCulture) == 0)
                rEntity = AssignEntity.Tillage;
            else if (String.Compare(entityString,"Type",true, CultureInfo.InvariantCulture) == 0)
                rEntity = AssignEntity.Type;
            
            return rEntity;
        }

        /// <summary>
        /// Matching is whole-string, so "Pest" and "Pesticide" never shadow each other; "PESTICIDE"
        /// gives Pesticide, and null or unknown text gives None.
        /// </summary>
        public AssignType StringToTypeEnum(string typeString)
        {
            AssignType rType = AssignType.None;

            if (String.Compare(typeString,"Fertilizer",true, CultureInfo.InvariantCulture) == 0)
                rType = AssignType.Fertilizer;
            else if (String.Compare(typeString,"Implement",true, CultureInfo.InvariantCulture) == 0)
                rType = AssignType.Implement;
            else if (String.Compare(typeString,"Machine",true, CultureInfo.InvariantCulture) == 0)
                rType = AssignType.Machine;
            else if (String.Compare(typeString,"Other",true, CultureInfo.InvariantCulture) == 0)
                rType = AssignType.Other;
            else if (String.Compare(typeString,"Pest",true, CultureInfo.InvariantCulture) == 0)
                rType = AssignType.Pest;
            else if (String.Compare(typeString,"Pesticide",true, CultureInfo.InvariantCulture) == 0)
                rType = AssignType.Pesticide;

            return rType;
        }
    }
}
