/*
 * Declares a callback that opens a stream and reports its size through an out parameter.
 */
using System.IO;

using System.Xml.Xsl;
using System.Xml.XPath;



namespace RallaRia.EIC.SpatialTools.Parsers.RCD.Log
{
	public delegate Stream StreamCreator(out long size);
}
