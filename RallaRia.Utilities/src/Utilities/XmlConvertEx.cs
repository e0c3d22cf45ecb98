/*
 * Extends XmlConvert with a DateTime formatter that writes one fractional-second digit and the zzz
 * UTC offset, using invariant culture.
 */
using System;
using System.Globalization;
using System.Xml;

namespace RallaRia.Utilities
{
	public class XmlConvertEx
		: XmlConvert
	{
		#region constructor

		private XmlConvertEx()
		{
			// static class
		}

		#endregion

		#region class methods

		public static string FromDateTime( DateTime value )
		{
		   return value.ToString( "yyyy-MM-ddTHH:mm:ss.fzzz", DateTimeFormatInfo.InvariantInfo );
		}

		#endregion
	}
}
