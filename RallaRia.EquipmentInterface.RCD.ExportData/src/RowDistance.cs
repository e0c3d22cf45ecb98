/*
 * Holds a row count and a row width as variable numbers and moves them to and from a RowDistance
 * element. Both are optional. Serialize writes only the values that are set. DeSerialize fills
 * only those whose child element is present and leaves the other as it was.
 */
namespace RallaRia.EquipmentInterface.RCD.ExportData
{
	using System.Collections;
	using System.Xml;
	using System.Xml.XPath;
	using RallaRia.Utilities;
	using RallaRia.RepresentationSystem;
	using RallaRia.UnitSystem;
	using RallaRia.EquipmentInterface.RCD.Common;

	public class RowDistance : ICustomSerializable, IValidate
	{
		private VariableNumber _numberOfRows;
		private VariableNumber _rowWidth;

		public VariableNumber NumberOfRows
		{
			get{ return _numberOfRows; }
			set{ _numberOfRows = value; }
		}
		
		public VariableNumber RowWidth
		{
			get{ return _rowWidth; }
			set{ _rowWidth = value; }
		}
		
		public RowDistance()
		{
		}

		public RowDistance(VariableNumber numberOfRows, VariableNumber rowWidth)
		{
			_numberOfRows = numberOfRows;
			_rowWidth = rowWidth;
		}

		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			if (xpathNavigator.MoveToFirstChild())
			{
				do
				{
					switch(xpathNavigator.LocalName)
					{
						case "vrNumberOfRows" :
							_numberOfRows = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
							break;
						case "vrRowWidth" :
							_rowWidth = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
							break;
					}
				}while(xpathNavigator.MoveToNext());

				// Restores the navigator to the RowDistance element for the caller.
				xpathNavigator.MoveToParent();
			}
		}

		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			xmlWriter.WriteStartElement("RowDistance", "urn:schemas-rallaria-com:RCD:Setup" );
			
			// Casting to object makes this a reference null test, bypassing any equality operator
			// VariableNumber may define.
			if(null != (object)_numberOfRows)
			{
				RcdSerialize.WriteVRElement(xmlWriter, "vrNumberOfRows", _numberOfRows);
			}
			if(null != (object)_rowWidth)
			{
				RcdSerialize.WriteVRElement(xmlWriter, "vrRowWidth", _rowWidth);
			}
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// There are no rules to check, so this returns null instead of a list; the overload below
		/// tests for null before adding.
		/// </summary>
		public ArrayList Validate()
		{
			return null;
		}

		public void Validate(ArrayList validationMessages)
		{
			ArrayList messages = Validate();
			if(null != messages)
			{
				validationMessages.AddRange(messages);
			}
		}
	}
}
