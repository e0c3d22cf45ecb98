/*
 * Defines the row, column and redefinition type codes and the string encoding of RCD log blocks,
 * each stored as a 16-bit value.
 */
using System;




using System.Security;
using System.Security.Cryptography.X509Certificates;

using RallaRia.UnitSystem;
using System.Xml.Xsl;
using System.Xml.XPath;

namespace RallaRia.EIC.SpatialTools.Parsers.RCD.Log
{
	/// <summary>
	/// Zero means Undefined in every enum here, so a zero-filled field reads as Undefined.
	/// </summary>
	public enum LogBlockRowType : short
	{
		Undefined			= 0,
		Definition			= 1,
		Data				= 2,
		Redefinition		= 3,
		Final				= 4
	}
	
	/// <summary>
	/// Column codes cover choice columns, 8-, 16- and 32-bit delta columns, and double columns.
	/// </summary>
	public enum LogBlockColType : short
	{
		Undefined			= 0,
		Choice				= 1,
		Delta8				= 2,
		Delta16				= 3,
		Delta32				= 4,
		Double				= 5
	}

	public enum LogBlockRedefType : short
	{
		Undefined			= 0,
		Choice				= 1,
		Base				= 2,
		Double				= 3
	}
}

namespace RallaRia.EIC.SpatialTools.Parsers.RCD.Log
{
	/// <summary>
	/// Text encoding of a log block header's string fields (the header's first Int16).
	/// </summary>
	public enum EncodingType : short
	{
		Undefined			= 0,
		Ascii				= 1,
		Utf8				= 2,
		Unicode				= 3
	}
}
