/*
 * Models loads as a load number plus a list of module IDs, in two kinds: harvest loads holding RF
 * blocks and an optional contract, destination and extent, and seeding loads holding seed details.
 * Optional scalar values keep a Specified flag that turns true on first assignment, and each Clone
 * copies such a value only when its flag is set, so the copy reports the same flags. A harvest
 * load and its RF blocks are linked through SetParent, and RF block equality and hashing depend on
 * that parent link.
 */
using System;
using System.Collections.Generic;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.Models.GSx.Import
{
   /// <summary>
   /// Subclasses supply Clone and may override Clear; the module list and load number are shared by
   /// both kinds.
   /// </summary>
   public abstract class Load: HeirarchicalEntity
   {
      /// <summary>
      /// Duplicates are allowed, since AddLoadModule appends without checking.
      /// </summary>
      private List<int> _loadModuleList = new List<int>();
      private int _loadNumber;

      protected Load()
      {
         
      }

      public abstract Load Clone();

      /// <summary>
      /// LoadModule IDs.
      /// </summary>
      public List<int> LoadModule
      {
         get { return _loadModuleList; }
      }
      
      /// <summary>
      /// The load identifier.
      /// </summary>
      public int LoadNumber
      {
         get { return _loadNumber;}
         set { _loadNumber = value; }
      }

      /// <summary>
      /// Does nothing here; HarvestLoad overrides it to empty its RF blocks, and the module list is
      /// left as it is in both cases.
      /// </summary>
      public virtual void Clear()
      {
      }

      /// <summary>
      /// Adds a module identifier
      /// </summary>
      public void AddLoadModule(int loadModule)
      {
         _loadModuleList.Add(loadModule);
      }


   }

   public class HarvestLoad : Load
   {
      private List<RFBlock> _rfBlocks = new List<RFBlock>(16);
      private int _contract;
      private bool _contractSpecified;
      private VariableNumber _wetMass;
      private LoadExtent _loadExtent;
      private bool _loadExtentSpecified;
      private int _destination;
      private bool _destinationSpecified;
      private VariableNumber _avgMoisture;
      private VariableNumber _area;

      public HarvestLoad() { }

      public int Contract
      {
         get { return _contract; }
         set
         {
            _contract = value;
            _contractSpecified = true;
         }
      }
      
      public bool ContractSpecified
      {
         get { return _contractSpecified; }
      }

      public VariableNumber WetMass
      {
         get { return _wetMass; }
         set { _wetMass = value; }
      }

      public LoadExtent LoadExtent
      {
         get { return _loadExtent;}
         set
         {
            _loadExtent = value;
            _loadExtentSpecified = true;
         }
      }

      public bool LoadExtentSpecified
      {
         get { return _loadExtentSpecified; }
      }

      public int Destination
      {
         get { return _destination;}
         set
         {
            _destination = value;
            _destinationSpecified = true;
         }
      }

      public bool DestinationSpecified
      {
         get { return _destinationSpecified; }
      }

      public VariableNumber AvgMoisture
      {
         get { return _avgMoisture; }
         set { _avgMoisture = value; }
      }

      public VariableNumber Area
      {
         get {return _area;}
         set { _area = value; }
      }

       public List<RFBlock> RFBlocks
      {
         get { return _rfBlocks; }
      }

      /// <summary>
      /// Two harvest loads are equal when their load numbers match, whatever their other values;
      /// the hash uses the same number, so loads behave as keys by LoadNumber.
      /// </summary>
      public override bool Equals(object obj)
      {
         if (ReferenceEquals(obj, this))
         {
            return true;
         }
         if (obj == null || !(obj is HarvestLoad))
         {
            return false;
         }
         return ((HarvestLoad)obj).LoadNumber == LoadNumber;
      }

      public override int GetHashCode()
      {
         return LoadNumber.GetHashCode();
      }

      public override void Clear()
      {
         _rfBlocks.Clear();
      }

      public void AddRFBlock(RFBlock rfBlock)
      {
         // A block already in the list by RFBlock.Equals is not added again, yet SetParent runs
         // either way, so the block ends up pointing to this load.
         if (rfBlock == null)
         {
            throw new ArgumentNullException(Models.RFBlock);
         }
         if(!_rfBlocks.Contains(rfBlock))
         {
            _rfBlocks.Add(rfBlock);
         }
         rfBlock.SetParent(this);
      }

      public override Load Clone()
      {
         // The copy shares the same VariableNumber objects for area, moisture and wet mass, and
         // starts with no RF blocks.
         HarvestLoad load = new HarvestLoad();
         foreach(int lm in LoadModule)
         {
            load.AddLoadModule(lm);
         }
         load.LoadNumber = LoadNumber;
         load.Area = Area;
         load.AvgMoisture = AvgMoisture;
         if (ContractSpecified)
         {
            load.Contract = Contract;
         }
         if (DestinationSpecified)
         {
            load.Destination = Destination;
         }
         if (LoadExtentSpecified)
         {
            load.LoadExtent = LoadExtent;
         }
         load.WetMass = WetMass;
         return load;
      }
   }

   /// <summary>
   /// An RF-identified block tied to a harvest load through its parent; date, latitude and
   /// longitude each carry a Specified flag that turns true on first assignment.
   /// </summary>
   public class RFBlock : HeirarchicalEntity
   {
      private string _rfID;
      /// <summary>
      /// Defaults to the time the block was constructed, while RFDateTimeSpecified stays false
      /// until the setter runs.
      /// </summary>
      private DateTime _rfDateTime = DateTime.Now;
      private bool _rfDateTimeSpecified;
      private double _latitude;
      private double _longitude;
      private bool _latitudeSpecified;
      private bool _longitudeSpecified;
      private VariableNumber _weight;

      public RFBlock(string rfID)
      {
         RFID = rfID;
      }

      public override bool Equals(object obj)
      {
         if (ReferenceEquals(obj, this))
         {
            return true;
         }
         if (obj == null || !(obj is RFBlock))
         {
            return false;
         }

         // When this block belongs to a harvest load, an other block whose parent is not a
         // harvest load is not equal to it.
         if (Parent is HarvestLoad)
         {
            if (!(((RFBlock)obj).Parent is HarvestLoad))
            {
               return false;
            }
            HarvestLoad rfBlockParent = (HarvestLoad)((RFBlock)obj).Parent;
            // Both blocks must share the RFID and their parents must compare equal with ==; when
            // this block's parent is not a harvest load, the RFID alone decides.
            return ((RFBlock)obj).RFID == RFID && rfBlockParent == Parent;
         }
         return ((RFBlock)obj).RFID == RFID;
      }

      public override int GetHashCode()
      {
         // A null RFID throws here; the RFID alone is used unless the parent is a HarvestLoad.
         if (Parent is HarvestLoad)
         {
            // Example: in a load numbered 7, the hash is 7 XOR the RFID's hash. Because the hash
            // changes with the parent, a block should not be re-parented or renamed while it sits
            // in a hashed collection.
            return Parent.GetHashCode() ^ RFID.GetHashCode();
         }
         return RFID.GetHashCode();
      }

      public string RFID
      {
         get { return _rfID; }
         set { _rfID = value; }
      }

      public DateTime RFDateTime
      {
         get { return _rfDateTime; }
         set
         {
            _rfDateTime = value;
            _rfDateTimeSpecified = true;
         }
      }

      public bool RFDateTimeSpecified
      {
         get { return _rfDateTimeSpecified; }
      }

      public double Latitude
      {
         get { return _latitude;}
         set
         {
            _latitude = value;
            _latitudeSpecified = true;
         }
      }

      public bool LatitudeSpecified
      {
         get { return _latitudeSpecified; }
      }

      public double Longitude
      {
         get { return _longitude;}
         set
         {
            _longitude = value;
            _longitudeSpecified = true;
         }
      }

      public bool LongitudeSpecified
      {
         get { return _longitudeSpecified; }
      }

      public VariableNumber Weight
      {
         get { return _weight; }
         set { _weight = value; }
      }
      
      public bool WeightSpecified
      {
         // Weight counts as specified whenever it is non-null; there is no separate flag for it.
         get { return null != _weight; }
      }
   }

    public class SeedingLoad : Load
    {
       private string _seedSize;
       private VariableNumber _loadQuantity;
       private string _lotNumber;
       private Treated _treated;
       private bool _treatedSpecified;
      
       public string SeedSize
       {
          get { return _seedSize;}
          set { _seedSize = value; }
       }

       public VariableNumber LoadQuantity
       {
          get { return _loadQuantity; }
          set { _loadQuantity = value; }
       }

       public string LotNumber
       {
          get { return _lotNumber; }
          set { _lotNumber = value; }
       }

       public Treated Treated
       {
          get { return _treated;}
          set
          {
             _treated = value;
             _treatedSpecified = true;
          }
       }

       public bool TreatedSpecified
       {
          get { return _treatedSpecified; }
       }

       public override Load Clone()
      {
         // Treated is copied only when specified; LoadQuantity is shared as the same object rather
         // than rebuilt.
         SeedingLoad load = new SeedingLoad();
         foreach(int lm in LoadModule)
         {
            load.AddLoadModule(lm);
         }
         load.LoadNumber = LoadNumber;
         load.LoadQuantity = LoadQuantity;
         load.LotNumber = LotNumber;
         load.SeedSize = SeedSize;
         if(TreatedSpecified)
         {
            load.Treated = Treated;
         }
         return load;
      }
   }
}
