/*
 * A unit defined by a scale and an offset from a base value; it converts linearly to another unit
 * in the same representation, or through the representation otherwise.
 */
using System;

namespace RallaRia.UnitSystem {
	[Serializable]
	public class UnitOfMeasureScalar : UnitOfMeasure {
		private double _scale;
		private double _baseOffset;

		public UnitOfMeasureScalar(UnitSystemManager unitSystem, UnitRepresentation unitRepresentation, string label, string name, string domainID, string plural, double scale, double baseOffset) : base(unitSystem, unitRepresentation, label, name, domainID, plural) {
			// Zero is rejected because every conversion into this unit divides by its Scale.
			if (scale == 0) {
				throw new ArgumentException(string.Format(Strings.InvalidArgument, "scale"));
			}
			_scale = scale;
			_baseOffset = baseOffset;
		}

		public double Scale {
			get {
				return _scale;
			}
		}

		public double BaseOffset {
			get {
				return _baseOffset;
			}
		}

		public override double ConvertTo (UnitOfMeasure target, double source) {
			if (target == null) {
				throw new ArgumentNullException("target");
			}
			double returnValue = source;
			if (UnitRepresentation == target.UnitRepresentation) {
				// The value is mapped to the base, then out to the target; with scale 2 and offset
				// 5, converting 10 to a target with scale 4 and offset 1 gives (20+5-1)/4 = 6.
				returnValue = (source * _scale + _baseOffset - ((UnitOfMeasureScalar)target).BaseOffset) / ((UnitOfMeasureScalar)target).Scale;
			} else if (UnitType == target.UnitType) {
				returnValue = UnitRepresentation.ConvertTo(this, target as UnitOfMeasureComposite, source);
			} else {
				throw new UOMUnitTypeException (string.Format(Strings.DifferentUnitType, "UnitOfMeasureScalar.ConvertTo()"));
			}
			return returnValue;
		}
	}
}
