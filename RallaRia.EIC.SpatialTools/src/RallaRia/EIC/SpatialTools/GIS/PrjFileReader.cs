/*
 * Reads a projection file's well-known text into a tree of named elements, then walks that tree
 * into plain objects that describe either a projected or a geographic coordinate system. The
 * constructor does everything in order. It loads the whole file, tokenizes it recursively into
 * ProjectionWKTElement nodes, and then interprets the root by element name. In each node, quoted
 * and unquoted values become ordered attributes and bracketed parts become children. Results land
 * in one of two private importer fields, built from ProjCS, GeoCS, GeoDatum, Spheroid, PrimeM and
 * Unit, which are simple holders with no checks.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
namespace RallaRia.EIC.SpatialTools.GIS
{
	/// <summary>
	/// This class represents the projection system used for the Shapefile geometry objects.
	/// </summary>
	public class PRJImporter
	{
		/// <summary>
		/// Set only when the root element is PROJCS; otherwise it stays null and
		/// _geographicCoordinates is set instead.
		/// </summary>
		private ProjCS _projectedSystem;
		/// <summary>
		/// Set only when the root is anything other than PROJCS, so after construction succeeds
		/// exactly one of the two fields is non-null.
		/// </summary>
		private GeoCS _geographicCoordinates; 

		/// <summary>
		/// Construct a Projection reader for the projection file
		/// </summary>
		/// <param name="filePath">The path of the projection file</param>
		public PRJImporter(string filePath)
		{
			FileInfo projectionFile = new FileInfo(filePath);
			// A missing file fails before any reading, with the full resolved path in the
			// exception.
			if(!projectionFile.Exists) throw new FileNotFoundException(SpatialTools.NoProjectionFile, projectionFile.FullName);
			string wktString;

			using (TextReader projectionStream = projectionFile.OpenText())
			{
				// The whole file is read at once because the tokenizer consumes one string.
				wktString = projectionStream.ReadToEnd();
			}
			//break the WKT into Projection Elem and parse them
			ProjectionWKTElement rootElem = new ProjectionWKTElement();
			// Passing false makes the first opening bracket name the root itself rather than
			// create a child; content shrinks through the reference as characters are consumed.
			ExtractWKTProjectionTokens(ref wktString, rootElem, false);
			ParseProjectionWKT(rootElem);
		}

		/// <summary>
		/// Parses the Well Known Text tokens and recreates the projectionInfo
		/// </summary>
		/// <param name="rootWKT">the root elem that defines the projection system</param>
		private void ParseProjectionWKT(ProjectionWKTElement rootWKT)
		{
			//check if it is a projected system than
			if(String.Compare(rootWKT.name, "PROJCS", true, CultureInfo.InvariantCulture) == 0)
			{
				// The root name is matched case-insensitively, but every child name below goes
				// through a case-sensitive switch, so lower-case child keywords fall to default
				// and are ignored.
				_projectedSystem = new ProjCS();
				// Attributes are positional; a root with no attributes throws
				// ArgumentOutOfRangeException from the ArrayList index.
				_projectedSystem.ProjectionAndCSName = rootWKT.Attributes[0].ToString();
				
				//interpret all the other child elements now.
				for(int i = 0; i < rootWKT.ChildElements.Count; i++)
				{
					ProjectionWKTElement WKTElem = rootWKT.ChildElements[i] as ProjectionWKTElement;
					if(WKTElem != null)
					{
						switch(WKTElem.name)
						{
							// The nested geographic system follows the same rules as a geographic
							// root, but is stored on the ProjCS instead of _geographicCoordinates.
							case "GEOGCS":
							{
								//Interpret Geographic Coordinates System as well
								_projectedSystem.GeographicCS = new GeoCS();
								_projectedSystem.GeographicCS.Name = WKTElem.Attributes[0].ToString();
								
								//Now go enumerate on all child elements that define the geographic coordinate system
								for(int j = 0; j < WKTElem.ChildElements.Count; j++)
								{
									ProjectionWKTElement gcsElements = WKTElem.ChildElements[j] as ProjectionWKTElement;
									if(gcsElements != null)
									{
										switch(gcsElements.name)
										{
											case "DATUM":
											{
												_projectedSystem.GeographicCS.Datum = new GeoDatum();
												_projectedSystem.GeographicCS.Datum.Name = gcsElements.Attributes[0].ToString();
												// The spheroid must be the first child of DATUM; a
												// DATUM with no children throws, and if the first
												// child is not SPHEROID, Spheroid stays null and no
												// later child is read.
												ProjectionWKTElement spheroidElem = gcsElements.ChildElements[0] as ProjectionWKTElement;
												if(spheroidElem != null && spheroidElem.name == "SPHEROID")
												{
													// The second and third attributes are parsed with
													// the invariant culture, so 6378137.0 reads the same
													// on a machine that uses a comma decimal separator;
													// a non-numeric token throws FormatException.
													_projectedSystem.GeographicCS.Datum.Spheroid 
														= new Spheroid {
														name = spheroidElem.Attributes[0].ToString(),
														a = Convert.ToDouble(spheroidElem.Attributes[1].ToString(), CultureInfo.InvariantCulture.NumberFormat),
														b = Convert.ToDouble(spheroidElem.Attributes[2].ToString(), CultureInfo.InvariantCulture.NumberFormat)};
												}
												break;
											}
											case "PRIMEM":
											{
												_projectedSystem.GeographicCS.PrimeMeridian = new PrimeM {
													name = gcsElements.Attributes[0].ToString(),
													DegreeOffsetFromGreenwich = Convert.ToDouble(gcsElements.Attributes[1].ToString(),CultureInfo.InvariantCulture.NumberFormat)};
												break;
											}
											case "UNIT":
											{
												// The conversion factor is kept as raw text and
												// never validated here.
												_projectedSystem.GeographicCS.Unit = new Unit { name = gcsElements.Attributes[0].ToString(), conversionFactor = gcsElements.Attributes[1].ToString() };
												break;
											}
											default:
											{
												break;
											}
										}
									}
								}
								break;
							}
							case "PROJECTION":
							{
								_projectedSystem.ProjectionName = WKTElem.Attributes[0].ToString();
								break;
							}
							case "PARAMETER":
							{
								// StringDictionary lowercases keys and throws ArgumentException if
								// the same parameter name appears twice.
								_projectedSystem.Parameters.Add(WKTElem.Attributes[0].ToString(), WKTElem.Attributes[1].ToString());
								break;
							}
							// This UNIT is a direct child of PROJCS, separate from the unit inside
							// GEOGCS handled by the inner switch.
							case "UNIT":
							{
								//This is the unit in which the Cartesian Coordinates where projected.
								_projectedSystem.ProjectionUnit = new Unit { name = WKTElem.Attributes[0].ToString(), conversionFactor = WKTElem.Attributes[1].ToString() };
								break;
							}
							default:
							{
								// Unrecognised children are skipped silently, so extra elements do
								// not stop parsing.
								break;
							}
						}
					}
				}
			}
			else
			{
				//Else if it is a geographic system, than
				_geographicCoordinates = new GeoCS();
				// Any root name other than PROJCS is read as geographic; a file with no brackets
				// leaves the root with no attributes and throws here.
				_geographicCoordinates.Name = rootWKT.Attributes[0].ToString();
				//Now go enumerate on all child elements that define the geographic coordinate system
				for(int j = 0; j < rootWKT.ChildElements.Count; j++)
				{
					ProjectionWKTElement gcsElements = rootWKT.ChildElements[j] as ProjectionWKTElement;
					if(gcsElements != null)
					{
						switch(gcsElements.name)
						{
							case "DATUM":
							{
								_geographicCoordinates.Datum = new GeoDatum();
								_geographicCoordinates.Datum.Name = gcsElements.Attributes[0].ToString();
								// Same spheroid rule as the projected branch: only the first child
								// is checked, and an empty child list throws.
								ProjectionWKTElement spheroidElem = gcsElements.ChildElements[0] as ProjectionWKTElement;
								if(spheroidElem != null && spheroidElem.name == "SPHEROID")
								{
									_geographicCoordinates.Datum.Spheroid = new Spheroid();
									_geographicCoordinates.Datum.Spheroid.name = spheroidElem.Attributes[0].ToString();
									_geographicCoordinates.Datum.Spheroid.a = Convert.ToDouble(spheroidElem.Attributes[1].ToString(), CultureInfo.InvariantCulture.NumberFormat);
									_geographicCoordinates.Datum.Spheroid.b = Convert.ToDouble(spheroidElem.Attributes[2].ToString(), CultureInfo.InvariantCulture.NumberFormat);
								}
								break;
							}
							case "PRIMEM":
							{
								_geographicCoordinates.PrimeMeridian = new PrimeM();
								_geographicCoordinates.PrimeMeridian.name = gcsElements.Attributes[0].ToString();
								_geographicCoordinates.PrimeMeridian.DegreeOffsetFromGreenwich 
									= Convert.ToDouble(gcsElements.Attributes[1].ToString(), CultureInfo.InvariantCulture.NumberFormat);
								
								break;
							}
							case "UNIT":
							{
								_geographicCoordinates.Unit = new Unit();
								_geographicCoordinates.Unit.name = gcsElements.Attributes[0].ToString();
								_geographicCoordinates.Unit.conversionFactor = gcsElements.Attributes[1].ToString();
								break;
							}
							default:
							{
								break;
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Extracts the WKT tokens into a Projection Element and its child elements.
		/// </summary>
		/// <param name="toElement">the element to enumerate and find child elements recursively</param>
		/// <param name="content">the string containing the WKT to interpret</param>
		/// <param name="readingElement">flag to tell if we are reading a new child element</param>
		private void ExtractWKTProjectionTokens(ref string content, ProjectionWKTElement toElement, bool readingElement)
		{
			// sb gathers the current token; it is cleared each time its text becomes a name or an
			// attribute.
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// While inside quotes, brackets, commas and whitespace are kept as ordinary
			// characters.
			bool readingString = false;
			while(content.Length > 0)
			{
				char WKTChar = content[0];
				// Each character is removed from the front of the shared string, so when a
				// recursive call returns, the caller resumes right after the child's closing
				// bracket.
				content = content.Substring(1);
				//Are we reading child elements?
				if((WKTChar == '[' || WKTChar == '(') && !readingString)
				{
					//got a new child element
					
					if(readingElement)
					{
						// The unquoted text gathered since the last delimiter becomes the child's
						// name; after a comma, DATUM[ leaves sb holding DATUM.
						ProjectionWKTElement newChildElem = new ProjectionWKTElement();
						newChildElem.name = sb.ToString();
						toElement.ChildElements.Add(newChildElem);
						sb.Remove(0, sb.Length);
						// The child consumes everything up to its own closing bracket before this
						// loop continues.
						ExtractWKTProjectionTokens(ref content, newChildElem, readingElement);
						continue;
					}
					else
					{
						//it is the current element itself
						toElement.name = sb.ToString();
						// Reached only at the root: the text before the first bracket names the
						// element, and every later bracket creates a child.
						sb.Remove(0, sb.Length);
						readingElement = true;
						continue;
					}
				}
				//Are we reading a quoted string element?
				if(WKTChar == '"')
				{	
					if(readingString)
					{	
						// The closing quote always adds the quoted text as an attribute, even when
						// the quotes enclose nothing.
						toElement.Attributes.Add(sb.ToString());
						sb.Remove(0, sb.Length);
						readingString = false;
					}
					else
					{
						readingString = true;
					}
				}
				else
				{
					//This is End Of current element
					if((WKTChar == ']' || WKTChar == ')') && !readingString)
					{
						// Tracing PRIMEM["Greenwich",0.0]: the name is PRIMEM, the closing quote
						// adds Greenwich, the comma adds nothing, 0.0 builds up in sb, and this
						// bracket adds it before returning.
						if(sb.Length > 0)
						{
							toElement.Attributes.Add(sb.ToString());
							sb.Remove(0, sb.Length);
						}
						readingElement = false;
						// Returning ends this element; after the root's closing bracket, any text
						// left in the string is never read.
						return;
					}
					else
					{
						//Are we just seperating two elements
						if(WKTChar == ',' && !readingString)
						{
							// The length check stops the comma after a quoted string from adding
							// an empty attribute.
							if(sb.Length > 0)
							{
								toElement.Attributes.Add(sb.ToString());
								sb.Remove(0, sb.Length);
							}
						}
						else
						{
							//If none of the above, see if we are reading any string and add the character
							if((WKTChar == ' ' || WKTChar == '\t' || WKTChar == '\r' || WKTChar == '\n') && !readingString)
							{
								//Ignore the charater
							}
							else
							{
								// Whitespace outside quotes was skipped above, so unquoted tokens
								// carry no padding while quoted names keep their spaces.
								sb.Append(WKTChar);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Class ot encapsulate the projection Element in the WKT containing wither the geographic or projected coorindate system.
	/// </summary>
	internal class ProjectionWKTElement
	{
		/// <summary>
		/// Projection Element Name
		/// </summary>
		public string name;
		/// <summary>
		/// Projection Attribute Collection for the element
		/// </summary>
		public ArrayList Attributes = new ArrayList();
		/// <summary>
		/// Child Elements of teh main element
		/// </summary>
		public ArrayList ChildElements = new ArrayList();
	}

	/// <summary>
	/// WKT Class containing the Cartesian or Projected System
	/// </summary>

	public class ProjCS
	{
		//Name of Projection
		private string _projectionAndCSName;
		private string _projectionName;
		private Unit _unit;
		private GeoCS _geograpicCS;
		private StringDictionary _projectionParameters;

		public string ProjectionAndCSName
		{
			get{return _projectionAndCSName;}
			set{_projectionAndCSName = value;}
		}

		public string ProjectionName
		{
			get{return _projectionName;}
			set{_projectionName = value;}
		}

		public Unit ProjectionUnit
		{
			get{return _unit;}
			set{_unit = value;}
		}

		public GeoCS GeographicCS
		{
			get{return _geograpicCS;}
			set{_geograpicCS = value;}
		}
		public StringDictionary Parameters
		{
			get
			{
				// Created on first access so PARAMETER entries can be added without the caller
				// supplying a dictionary.
				if(_projectionParameters == null)
				{
					_projectionParameters = new StringDictionary();
				}
				return _projectionParameters;
			}
			set{_projectionParameters = value;}
		}
	}

	/// <summary>
	/// Utility class for defining a Unit
	/// </summary>
	public class Unit
	{
		public string name;
		/// <summary>
		/// Holds the unparsed text of the UNIT element's second attribute.
		/// </summary>
		public string conversionFactor;
	}

	/// <summary>
	/// Holds the Geographic Coordinate System information
	/// </summary>
	public class GeoCS
	{
		private string _name;
		private Unit _unit;
		private GeoDatum _datum;
		private PrimeM _primem;

		public Unit Unit
		{
			get{return _unit;}
			set{_unit = value;}
		}

		public GeoDatum Datum
		{
			get{return _datum;}
			set{_datum = value;}
		}

		public string Name
		{
			get{return _name;}
			set{_name = value;}
		}
		public PrimeM PrimeMeridian
		{
			get{return _primem;}
			set{_primem = value;}
		}
	}

	/// <summary>
	/// Utility Class for Geographic Coordinate System Datum Information
	/// </summary>
	public class GeoDatum
	{
		public string Name;
		/// <summary>
		/// Null when the first child of the DATUM element is not SPHEROID.
		/// </summary>
		public Spheroid Spheroid;
	}

	/// <summary>
	/// Utility Class defining the ellipsoid
	/// </summary>
	public class Spheroid
	{
		public string name;
		/// <summary>
		/// a and b are the SPHEROID element's second and third attributes in that order, parsed as
		/// invariant-culture doubles.
		/// </summary>
		public double a;
		public double b;
	}

	/// <summary>
	/// Utility Class defining the Prime Meridian
	/// </summary>
	public class PrimeM
	{
		public string name;
		/// <summary>
		/// Filled from the second PRIMEM attribute as an invariant-culture double.
		/// </summary>
		public double DegreeOffsetFromGreenwich;
	}
}
