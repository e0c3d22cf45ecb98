/*
 * Holds a non-empty domain ID that refers to a unit-of-measure system.
 */
using System;

namespace RallaRia.UnitSystem {
	public class UnitOfMeasureSystemReference {
		private readonly string _domainID;
		public UnitOfMeasureSystemReference(string domainID) {
			if (string.IsNullOrEmpty(domainID)) {
				throw new System.ArgumentException (string.Format(Strings.RequiredArgumentData, "domainID"));
			}
			_domainID = domainID;
		}
		public string DomainID {
			get {
				return _domainID;
			}
		}
	}
}
