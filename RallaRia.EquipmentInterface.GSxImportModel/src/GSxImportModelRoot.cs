using System;
using System.Collections.Generic;
using RallaRia.EquipmentInterface;
using RallaRia.EquipmentInterface.Domain;
using System.Xml.Serialization;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.EquipmentInterface.GSxImportModel.Utility;

using RallaRia.GISGeneral;
using RallaRia.GISGeneral.DefaultImplementation;
using RallaRia.EquipmentInterface.SpatialLibrary;
using RallaRia.Exceptions;
using sl = RallaRia.EquipmentInterface.SpatialLayerWrapper;

namespace RallaRia.EquipmentInterface.GSxImportModel
{
   /// <summary>
   /// This is the root object of the datamodel. It holds lists  of pointers to the
   /// different data model types.
   /// </summary>
    public class GsxImportModelRoot : EicDataModelRoot, System.Collections.IEnumerable
    {
       // Collections
       private List<Client> _clientList = new List<Client>();
       /// <summary>
       /// Implement types are cleared before this list is emptied, and the enumerator yields them
       /// last, after clients and machine types.
       /// </summary>
       private List<ImplementType> _implementTypes = new List<ImplementType>();
       private List<MachineType> _machineTypes = new List<MachineType>();
       /// <summary>
       /// Assigns are never deduplicated, so the same instance can appear more than once, and they
       /// are left out of enumeration.
       /// </summary>
       private List<Assign> _assigns = new List<Assign>();

       /// <summary>
       /// Constructor
       /// </summary>
       /// <param name="providerName">The provider name</param>
       /// <param name="providerID">The unique provider ID</param>
       /// <param name="providerVersion">The provider version</param>
       public GsxImportModelRoot(string providerName, Guid providerID, Version providerVersion)
           : base("RallaRia.EquipmentInterface.GSxImportModel", new Version(1, 0, 0, 0), providerName, providerID, providerVersion)
       {
       }

       /// <summary>
       /// Clients entered in the data model.
       /// </summary>
       public List<Client> Client
       {
           get
           {
               return _clientList;
           }
       }

       /// <summary>
       /// ImplementTypes entered in the data model.
       /// </summary>
       public List<ImplementType> ImplementType
       {
           get
           {
               return _implementTypes;
           }
       }

       /// <summary>
       /// MachineTypes entered in the data model.
       /// </summary>
       public List<MachineType> MachineType
       {
           get
           {
               return _machineTypes;
           }
       }

       /// <summary>
       /// Assigns entered in the data model.
       /// </summary>
       public List<Assign> Assign
       {
           get
           {
               return _assigns;
           }
       }

       /// <summary>
       /// AB lines and circle tracks are emptied by ClearModel but never yielded by the enumerator.
       /// </summary>
       List<ABLine> _abLines = new List<ABLine>();

       /// <summary>
       /// A list of ABLines in the model
       /// </summary>
       public List<ABLine> ABLine
       {
           get
           {
               return _abLines;
           }
       }

       List<CircleTrack> _circleTracks = new List<CircleTrack>();
       /// <summary>
       /// A list of CircleTracks in the model
       /// </summary>
       public List<CircleTrack> CircleTrack
       {
           get
           {
               return _circleTracks;
           }
       }
       /// <summary>
       /// Clears all data in the model
       /// </summary>
       public void ClearModel()
       {
           // Each client first drops its farm tree, so objects still held elsewhere lose their
           // children as well as their place in this list.
           foreach (Client client in this.Client)
           {
               client.Clear();
           }
           this.Client.Clear();
           // Assigns get no per-item Clear call; the list is only emptied.
           this.Assign.Clear();

           foreach (ImplementType implementType in this.ImplementType)
           {
               implementType.Clear();
           }
           this.ImplementType.Clear();

           foreach (MachineType machineType in this.MachineType)
           {
               machineType.Clear();
           }
           this.MachineType.Clear();
           this.ABLine.Clear();
           this.CircleTrack.Clear();

       }
       /// <summary>
       /// Adds a client to the root collection
       /// </summary>
       /// <param name="client">A client to add to the root object</param>
       public void AddClient(Client client)
       {
           if (client == null)
           {
               // If ExceptionManager.Throw returned, the null would reach Contains and be added,
               // so these guards depend on Throw always raising.
               ExceptionManager.Throw(new ArgumentNullException(Strings.Client));
           }

			//Note that unlike other container-ish entities, Client is top-
			//level, so can use contains.
           if (!_clientList.Contains(client))
           {
               _clientList.Add(client);
           }
       }
       /// <summary>
       /// Adds an implement type to the root collection
       /// </summary>
       /// <param name="implementType">An implement type to add to the root object</param>
       public void AddImplementType(ImplementType implementType)
       {
           if (implementType == null)
           {
               ExceptionManager.Throw(new ArgumentNullException(Strings.ImplementType));
           }

			//Note that unlike other container-ish entities, ImplementType is 
			//top-level, so can use contains.
           if (!_implementTypes.Contains(implementType))
           {
               _implementTypes.Add(implementType);
           }
       }
       /// <summary>
       /// Adds a machine type to the root collection
       /// </summary>
       /// <param name="machineType">A machine type to add to the root object</param>
       public void AddMachineType(MachineType machineType)
       {
           if (machineType == null)
           {
               ExceptionManager.Throw(new ArgumentNullException(Strings.MachineType));
           }

			//Note that unlike other container-ish entities, MachineType is 
			//top-level, so can use contains.
           if (!_machineTypes.Contains(machineType))
           {
               _machineTypes.Add(machineType);
           }
       }
       /// <summary>
       /// Adds an assign to the root collection
       /// </summary>
       /// <param name="assign">An assign to add to the root object</param>
       public void AddAssign(Assign assign)
       {
           if (assign == null)
           {
               ExceptionManager.Throw(new ArgumentNullException(Strings.Assign));
           }

           // No Contains check here, so adding the same assign twice stores it twice.
           _assigns.Add(assign);
       }

       /// <summary>
       /// Adds an AB line to the root collection. 
       /// Only one instance of the AB Line is allowed
       /// </summary>
       /// <param name="abLine">An ABLine to add to the root object</param>
       public void AddABLine(ABLine abLine)
       {
           if (abLine == null)
           {
               ExceptionManager.Throw(new ArgumentNullException(Strings.ABLine));
           }

			//Note that unlike other container-ish entities, AbLine(s) are 
			//top-level, so can use contains.
           if (!_abLines.Contains(abLine))
           {
               _abLines.Add(abLine);
           }
       }

	
		/// <summary>
		/// Adds a circle track to the root collection. 
		/// </summary>
		/// <param name="circleTrack">An CircleTrack to add to the root object</param>
		public void AddCircleTrack( CircleTrack circleTrack)
		{
			if ( circleTrack == null)
			{
				ExceptionManager.Throw(new ArgumentNullException(Strings.CircleTrack));
			}

			//Note that unlike other container-ish entities, CircleTrack(s) are 
			//top-level, so can use contains.
			if (!_circleTracks.Contains(circleTrack)) 
			{
				_circleTracks.Add(circleTrack);
			}
		}

        #region IEnumerable Members

        /// <summary>
        /// Walks one virtual sequence: clients, then machine types, then implement types. Counts
        /// are read live on each call, so changing the lists mid-walk shifts the items that come
        /// out.
        /// </summary>
        private sealed class Enumerator : System.Collections.IEnumerator
        {
            private readonly GsxImportModelRoot _collection;
            private int _index;
            internal Enumerator(GsxImportModelRoot collection)
            {
                _collection = collection;
                // Starts before the first item; MoveNext must be called before Current.
                _index = -1;
            }

            #region IEnumerator Members
            public object Current
            {
                get
                {
                    // The total is recomputed on each read. Reading Current before MoveNext gives
                    // index -1, which this check does not catch, so the client indexer raises
                    // instead.
                    if (_index >= (_collection.Client.Count + _collection.MachineType.Count + _collection.ImplementType.Count))
                    {
                        ExceptionManager.Throw(new IndexOutOfRangeException(Strings.ReadPastEndOfCollection));
                    }

                    if (_index < _collection.Client.Count)
                    {
                        return _collection.Client[_index];
                    }

                    // Example: with 2 clients and 3 machine types, index 4 maps to MachineType[2]
                    // and index 5 maps to ImplementType[0].
                    if (_index < (_collection.Client.Count + _collection.MachineType.Count))
                    {
                        return _collection.MachineType[_index - _collection.Client.Count];
                    }

                    return _collection.ImplementType[_index - (_collection.Client.Count + _collection.MachineType.Count)];
                }
            }


            public bool MoveNext()
            {
                _index++;
                // For empty lists the first call returns false at index 0.
                return _index < (_collection.Client.Count + _collection.MachineType.Count + _collection.ImplementType.Count);
            }

            public void Reset()
            {
                _index = -1;
            }
            #endregion


        }
        /// <summary>
        /// Gets an enumerator to go through the collection.
        /// </summary>
        /// <returns></returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return new Enumerator(this);
        }
        #endregion
    }
}
