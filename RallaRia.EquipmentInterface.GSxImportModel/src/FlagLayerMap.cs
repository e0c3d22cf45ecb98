/*
 * Tracks flags that are currently recording, keyed by FlagNumber, and feeds each incoming position
 * to them. Layer flags stay active across calls until RemoveFlagLayer, while point flags receive
 * only the next ProcessFlags position and are then dropped.
 */
using System;
using System.Collections;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.Models.GSx.Import
{
	public class FlagLayerMap
	{
		private Hashtable _activeFlagLayers = new Hashtable(16);
		private Hashtable _activePointFlags = new Hashtable(16);

		/// <summary>
		/// If a flag with the same number is already active, the new flag is ignored and the first
		/// one keeps receiving points.
		/// </summary>
		public void AddFlagLayer(Flag flag)
		{
			if (!_activeFlagLayers.Contains(flag.FlagNumber))
			{
				_activeFlagLayers[flag.FlagNumber] = flag;
			}
		}

		public void AddPointFlagLayer(Flag flag)
		{
			// don't want to add the flag if we're already adding another point
			if (!_activePointFlags.Contains(flag.FlagNumber))
			{
				_activePointFlags[flag.FlagNumber] = flag;
			}
		}

		public void RemoveFlagLayer(int flagNumber)
		{
			if (_activeFlagLayers.Contains(flagNumber))
			{
				_activeFlagLayers.Remove(flagNumber);
			}
		}

		/// <summary>
		/// Each active flag gets the point, the current width and the delta time in milliseconds;
		/// StartTime is set only when not yet specified, so it keeps the time of the flag's first
		/// point.
		/// </summary>
		public void ProcessFlags(double longitude, double latitude, VariableNumber width, DateTime startTime, long deltaTime)
		{
			foreach (Flag f in _activeFlagLayers.Values)
			{
				f.AddPoint(longitude, latitude);
				f.SpatialLayer.Width = width;
                if (!f.StartTimeSpecified)
				{
					f.StartTime = startTime;
				}
                f.SpatialLayer.DeltaTime = new VariableNumber("vrDeltaTime", UnitSystemManager.Instance.UnitOfMeasures["ms"], (double)deltaTime);
			}
			foreach (Flag f in _activePointFlags.Values)
			{
				f.AddPoint(longitude, latitude);
				f.SpatialLayer.Width = width;
				if (!f.StartTimeSpecified)
				{
					f.StartTime = startTime;
				}
                f.SpatialLayer.DeltaTime = new VariableNumber("vrDeltaTime", UnitSystemManager.Instance.UnitOfMeasures["ms"], (double)deltaTime);
			}
		    
			_activePointFlags.Clear();
		}
	}
}
