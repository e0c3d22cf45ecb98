/*
 * Gives internal code a way to register units, unit types and unit-of-measure systems with the
 * manager it was built with. Each method rejects null and then forwards to the matching manager
 * call. The manager reference is not serialized.
 */
using System;

namespace RallaRia.UnitSystem {
	[Serializable]
	class UnitSystemExtension {
		[NonSerialized]
		private UnitSystemManager _unitSystem;
		
		internal UnitSystemExtension (UnitSystemManager unitSystem)	{
			if (unitSystem == null) {
				throw new ArgumentNullException("unitSystem");
			}
			_unitSystem = unitSystem;
		}
		
		internal void CacheUnitOfMeasure (UnitOfMeasure unitOfMeasure) {
			if (unitOfMeasure == null) {
				throw new ArgumentNullException("unitOfMeasure", "UnitSystemExtension.CacheUnitOfMeasure()");
			}
			_unitSystem.SafelyAdd(unitOfMeasure);
		}
		
		internal void CacheUnitType(UnitType unitType) {
			if (unitType == null) {
				throw new ArgumentNullException("unitType");
			}
			_unitSystem.AddUnitType(unitType);
		}
		
		internal void CacheUnitOfMeasureSystem(UnitOfMeasureSystem unitOfMeasureSystem) {
			if (unitOfMeasureSystem == null) {
				throw new ArgumentNullException("unitOfMeasureSystem", "UnitSystemExtension.CacheUnitOfMeasureSystem()");
			}
			_unitSystem.AddUnitOfMeasureSystem(unitOfMeasureSystem);
		}
	}
}
