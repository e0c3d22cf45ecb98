/*
 * Holds a non-empty unit label that refers to a unit of measure.
 */
using System;

namespace RallaRia.UnitSystem {
	public class UnitOfMeasureReference {
		private readonly string _label;

		public UnitOfMeasureReference(string label) {
			if (string.IsNullOrEmpty(label)) {
				throw new System.ArgumentException(string.Format(Strings.RequiredArgumentData, "label"));
			}
			_label = label;
		}

		public string Label {
			get {
				return _label;
			}
		}
	}
}
