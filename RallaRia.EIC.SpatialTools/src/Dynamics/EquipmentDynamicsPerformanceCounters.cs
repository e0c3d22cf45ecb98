/*
 * Wraps three Windows performance counters for equipment dynamics: wrapper count, time shifter
 * entries and current relative time. Every method that touches a counter is conditional on
 * PerformanceMonitor, so without that symbol their calls are removed and the class does nothing.
 * With it, Initialize rebuilds the counter category and the public methods update counters once
 * they exist.
 */
using System.Diagnostics;

namespace RallaRia.EIC.SpatialTools.Dynamics
{
	public class EquipmentDynamicsPerformanceCounters
	{
		const string _categoryNameEquipmentDynamics = "RallaRia.EIC.SpatialTools.Dynamics";
		const string _counterNameWrapperCount = "Spatial Layer Wrappers";
		const string _counterNameTimeShifterEntries = "Time Shifter Entries";
		const string _counterNameCurrentRelativeTime = "Current Relative Time";

		/// <summary>
		/// Stay null until Initialize runs, which turns every update into a no-op.
		/// </summary>
		PerformanceCounter _performanceCounterWrapperCount = null;
		PerformanceCounter _performanceCounterTimeShifterEntries = null;
		PerformanceCounter _performanceCounterCurrentRelativeTime = null;

		public EquipmentDynamicsPerformanceCounters()
		{
		}

		/// <summary>
		/// Deletes any existing category and recreates it from the three definitions below, then
		/// opens each counter writable and resets it to zero; changing categories needs rights to
		/// modify the machine's performance counter registration.
		/// </summary>
		[Conditional("PerformanceMonitor")]
		private void Initialize()
		{
			if (PerformanceCounterCategory.Exists(_categoryNameEquipmentDynamics))
			{
				PerformanceCounterCategory.Delete(_categoryNameEquipmentDynamics);
			}

			if (!PerformanceCounterCategory.Exists(_categoryNameEquipmentDynamics))
			{
				CounterCreationDataCollection counterCollection = new CounterCreationDataCollection();
				counterCollection.Add(CreateWrapperCount());
				counterCollection.Add(CreateTimeShifterEntries());
				counterCollection.Add(CreateCurrentRelativeTime());
				PerformanceCounterCategory.Create(_categoryNameEquipmentDynamics, "Equipment Dynamics metrics", PerformanceCounterCategoryType.MultiInstance, counterCollection);
			}

			_performanceCounterWrapperCount = new PerformanceCounter(_categoryNameEquipmentDynamics, _counterNameWrapperCount, false);
			_performanceCounterWrapperCount.RawValue = 0;
			_performanceCounterTimeShifterEntries = new PerformanceCounter(_categoryNameEquipmentDynamics, _counterNameTimeShifterEntries, false);
			_performanceCounterTimeShifterEntries.RawValue = 0;
			_performanceCounterCurrentRelativeTime = new PerformanceCounter(_categoryNameEquipmentDynamics, _counterNameCurrentRelativeTime, false);
			_performanceCounterCurrentRelativeTime.RawValue = 0;

		}

		/// <summary>
		/// 64-bit because it receives the long passed to SetCurrentRelativeTime.
		/// </summary>
		private static CounterCreationData CreateCurrentRelativeTime()
		{
			return new CounterCreationData
			       	{
			       		CounterName = _counterNameCurrentRelativeTime,
			       		CounterType = PerformanceCounterType.NumberOfItems64
			       	};
		}

		private static CounterCreationData CreateTimeShifterEntries()
		{
			return new CounterCreationData
			       	{
			       		CounterName = _counterNameTimeShifterEntries,
			       		CounterType = PerformanceCounterType.NumberOfItems32
			       	};
		}

		private static CounterCreationData CreateWrapperCount()
		{
			return new CounterCreationData
			       	{
			       		CounterName = _counterNameWrapperCount,
			       		CounterType = PerformanceCounterType.NumberOfItems32
			       	};
		}

		/// <summary>
		/// Each update checks its counter for null, so calls made before Initialize are skipped.
		/// </summary>
		[Conditional("PerformanceMonitor")]
		public void IncrementWrapperCount()
		{
			if (_performanceCounterWrapperCount != null)
				_performanceCounterWrapperCount.Increment();
		}

		[Conditional("PerformanceMonitor")]
		public void DecrementWrapperCount()
		{
			if (_performanceCounterWrapperCount != null)
				_performanceCounterWrapperCount.Decrement();
		}

		[Conditional("PerformanceMonitor")]
		public void IncrementTimeShifterEntries()
		{
			if (_performanceCounterTimeShifterEntries != null)
				_performanceCounterTimeShifterEntries.Increment();
		}

		[Conditional("PerformanceMonitor")]
		public void DecrementTimeShifterEntries()
		{
			if (_performanceCounterTimeShifterEntries != null)
				_performanceCounterTimeShifterEntries.Decrement();
		}

		/// <summary>
		/// Overwrites the raw value rather than incrementing, so the counter shows the latest time
		/// passed in.
		/// </summary>
		[Conditional("PerformanceMonitor")]
		public void SetCurrentRelativeTime(long time)
		{
			if (_performanceCounterCurrentRelativeTime != null)
				_performanceCounterCurrentRelativeTime.RawValue = time;
		}
	}
}
