/*
 * Holds four spatial value classes built on ICSpatialValue. Each nests an internal entry type
 * derived from ValueEntry that pairs an index, passed to the base constructor, with one typed
 * value. Entries holding reference-style values count as empty when that value is null. The Int32
 * entry instead keeps a flag set by whichever constructor built it.
 */
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.GISGeneral.Interfaces;


namespace RallaRia.EIC.SpatialTools
{
	public class SpatialICValueNumber : ICSpatialValue, ISpatialValueNumber
	{
		
		#region Member Variables
		internal class NumberEntry : ValueEntry
		{
			private readonly BaseNumber number;

			internal NumberEntry(int index, BaseNumber value) : base(index)
			{
				this.number = value;
			}

			public override bool IsEmpty()
			{
				// The cast to object makes this a reference comparison with null, so any
				// overloaded == on BaseNumber is not used.
				return (null == (object)this.Value);
			}

			public BaseNumber Value
			{
				get { return this.number; }
			}
		}
		#endregion Member Variables

	}

	
	public class SpatialICValueRepresentationNumber : ICSpatialValue, ISpatialValueRepresentationNumber
	{
		
		#region Member Variables
		internal class RepresentationNumberEntry : ValueEntry
		{
			private readonly VariableNumber number;

			internal RepresentationNumberEntry(int index, VariableNumber value) : base(index)
			{
				this.number = value;
			}

			public override bool IsEmpty()
			{
				return (null == (object)this.Value);
			}

			public VariableNumber Value
			{
				get { return this.number; }
			}
		}
		#endregion Member Variables
	}


	public class SpatialICValueInt32 : ICSpatialValue, ISpatialValueInt32
	{
		#region Member Variables
		internal class Int32Entry : ValueEntry
		{
			private readonly int number;
			/// <summary>
			/// An int cannot be null, so this flag is what tells a stored 0 apart from a missing
			/// value.
			/// </summary>
			private readonly bool empty;

			internal Int32Entry(int index, int value) : base(index)
			{
				this.SetIndex(index);
				this.number = value;
				this.empty = false;
			}

			/// <summary>
			/// Builds an empty entry whose Value reads 0, so callers must check IsEmpty before
			/// trusting that 0.
			/// </summary>
			internal Int32Entry(int index) : base(index)
			{
				this.SetIndex(index);
				this.number = 0;
				this.empty = true;
			}

			public override bool IsEmpty()
			{
				return this.empty;
			}

			public int Value
			{
				get { return this.number; }
			}
		}
		#endregion Member Variables
	}


	
	public class SpatialICValueDefinedType : ICSpatialValue, ISpatialValueDefinedType
	{

		internal class DefinedTypeEntry : ValueEntry
		{
			private readonly DefinedTypeValue definedValue;

			internal DefinedTypeEntry(int index, DefinedTypeValue value) : base(index)
			{
				this.definedValue = value;
			}

			public override bool IsEmpty()
			{
				// As in the other entries, an entry with a null DefinedTypeValue counts as empty.
				return (null == (object)this.Value);
			}

			public DefinedTypeValue Value
			{
				get { return this.definedValue; }
			}
		}

	}


	

}
