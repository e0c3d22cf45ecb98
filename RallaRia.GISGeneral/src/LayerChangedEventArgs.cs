/*
 * Event arguments carrying the kind of layer change, fixed at construction and read-only
 * afterwards.
 */
using System;

namespace RallaRia.GISGeneral
{
	public class LayerChangedEventArgs: EventArgs 
	{
		public LayerChangedEventArgs(LayerChangeType changeType)
		{
			_changeType = changeType;
		}

		private LayerChangeType _changeType;
		public LayerChangeType ChangeType
		{
			get{return _changeType;}
		}
	}
}
