/*
 * Converts values between composite units, meaning units built from an ordered list of components,
 * each pairing a unit with a power and a numerator or denominator flag. Convert pairs the source
 * and target components by position and converts through each pair's own units, once per unit of
 * power. ConvertTo uses that path when both units share a representation, and otherwise hands the
 * work to the composite representation. The nested collection is a read view over the composite's
 * private list, and it can only grow at the front.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace RallaRia.UnitSystem {
	/*----------------------------------------------------------------------------
	 * How to Use Composite<br/>
	 * eg. to convert metre/second to kilometre/hour.<br/>
	 * 1. You need two composites 'm/s' and 'km/h', whose components are put in order.<br/>
	 * 2. In 'm/s', m(metre) should be the first component.<br/>
	 *    In 'km/h', km(kilometre) should be the first component.<br/>
	---------------------------------------------------------------------------*/
	/// <summary>
	/// This class contain one or more instance of UnitOfMeasureComponent
	/// eg. Meter/Second^2 => composed of Meter power 1 and Second power 2.
	/// </summary>
	[Serializable]
	public class UnitOfMeasureComposite : UnitOfMeasure {
		/// <summary>
		/// Public view over the list below; ConvertTo passes its ToArray snapshot to Convert.
		/// </summary>
		public readonly UnitOfMeasureComponentCollection UnitOfMeasureComponents;
		/// <summary>
		/// Order is significant, because Convert matches components of two composites by index, not
		/// by unit.
		/// </summary>
		private ArrayList _unitOfMeasureComponents = new ArrayList();

		public UnitOfMeasureComposite(UnitSystemManager unitSystem, 
			UnitRepresentation unitRepresentation, 
			string label, 
			string name, 
			string domainID, string plural) : base(unitSystem, unitRepresentation, label, name, domainID, plural) {
			UnitOfMeasureComponents = new UnitOfMeasureComponentCollection(this);
		}

		/// <summary>
		/// Empty arrays return the source unchanged. For example, 10 m/s to km/h: metre to
		/// kilometre runs once on 10; then, for the denominator, hour to second runs once, so with
		/// hour scale 3600 and second scale 1 the value is multiplied by 3600, giving 36.
		/// </summary>
		public static double Convert(UnitOfMeasureComponent[] sourceUnitOfMeasureComponents, UnitOfMeasureComponent[] targetUnitOfMeasureComponents, double source)
		{
			double returnValue = source;
			if (null == sourceUnitOfMeasureComponents)
			{
				throw new ArgumentNullException("sourceUnitOfMeasureComponents", "UnitOfMeasureComposite.Conver()");
			}
			if (null == targetUnitOfMeasureComponents)
			{
				throw new ArgumentNullException("targetUnitOfMeasureComponents", "UnitOfMeasureComposite.Convert()");
			}
			if (targetUnitOfMeasureComponents.Length != sourceUnitOfMeasureComponents.Length)
			{
				throw new UOMUnitOfMeasureComponentsException(string.Format(Strings.DifferentNumberOfComponents, "UnitOfMeasureComposite.Convert()"));
			}
			for (int unitOfMeasureIndex = 0; unitOfMeasureIndex < sourceUnitOfMeasureComponents.Length; ++unitOfMeasureIndex)
			{
				UnitOfMeasureComponent sourceComponent = sourceUnitOfMeasureComponents[unitOfMeasureIndex];
				UnitOfMeasureComponent targetComponent = targetUnitOfMeasureComponents[unitOfMeasureIndex];
				// Each pair must agree on unit type, power and numerator flag, or the whole
				// conversion fails before any further component is used.
				if ((sourceComponent.UnitOfMeasure.UnitType != targetComponent.UnitOfMeasure.UnitType)
					|| (sourceComponent.Power != targetComponent.Power) || (sourceComponent.Numerator != targetComponent.Numerator))
				{
					throw new UOMUnitOfMeasureComponentsException(string.Format(Strings.TwoComponentsAreNotMatched, "UnitOfMeasureComposite.Convert()"));
				}
				// A numerator unit scales the value directly, so the value goes from source to
				// target.
				if (sourceComponent.Numerator)
				{
					for (int index = 0; index < sourceComponent.Power; ++index)
					{
						returnValue = sourceComponent.UnitOfMeasure.ConvertTo(targetComponent.UnitOfMeasure, returnValue);
					}
				}
				else
				{
					// A denominator unit scales the value inversely, so the direction is reversed
					// and the value goes from target to source.
					for (int index = 0; index < targetComponent.AbsPower; ++index)
					{
						returnValue = targetComponent.UnitOfMeasure.ConvertTo(sourceComponent.UnitOfMeasure, returnValue);
					}
				}
			}
			return returnValue;
		}

		public override double ConvertTo (UnitOfMeasure target, double source) {
			if (target == null) {
				throw new ArgumentNullException("target", "UnitOfMeasureComposite.ConvertTo()");
			}
			double returnValue = source;
			// With a shared representation, the same instance returns the value unchanged and any
			// other composite goes through Convert; with different representations, the composite
			// representation does the conversion.
			if (IsSameUnitType (target)) {
				if (UnitRepresentation == target.UnitRepresentation) {
					if (target == this) {
						returnValue = source;
					}
					else {
						UnitOfMeasureComposite targetComposite = target as UnitOfMeasureComposite;
						returnValue = Convert(UnitOfMeasureComponents.ToArray(), targetComposite.UnitOfMeasureComponents.ToArray(), source);
					}
				}
				else {
					CompositeUnitRepresentation unitRepresentationComposite = UnitRepresentation as CompositeUnitRepresentation;
					returnValue = unitRepresentationComposite.ConvertTo (this, target, source);
				}
			} else {
				throw new UOMUnitTypeException (string.Format(Strings.DifferentUnitType, "UnitOfMeasureComposite.ConvertTo()"));
			}

			return returnValue;
		}

		[Serializable]
		public class UnitOfMeasureComponentCollection : System.Collections.ICollection {
			private readonly UnitOfMeasureComposite _unitOfMeasureCompositeParent;

			internal UnitOfMeasureComponentCollection(UnitOfMeasureComposite unitOfMeasureCompositeParent) {
				if (unitOfMeasureCompositeParent == null) {
                    throw new ArgumentNullException("unitOfMeasureCompositeParent");
				}
				_unitOfMeasureCompositeParent = unitOfMeasureCompositeParent;
			}
				
			public bool IsSynchronized {
				get {
					return _unitOfMeasureCompositeParent._unitOfMeasureComponents.IsSynchronized;
				}
			}

			public int Count {
				get {
					return _unitOfMeasureCompositeParent._unitOfMeasureComponents.Count;
				}
			}
			public void CopyTo (Array array, int index) {
				_unitOfMeasureCompositeParent._unitOfMeasureComponents.CopyTo(array, index);
			}
			public void CopyTo (UnitOfMeasureComponent[] unitOfMeasureComponentArray, int index) {
				_unitOfMeasureCompositeParent._unitOfMeasureComponents.CopyTo(unitOfMeasureComponentArray, index);
			}
			public object SyncRoot {
				get {
					return _unitOfMeasureCompositeParent._unitOfMeasureComponents.SyncRoot;
				}
			}
			public System.Collections.IEnumerator GetEnumerator () {
				return _unitOfMeasureCompositeParent._unitOfMeasureComponents.GetEnumerator();
			}
			/// <summary>
			/// Returns the first component whose unit equals the given one, compared with ==, or
			/// null when none matches.
			/// </summary>
			public UnitOfMeasureComponent this[UnitOfMeasure unitOfMeasure] {
				get {
					if (unitOfMeasure == null) {
						throw new ArgumentNullException("unitOfMeasure");
					}
					foreach (UnitOfMeasureComponent component in _unitOfMeasureCompositeParent._unitOfMeasureComponents) {
						if (component.UnitOfMeasure == unitOfMeasure) {
							return component;
						}
					}
					return null;
				}
			}
			/// <summary>
			/// The as cast yields null for a stored item that is not a component; an index out of
			/// range throws from the underlying list.
			/// </summary>
			public UnitOfMeasureComponent this[int index] {
				get {
					return _unitOfMeasureCompositeParent._unitOfMeasureComponents[index] as UnitOfMeasureComponent;
				}
			}
			/// <summary>
			/// Inserting at index 0 means the component added last ends up first in the order that
			/// Convert relies on.
			/// </summary>
			internal void AddToFront (UnitOfMeasure unitOfMeasure, double power) {
				if (unitOfMeasure == null) {
					throw new ArgumentNullException("unitOfMeasure", "UnitOfMeasureComponentCollection.AddToFront()");
				}
				_unitOfMeasureCompositeParent._unitOfMeasureComponents.Insert(0, new UnitOfMeasureComponent(unitOfMeasure, power));
			}
			/// <summary>
			/// The array is sized to the current count, so it is a snapshot and later insertions do
			/// not change it.
			/// </summary>
			public UnitOfMeasureComponent[] ToArray () {
				UnitOfMeasureComponent[] unitOfMeasureComponentArray = new UnitOfMeasureComponent[this._unitOfMeasureCompositeParent._unitOfMeasureComponents.Count];
				this.CopyTo(unitOfMeasureComponentArray, 0);
				return unitOfMeasureComponentArray;
			}
		}
	}
}
