using System;

namespace RallaRia.EIC.Models.RCD.Log
{
	/// <summary>
	/// Class representing the equipment blanking dynamics.
	/// </summary>
	public class EquipmentDynamicsInfo
	{
		/// <summary>
		/// -1 marks a value as never set. The setters reject negatives, so -1 can only come from
		/// these initialisers, and the Specified properties rely on that.
		/// </summary>
		private int _statusOnTransitionDelay = -1;
		private int _statusOffTransitionDelay = -1;
		private double _overrideYieldDelay = -1;
		private double _overrideMoistureDelay = -1;
		private double _overrideSPFHYieldDelay = -1;
		private double _overrideSPFHMoistureDelay = -1;

		/// <summary>
		/// Leaves all delays at -1, so every Specified property reports false until a delay is
		/// assigned.
		/// </summary>
		public EquipmentDynamicsInfo(bool useStatusTransitionFilter, bool useHarvestFilter)
		{
			UseStatusTransitionFilter = useStatusTransitionFilter;
			UseHarvestFilter = useHarvestFilter;
		}

		/// <exception cref="ArgumentOutOfRangeException"> - If the argument StatusOnTransitionDelay, StatusOffTransitionDelay, OverrideYieldDelay, OverrideMoistureDelay is less than 0.</exception>
		public EquipmentDynamicsInfo(bool useStatusTransitionFilter, bool useHarvestFilter, int statusOnTransitionDelay, int statusOffTransitionDelay, double overrideYieldDelay, double overrideMoistureDelay) : this(useStatusTransitionFilter, useHarvestFilter)
		{
			StatusOnTransitionDelay = statusOnTransitionDelay;
			StatusOffTransitionDelay = statusOffTransitionDelay;
			OverrideYieldDelay = overrideYieldDelay;
			OverrideMoistureDelay = overrideMoistureDelay;
		}

		/// <exception cref="ArgumentOutOfRangeException"> - If the argument StatusOnTransitionDelay, StatusOffTransitionDelay, OverrideYieldDelay, OverrideMoistureDelay, OverrideSPFHYieldDelay, OverrideSPFHMoistureDelay is less than 0.</exception>
		public EquipmentDynamicsInfo(bool useStatusTransitionFilter, bool useHarvestFilter, int statusOnTransitionDelay, int statusOffTransitionDelay, double overrideYieldDelay, double overrideMoistureDelay, double overrideSPFHYieldDelay, double overrideSPFHMoistureDelay) : this(useStatusTransitionFilter, useHarvestFilter, statusOnTransitionDelay, statusOffTransitionDelay, overrideYieldDelay, overrideMoistureDelay)
		{
			OverrideSPFHYieldDelay = overrideSPFHYieldDelay;
			OverrideSPFHMoistureDelay = overrideSPFHMoistureDelay;
		}

		public bool UseStatusTransitionFilter { get; set; }

		public bool UseHarvestFilter { get; set; }

		/// <summary>
		/// True once any value has been assigned, zero included; the delay cannot be reset to
		/// unspecified afterwards.
		/// </summary>
		public bool StatusOnTransitionDelaySpecified
		{
			get { return !(_statusOnTransitionDelay == -1); }
		}

		/// <exception cref="ArgumentOutOfRangeException">If the value is less than 0.</exception>
		public int StatusOnTransitionDelay
		{
			get { return _statusOnTransitionDelay; }
			set
			{
				// Zero is accepted and counts as specified.
				if(value < 0) throw new ArgumentOutOfRangeException("value");
				_statusOnTransitionDelay = value;
			}
		}

		public bool StatusOffTransitionDelaySpecified
		{
			get { return !(_statusOffTransitionDelay == -1); }
		}

		/// <exception cref="ArgumentOutOfRangeException">If the value is less than 0.</exception>
		public int StatusOffTransitionDelay
		{
			get { return _statusOffTransitionDelay; }
			set
			{
				if(value < 0) throw new ArgumentOutOfRangeException("value");
				_statusOffTransitionDelay = value;
			}
		}

		public bool OverrideYieldDelaySpecified
		{
			// An exact comparison with -1 is reliable because -1 is stored exactly and the setter
			// never stores a negative.
			get { return !(_overrideYieldDelay == -1); }
		}

		/// <exception cref="ArgumentOutOfRangeException">If the value is less than 0.</exception>
		public double OverrideYieldDelay
		{
			get { return _overrideYieldDelay; }
			set
			{
				// NaN compares false with 0, passes this check and is stored, and NaN != -1, so it
				// reports as specified.
				if(value < 0) throw new ArgumentOutOfRangeException("value");
				_overrideYieldDelay = value;
			}
		}

		public bool OverrideMoistureDelaySpecified
		{
			get { return !(_overrideMoistureDelay == -1); }
		}

		/// <exception cref="ArgumentOutOfRangeException">If the value is less than 0.</exception>
		public double OverrideMoistureDelay
		{
			get { return _overrideMoistureDelay; }
			set
			{
				if (value < 0) throw new ArgumentOutOfRangeException("value");
				_overrideMoistureDelay = value;
			}
		}

		public bool OverrideSPFHYieldDelaySpecified
		{
			get { return !(_overrideSPFHYieldDelay == -1); }
		}

		/// <exception cref="ArgumentOutOfRangeException">If the value is less than 0.</exception>
		public double OverrideSPFHYieldDelay
		{
			get { return _overrideSPFHYieldDelay; }
			set
			{
				if (value < 0) throw new ArgumentOutOfRangeException("value");
				_overrideSPFHYieldDelay = value;
			}
		}

		public bool OverrideSPFHMoistureDelaySpecified
		{
			get { return !(_overrideSPFHMoistureDelay == -1); }
		}

		/// <exception cref="ArgumentOutOfRangeException">If the value is less than 0.</exception>
		public double OverrideSPFHMoistureDelay
		{
			get { return _overrideSPFHMoistureDelay; }
			set
			{
				if (value < 0) throw new ArgumentOutOfRangeException("value");
				_overrideSPFHMoistureDelay = value;
			}
		}

		/// <summary>
		/// Get the default blanking delay. Given that the supplied DynamicInfo will now always be returned by GetDynamics,
		/// this function should only be used if the controller implementation returns null or an exception is thrown.
		/// </summary>
		public static EquipmentDynamicsInfo GetDefaultEquipmentDynamicsInfo()
		{
			// Every delay is specified: both transition delays are 0, yield 14 and moisture 18,
			// SPFH yield 0 and SPFH moisture 6. Both filters are enabled. A new instance is
			// returned on each call, so callers may modify it.
			return new EquipmentDynamicsInfo(true, true, 0, 0, 14, 18, 0, 6);
		}
	}
}
