/*
 * Holds one dBase field's name, .NET type, length, address and decimal count as public fields.
 */
using System;

using System.Data.Common;
using System.Data.SqlClient;

namespace RallaRia.EIC.SpatialTools.GIS
{
	public struct DbaseFieldDescriptor
	{
		public string FieldName;
		public Type FieldType;
		public Int32 Length;
		public Int32 Address;
		public Int32 Decimals;
	}
}
