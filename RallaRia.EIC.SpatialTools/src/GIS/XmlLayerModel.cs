/*
 * Declares a callback that maps red, green and blue bytes to one index byte.
 */
using System;

using System.Data.Common;
using System.Data.SqlClient;

using System.Data.Odbc;

namespace RallaRia.EIC.SpatialTools.GIS
{
	public delegate Byte RcdColorIndexRetriever(Byte red, Byte green, Byte blue);

}
