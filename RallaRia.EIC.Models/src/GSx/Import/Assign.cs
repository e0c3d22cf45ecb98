using System;
using System.Globalization;

namespace RallaRia.EIC.Models.GSx.Import
{
   /// <summary>
   /// Assign conveys the association between two already identified entities.  This information can then be utilized to set up a software system such as production
   /// scenario software.
   /// </summary>
   public class Assign
   {
      private AssignEntity _entity;
      private bool _entitySpecified;
      private AssignType _type;
      private bool _typeSpecified;
      private int _id;
      private string _name;
      
      /// <summary>
      /// Default public constructor, all properties must be set.
      /// </summary>
      public Assign() { }

      /// <summary>
      /// Default public constructor, all properties supplied in a primitive format.
      /// </summary>
      public Assign(string entity, string type, int theID, string name)
      {
         // Text not matching any known entity silently becomes Other, so EntitySpecified is true
         // even for unrecognised input.
         Entity = StringToEntityEnum(entity);
         // Text not matching any known type becomes None, again with TypeSpecified set to true.
         Type = StringToTypeEnum(type);
         ID = theID;
         Name = name;
      }

      /// <summary>
      /// Default public constructor
      /// </summary>
      public Assign(AssignEntity entity, AssignType type, int theID, string name)
      {
         Entity = entity;
         Type = type;
         ID = theID;
         Name = name;
      }

      #region Public Accessors

      /// <summary>
      /// Entity identifies the type of information this object contains.  For example an Entity of 'Type' denotes that this object holds 
      /// information about a defined type.
      /// </summary>
      public AssignEntity Entity
      {
         get { return _entity; }
         set
         { 
            _entity = value;
            _entitySpecified = true;
         }
      }
      
      /// <summary>
      /// Indicates whether or not the Entity has been set.
      /// </summary>
      public bool EntitySpecified
      {
         get { return _entitySpecified ; }
      }

      /// <summary>
      /// Type properly classifies an entity as being an implement or machine, identifies whether or not Entity is a pesticide, fertilizer etc.
      /// </summary>
      public AssignType Type
      {
         get { return _type; }
         set
         {
            _type = value;
            _typeSpecified = true;
         }
      }

      /// <summary>
      /// Indicates whether or not the Type has been set.
      /// </summary>
      public bool TypeSpecified
      {
         get { return _typeSpecified; }
      }

      /// <summary>
      /// ID of the entity that is to be used by the production scenario software.  The ID is the system wide unique key for the specific instance of an 
      /// apparatus, product type or product name.
      /// </summary>
      public int ID
      {
         get { return _id; }
         set { _id = value; }
      }

      /// <summary>
      /// This property holds the user defined name for the item in the scenario software.
      /// </summary>
      public string Name
      {
         get { return _name; }
         set { _name = value; }
      }
      #endregion
      
      #region Helper Functions
      /// <summary>
      /// Case-insensitive, culture-invariant match against enum names; null or unknown text yields
      /// Other, e.g. "field" gives Field.
      /// </summary>
      public AssignEntity StringToEntityEnum(string entityString)
      {
         AssignEntity entityType = AssignEntity.Other;

         if (String.Compare(entityString, AssignEntity.Carrier.ToString(), true, CultureInfo.InvariantCulture) == 0)
         {
            entityType = AssignEntity.Carrier;
         }
         else if (String.Compare(entityString, AssignEntity.Destination.ToString(), true, CultureInfo.InvariantCulture) == 0)
         {
            entityType = AssignEntity.Destination;
         }
          else if (String.Compare(entityString, AssignEntity.Farm.ToString(), true, CultureInfo.InvariantCulture) == 0)
         {
            entityType = AssignEntity.Farm;
         }
         else if (String.Compare(entityString, AssignEntity.Field.ToString(), true, CultureInfo.InvariantCulture) == 0)
         {
            entityType = AssignEntity.Field;
         }
         else if (String.Compare(entityString, AssignEntity.Implement.ToString(), true, CultureInfo.InvariantCulture) == 0)
         {
            entityType = AssignEntity.Implement;
         }
         else if (String.Compare(entityString, AssignEntity.Machine.ToString(), true, CultureInfo.InvariantCulture) == 0)
         {
            entityType = AssignEntity.Machine;
         }
         else if (String.Compare(entityString, AssignEntity.Operator.ToString(), true, CultureInfo.InvariantCulture) == 0)
         {
            entityType = AssignEntity.Operator;
         }
         else if (String.Compare(entityString, AssignEntity.Other.ToString(), true, CultureInfo.InvariantCulture) == 0)
         {
            entityType = AssignEntity.Other;
         }
         else if (String.Compare(entityString, AssignEntity.Product.ToString(), true, CultureInfo.InvariantCulture) == 0)
         {
            entityType = AssignEntity.Product;
         }
         else if (String.Compare(entityString, AssignEntity.TankMix.ToString(), true, CultureInfo.InvariantCulture) == 0)
         {
            entityType = AssignEntity.TankMix;
         }         
         else if(String.Compare(entityString, AssignEntity.Task.ToString(), true, CultureInfo.InvariantCulture) == 0 ||
                 String.Compare(entityString, "Visit", true, CultureInfo.InvariantCulture) == 0)
         {
            entityType = AssignEntity.Task;
         }
         else if (String.Compare(entityString, AssignEntity.Tillage.ToString(), true, CultureInfo.InvariantCulture) == 0)
         {
            entityType = AssignEntity.Tillage;
         }
         else if (String.Compare(entityString, AssignEntity.Type.ToString(), true, CultureInfo.InvariantCulture) == 0)
         {
            entityType = AssignEntity.Type;
         }

         return entityType;
      }

      /// <summary>
      /// Same matching as StringToEntityEnum, but the fallback for null or unknown text is None,
      /// not Other.
      /// </summary>
      public AssignType StringToTypeEnum(string typeString)
      {
         AssignType assignType = AssignType.None;

         if (String.Compare(typeString, AssignType.Fertilizer.ToString(), true, CultureInfo.InvariantCulture) == 0)
         {
            assignType = AssignType.Fertilizer;
         }
         else if (String.Compare(typeString, AssignType.Implement.ToString(), true, CultureInfo.InvariantCulture) == 0)
         {
            assignType = AssignType.Implement;
         }
         else if (String.Compare(typeString, AssignType.Machine.ToString(), true, CultureInfo.InvariantCulture) == 0)
         {
            assignType = AssignType.Machine;
         }
         else if (String.Compare(typeString, AssignType.Other.ToString(), true, CultureInfo.InvariantCulture) == 0)
         {
            assignType = AssignType.Other;
         }
         else if (String.Compare(typeString, AssignType.Pest.ToString(), true, CultureInfo.InvariantCulture) == 0)
         {
            assignType = AssignType.Pest;
         }
        else if (String.Compare(typeString, AssignType.Pesticide.ToString(), true, CultureInfo.InvariantCulture) == 0)
         {
            assignType = AssignType.Pesticide;
         }
         return assignType;
      }

      #endregion
     
   }
}
