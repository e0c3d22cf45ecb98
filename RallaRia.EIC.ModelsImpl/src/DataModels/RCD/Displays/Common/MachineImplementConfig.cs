/*
 * Keeps a machine-implement configuration as a list of connections, filled from an optional array
 * at construction.
 */
namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	using System.Collections.Generic;
	using System.ComponentModel;
	using RallaRia.EIC.Models.RCD.Log;
	using RallaRia.EIC.ModelsImpl.DataModels;

	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public class MachineImplementConfig : IMachineImplementConfiguration
	{
		private List<IConnection> _connections = new List<IConnection>();

		public MachineImplementConfig(InitialBlockTypeLogTaskRegionConnection[] connections)
		{
			// A null array leaves the list empty instead of throwing.
			if (connections != null)
			{
				_connections.AddRange(connections);
			}
		}

		[TypeConverterAttribute(typeof(CollectionConverter<IConnection>))]
		public IList<IConnection> Connections
		{
			get
			{
				// Returns the backing list itself, so edits by callers change this configuration.
				return _connections;
			}
		}
	}
}
