/*
 * UndefinedFlag is a bucket item holding one string, empty by default, with null rejected by both
 * the constructor and the setter.
 */
namespace RallaRia.EIC.Models.GSx.Export
{
	using System;

	using JDC = RallaRia.Utilities.StringValidation;

	/// <summary>
	/// Summary description for UndefinedFlag.
	/// </summary>
	public class UndefinedFlag : IBucketItem
	{
		#region Constructors

		public UndefinedFlag()
		{
		}

		/// <param name="undefinedFlagString"></param>
		public UndefinedFlag(  string undefinedFlagString  )
		{
			if( undefinedFlagString == null )
			{
				throw new ArgumentNullException( "UndefinedFlagString" );
			}
			_undefinedFlagString = undefinedFlagString;
		}
		#endregion



		#region Properties
		
		public string UndefinedFlagString
		{
			get { return _undefinedFlagString; }
			set 
			{
				if( value == null )
				{
					throw new ArgumentNullException( "UndefinedFlagString" );
				}
				// The setter passes the value through JDC.MakeValidLegacyName, while the
				// constructor stores its argument as given. The same text can therefore end up
				// stored differently depending on how it was set.
				_undefinedFlagString = JDC.MakeValidLegacyName( value );
			}
		}
		#endregion



		#region Fields

		private string _undefinedFlagString = string.Empty;

		#endregion

		#region IBucketItem Members

		public Type GetBucketType()
		{
			return this.GetType();
		}

		#endregion
	}
}
