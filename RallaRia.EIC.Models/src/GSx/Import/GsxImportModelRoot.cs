using System;
using System.Collections;
using System.Collections.Generic;

namespace RallaRia.EIC.Models.GSx.Import
{
    /// <summary>Defines an in-memory representation of all the data for the GSx Import File Format</summary>
    public class GsxImportModelRoot : EIC.Models.GSx.Common.EicDataModelRoot, IEnumerable
    {
        //list of all the clients found in the set of clients supertask
        private List<Client> _clientList = new List<Client>();
        private List<ImplementType> _implementTypes = new List<ImplementType>();
        private List<MachineType> _machineTypes = new List<MachineType>();
        private List<Assign> _assigns = new List<Assign>();
        private List<ABLine> _abLines = new List<ABLine>();
        private List<CircleTrack> _circleTracks = new List<CircleTrack>();

        /// <summary>Initializes a new instance of the <see cref="GsxImportModelRoot"/> class.</summary>
        /// <param name="providerName">Name of the provider.</param>
        /// <param name="providerID">The provider ID.</param>
        /// <param name="providerVersion">The provider version.</param>
        public GsxImportModelRoot(string providerName, Guid providerID, Version providerVersion)
            : base("RallaRia.EIC.Models.GSx.Import", new Version(1, 0, 0, 0), providerName, providerID, providerVersion)
        {
        }

        /// <summary>
        /// Gets the client.
        /// </summary>
        /// <value>The client.</value>
        public List<Client> Client
        {
            get { return _clientList; }
        }

        public List<ImplementType> ImplementType
        {
            get { return _implementTypes; }
        }

        public List<MachineType> MachineType
        {
            get { return _machineTypes; }
        }

        public List<Assign> Assign
        {
            get { return _assigns; }
        }

        public List<ABLine> ABLine
        {
            get { return _abLines; }
        }
        
        public List<CircleTrack> CircleTrack
        {
            get { return _circleTracks; }
        }
   
        /// <summary>
        /// Clears the model.
        /// </summary>
        public void ClearModel()
        {
            // Child data is cleared before each list is emptied, so entities still referenced
            // elsewhere are emptied too.
            foreach (Client objclient in Client)
            {
                objclient.Clear();
            }
            Client.Clear();
            Assign.Clear();

            foreach (ImplementType objImplementType in ImplementType)
            {
                objImplementType.Clear();
            }
            ImplementType.Clear();

            foreach (MachineType objMachineType in MachineType)
            {
                objMachineType.Clear();
            }
            MachineType.Clear();

            ABLine.Clear();
            CircleTrack.Clear();
        }

        /// <summary>Adds the client.</summary>
        /// <param name="client">The client.</param>
        /// <exception cref="T:System.ArgumentNullException">	<c>client</c> is null.</exception>
        public void AddClient(Client client)
        {
            if (client == null)
            {
                throw new ArgumentNullException(Models.Client);
            }

            // Contains uses TaggedEntity.Equals, so a second client with the same Tag is ignored
            // rather than added.
            if (!_clientList.Contains(client))
            {
                //add the client to the list of clients in the grower data
                _clientList.Add(client);
            }
        }

        /// <summary>Adds the type of the implement.</summary>
        /// <param name="implementType">Type of the implement.</param>
        /// <exception cref="T:System.ArgumentNullException">	<c>implementType</c> is null.</exception>
        public void AddImplementType(ImplementType implementType)
        {
            if (implementType == null)
            {
                throw new ArgumentNullException(Models.ImplementType);
            }
            if (!_implementTypes.Contains(implementType))
            {
                _implementTypes.Add(implementType);
            }
        }

        /// <summary>Adds the type of the machine.</summary>
        /// <param name="machineType">Type of the machine.</param>
        /// <exception cref="System.ArgumentNullException">machineType is null.</exception>
        public void AddMachineType(MachineType machineType)
        {
            if (machineType == null)
            {
                throw new ArgumentNullException(Models.MachineType);
            }
            if (!_machineTypes.Contains(machineType))
            {
                _machineTypes.Add(machineType);
            }
        }

        /// <summary>Adds the assignment.</summary>
        /// <param name="assign">The assignment.</param>
        /// <exception cref="System.ArgumentNullException">assign is null.</exception>
        public void AddAssign(Assign assign)
        {
            if (assign == null)
            {
                throw new ArgumentNullException(Models.Assign);
            }

            // Unlike the other Add methods, duplicates are kept here.
            _assigns.Add(assign);
        }

        /// <summary>Adds the AB line.</summary>
        /// <param name="abLine">The AB line.</param>
        /// <exception cref="System.ArgumentNullException">abLine is null.</exception>
        public void AddABLine(ABLine abLine)
        {
            if (abLine == null)
            {
                throw new ArgumentNullException(Models.ABLine);
            }
            if (!_abLines.Contains(abLine))
            {
                _abLines.Add(abLine);
            }
        }

        /// <summary>Adds the circle track.</summary>
        /// <param name="circleTrack">The circle track.</param>
        /// <exception cref="System.ArgumentNullException">circleTrack is null.</exception>
        public void AddCircleTrack(CircleTrack circleTrack)
        {
            if (circleTrack == null)
            {
                throw new ArgumentNullException(Models.CircleTrack);
            }
            if (!_circleTracks.Contains(circleTrack))
            {
                _circleTracks.Add(circleTrack);
            }
        }

        #region IEnumerable Members

        /// <summary>Returns an enumerator that can iterate through a collection.</summary>
        /// <returns>An <see cref="T:System.Collections.IEnumerator"></see> object that can be used to iterate through the collection.</returns>
        public IEnumerator GetEnumerator()
        {
            return new Enumerator(this);
        }
        #endregion

        /// <summary>Enumerates the clients, then the machine types, then the implement types.</summary>
        private sealed class Enumerator : IEnumerator
        {

            private readonly GsxImportModelRoot _collection;
            private int _index;

            internal Enumerator(GsxImportModelRoot collection)
            {
                _collection = collection;
                _index = -1;
            }

            /// <summary>Gets the item at the current position. Throws an exception if 
            /// 	<see cref="M:IEnumerator.MoveNext"></see> has not been called  before this property is read, or if the collection has been changed since the enumerator was created
            /// </summary>
            /// <exception cref="T:System.IndexOutOfRangeException">Thrown when enumerator is invalid</exception>
            /// <value></value>
            public object Current
            {
                get
                {
                    // Counts are read live on each access, so changing the lists during
                    // enumeration shifts which item an index maps to. No version check is made.
                    if (_index >= _collection.Client.Count + _collection.MachineType.Count + _collection.ImplementType.Count)
                    {
                        throw new IndexOutOfRangeException(Models.ReadPastEndOfCollection);
                    }
                    // Before the first MoveNext the index is -1, which passes this test and makes
                    // the list indexer throw ArgumentOutOfRangeException.
                    if (_index < _collection.Client.Count)
                    {
                        return _collection.Client[_index];
                    }
                    if (_index < _collection.Client.Count + _collection.MachineType.Count)
                    {
                        return _collection.MachineType[_index - _collection.Client.Count];
                    }
                    return _collection.ImplementType[_index - _collection.Client.Count - _collection.MachineType.Count];
                }
            }

            /// <summary>Moves the next position in the enumerator</summary>
            /// <returns>true if MoveNext has not moved past the end</returns>
            public bool MoveNext()
            {
                _index += 1;
                return (_index < _collection.Client.Count + _collection.MachineType.Count + _collection.ImplementType.Count);
            }

            /// <summary>Sets the enumerator past the front of the collection.</summary>
            public void Reset()
            {
                _index = -1;
            }
        }

    }
}
