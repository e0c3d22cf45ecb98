/*
 * Stands in for a unit-of-measure system during deserialization: it reads back the stored domain
 * ID and, as an object reference, is replaced by the matching system from the manager singleton.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace RallaRia.UnitSystem {
	[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
	[Serializable]
	[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
	internal sealed class UnitOfMeasureSystemSerializer : IObjectReference, ISerializable {
		private string _domainID;

		private UnitOfMeasureSystemSerializer(SerializationInfo info, StreamingContext context) {
			_domainID = info.GetString("domainID");
		}

		/// <summary>
		/// The system comes from the manager singleton, not from the serialized data, so it must
		/// already be registered under this ID.
		/// </summary>
		public object GetRealObject (StreamingContext context) {
			return UnitSystemManager.Instance.UnitOfMeasureSystems[_domainID];
		}

		#region ISerializable Members

		public void GetObjectData (SerializationInfo info, StreamingContext context) {
		}

		#endregion
	}
}
