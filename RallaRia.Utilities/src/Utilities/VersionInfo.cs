/*
 * Holds a major/minor version pair that writes itself as two XML attributes and reads them back.
 * Validate reports as errors any part still at -1, the default for both fields. Serialize and
 * DeSerialize work on an element the caller has already positioned, and ToString formats the pair
 * through a resource format string.
 */
using System;
using System.Collections;
using System.Resources;
using System.Xml;
using System.Xml.XPath;

namespace RallaRia.Utilities
{
	public class VersionInfo : ICustomSerializable, IValidate
	{
		#region Constructors

		public VersionInfo()
		{
		}

		public VersionInfo(int major, int minor)
		{
			Major = major;
			Minor = minor;
		}

		#endregion Constructors

		#region ICustomSerializable

		/// <summary>
		/// Writes only the major and minor attributes onto the element the caller has open. It must
		/// therefore be called after the parent's WriteStartElement and before any child content.
		/// </summary>
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			ParamUtils.AuditObjectNull("XmlWriter", xmlWriter);

			//NOTE: can't issue WriteStartElement here because we need to serialize
			//the member of the parent only not the object itself.
			xmlWriter.WriteStartAttribute("major", String.Empty);
			xmlWriter.WriteString(_major.ToString());
			xmlWriter.WriteEndAttribute();

			xmlWriter.WriteStartAttribute("minor", String.Empty);
			xmlWriter.WriteString(_minor.ToString());
			xmlWriter.WriteEndAttribute();
		}

		/// <summary>
		/// Reads from the navigator's current element. GetAttribute returns an empty string when an
		/// attribute is missing, and XmlConvert.ToInt32 rejects that with an exception.
		/// </summary>
		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			//NOTE: can't issue navigator.MoveToFirstChild here because we need to deserialize
			//the member of the parent only not the object itself.
			_major = XmlConvert.ToInt32(xpathNavigator.GetAttribute("major", ""));

			_minor = XmlConvert.ToInt32(xpathNavigator.GetAttribute("minor", ""));
		}

		#endregion ICustomSerializable

		#region Public Properties

		public int Major
		{
			get { return _major; }
			set { _major = value; }
		}

		public int Minor
		{
			get { return _minor; }
			set { _minor = value; }
		}

		#endregion Public Properties

		#region Public Methods

		public override string ToString()
		{
			return (String.Format(Strings.VersionFormat, _major, _minor));
		}

		#endregion Public Methods

		#region IValidate

		/// <summary>
		/// Adds one error for each component still at -1; a default-constructed instance yields two
		/// messages, minor first.
		/// </summary>
		public ArrayList Validate()
		{
			var validationMessages = new ArrayList();
			string onObject = GetType().Name;
			string onFullyQualifiedObject = GetType().AssemblyQualifiedName;

			if (Minor.Equals(-1))
			{
				validationMessages.Add(new ValidationMessage(Severity.Error, onObject, onFullyQualifiedObject,
															 Strings.InvalidMinorVersion));
			}

			if (Major.Equals(-1))
			{
				validationMessages.Add(new ValidationMessage(Severity.Error, onObject, onFullyQualifiedObject,
															 Strings.InvalidMajorVersion));
			}

			return (validationMessages);
		}

		public void Validate(ArrayList validationMessages)
		{
			validationMessages.AddRange(Validate());
		}

		#endregion IValidate

		#region Private Properties

		/// <summary>
		/// -1 marks a component that has not been set, and Validate relies on this value.
		/// </summary>
		private int _major = -1;
		private int _minor = -1;

		#endregion Private Properties
	}
}
