using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;

using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.RCD.ExportData {
	/// <summary>
	/// Class for holding seed weight information.
	/// </summary>
	[Serializable]
	public class SeedWeight : MarshalByRefObject, ICustomSerializable {
		private VariableNumber _seedsPerContainer;
		private VariableNumber _seedsPerMass;
		private VariableNumber _weightPer1000Seed;
		private VariableNumber _weightPerContainer;

		/// <summary>
		/// Get/set the seed's per container setting.
		/// </summary>
		public VariableNumber SeedsPerContainer {
			get { return _seedsPerContainer; }
			set { _seedsPerContainer = value; }
		}

		/// <summary>
		/// Get/set the seed's per unit mass setting.
		/// </summary>
		public VariableNumber SeedsPerMass {
			get { return _seedsPerMass; }
			set { _seedsPerMass = value; }
		}

		/// <summary>
		/// Get/set 1000 seed's weight setting.
		/// </summary>
		public VariableNumber WeightPer1000Seed {
			get { return _weightPer1000Seed; }
			set { _weightPer1000Seed = value; }
		}

		/// <summary>
		/// Get/set the weight per container setting.
		/// </summary>
		public VariableNumber WeightPerContainer {
			get { return _weightPerContainer; }
			set { _weightPerContainer = value; }
		}

		/// <summary>
		/// Default (no argument) ctor.
		/// </summary>
		public SeedWeight() {
		}

		/// <summary>
		/// Create a new SeedWeight using the specified seedsPerContainer, seedsPerMass, 
		/// weightPer1000Seed and weightPerContainer.
		/// </summary>
		/// <param name="seedsPerContainer">The seeds per container setting.</param>
		/// <param name="seedsPerMass">The seeds per unit mass setting.</param>
		/// <param name="weightPer1000Seed">The weight of 1000 seeds setting.</param>
		/// <param name="weightPerContainer">The weight per container setting.</param>
		public SeedWeight(VariableNumber seedsPerContainer, VariableNumber seedsPerMass,
			VariableNumber weightPer1000Seed, VariableNumber weightPerContainer) {
			this.SeedsPerContainer = seedsPerContainer;
			this.SeedsPerMass = seedsPerMass;
			this.WeightPer1000Seed = weightPer1000Seed;
			this.WeightPerContainer = weightPerContainer;
		}

		/* ICustomSerializable */
		#region ICustomSerializable Members

		/// <summary>
		/// serialization method for the xml schema.
		/// </summary>
		/// <param name="xmlWriter"></param>
		/// <param name="versionInfo"></param>
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo) {

			xmlWriter.WriteStartElement("SeedWeight", "urn:schemas-rallaria-com:RCD:Setup");

			// Each setting is written only when set, so a missing element on read leaves the
			// matching field null.
			if (_seedsPerContainer != null) {
				// This element is named from the value's representation, not a fixed name, so it
				// reads back only if that representation's name matches a case in DeSerialize.
				RcdSerialize.WriteVRElement(xmlWriter, _seedsPerContainer.Representation.ToString(), _seedsPerContainer);
			}

			if (_seedsPerMass != null) {
				RcdSerialize.WriteVRElement(xmlWriter, "vrSeedsPerMass", _seedsPerMass);
			}

			if (_weightPerContainer != null) {
				// Named from the value's representation like the seeds-per-container element, so
				// reading it back depends on the representation name being the one DeSerialize
				// expects.
				RcdSerialize.WriteVRElement(xmlWriter, _weightPerContainer.Representation.ToString(), _weightPerContainer);
			}

			if (_weightPer1000Seed != null) {
				RcdSerialize.WriteVRElement(xmlWriter, "vrWeightPer1000Seed", _weightPer1000Seed);
			}

			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// deserialization method for the xml schema.
		/// </summary>
		/// <param name="xpathNavigator"></param>
		/// <param name="versionInfo"></param>
		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo) {

			// Children are scanned in any order and unknown names are skipped; if an element
			// repeats, the last one wins.
			if (xpathNavigator.MoveToFirstChild()) {
				do {
					switch (xpathNavigator.LocalName) {
						case "vrSeedsPerContainer":
							_seedsPerContainer = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
							break;
						case "vrSeedsPerMass":
							_seedsPerMass = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
							break;
						case "vrWeightPerContainer":
							_weightPerContainer = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
							break;
						case "vrWeightPer1000Seed":
							_weightPer1000Seed = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
							break;
					}

				}
				while (xpathNavigator.MoveToNext());
				// Returns the navigator to this element so the caller's sibling walk carries on
				// from here.
				xpathNavigator.MoveToParent();
			}
		}

		/// <summary>
		/// validation method to see if the class contains the correct xml schema.
		/// </summary>
		/// <returns> An arraylist of validation messages (if any). </returns>
		public ArrayList Validate() {

			ArrayList validationMessages = new ArrayList();
			string className = this.GetType().Name;
			string classType = this.GetType().AssemblyQualifiedName;

			// All four empty and exactly one set both give the same error; the next branch catches
			// the single-setting case.
			if (_seedsPerContainer == null && _seedsPerMass == null && _weightPer1000Seed == null && _weightPerContainer == null) {
				validationMessages.Add(new ValidationMessage(Severity.Error, className, classType, Strings.SeedWeightInvalid));
			} else {
				int count = 0;
				if (_seedsPerContainer != null)
					count++;
				if (_seedsPerMass != null)
					count++;
				if (_weightPer1000Seed != null)
					count++;
				if (_weightPerContainer != null)
					count++;
				// At least two of the four settings are required. For example, seeds per container
				// plus weight per container passes, while weight per 1000 seeds alone fails.
				if (count < 2) {
					validationMessages.Add(new ValidationMessage(Severity.Error, className, classType, Strings.SeedWeightInvalid));
				}
			}

			return validationMessages;
		}

		/// <summary>
		///  validation method to see if the class contains the correct xml schema.
		/// </summary>
		/// <param name="validationMessages"> ArrayList of validation messages.</param>
		public void Validate(ArrayList validationMessages) {
			validationMessages.AddRange(Validate());
		}

		#endregion
	}	
}
