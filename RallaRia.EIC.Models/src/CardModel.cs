using System;
using System.Collections.Generic;
using RallaRia.Core;

namespace RallaRia.EIC.Models
{
    /// <summary>
    /// Encapsulates the model for EIC targets in a data card.
    /// <typeparam name="T">The type of the targets in the data card model.</typeparam>
    /// </summary>
    public abstract class CardModel<T> where T : class, ITargetStream
    {
        /// <summary>
        /// The directory path of this card.
        /// </summary>
        private string _cardPath;

        /// <summary>
        /// Streams are keyed by ID, so a later file whose stream has the same ID replaces the
        /// earlier entry.
        /// </summary>
        private Dictionary<Guid, T> _streamMap = new Dictionary<Guid, T>();

        private readonly DisplayInfo _displayInfo;
        private readonly Delegates.StreamDeletor<T> _streamDeletor;


        /// <summary>
        /// Initializes a new instance of this class. 
        /// </summary>
        /// <param name="cardPath">Path to the data card.</param>
        /// <param name="displayInfo">Display information (e.g. used by Adapt and Sync).</param>
        /// <param name="streamDeletor">A delegate used to delete streams found in the data card.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown when <paramref name="cardPath"/> and/or <paramref name="streamDeletor"/> is <c>NULL</c> 
        /// (Nothing in Visual Basic).
        /// </exception>
        protected CardModel(string cardPath, DisplayInfo displayInfo, Delegates.StreamDeletor<T> streamDeletor)
        {
            // The constructor checks only for null; unlike the CardPath setter it does not require
            // the directory to exist.
            if (cardPath == null)
            {
                throw new ArgumentNullException("cardPath");
            }
            if (streamDeletor == null)
            {
                throw new ArgumentNullException("streamDeletor");
            }

            _cardPath = cardPath;
            // DisplayInfo may be null; it is passed unchanged to every stream creator.
            _displayInfo = displayInfo;
            _streamDeletor = streamDeletor;
        }


        /// <summary>
        /// Gets or sets the card path for this data card.
        /// </summary>
        public string CardPath
        {
            get
            {
                return _cardPath;
            }
            set
            {
                // Validation runs before assignment, so a missing directory leaves the old path
                // and streams in place.
                VerifyDirectory("CardPath", value);

                _cardPath = value;
                // Setting the path reloads the model, so streams found under the old path no
                // longer apply.
                Refresh();
            }
        }


        /// <summary>
        /// Finds a stream in this data card.
        /// </summary>
        /// <param name="id">The unique ID of the stream.</param>
        /// <returns>The found stream, if any. Otherwise <c>NULL</c> (Nothing in Visual Basic).</returns>
        public T Find(Guid id)
        {
            // An unknown ID returns null rather than throwing, unlike Delete.
            if (!_streamMap.ContainsKey(id))
            {
                return null;
            }
            return _streamMap[id];
        }


        /// <summary>
        /// Deletes a stream from this model. A stream can be deleted if it was found using this instance of the model.
        /// </summary>
        /// <param name="id">The unique ID of the stream to delete.</param>
        /// <exception cref="ArgumentException">Thrown if the <paramref name="id"/> is not found in this data card.</exception>
        public void Delete(Guid id)
        {
            // The ID text stands in for a name in the not-found error message.
            Delete(id, id.ToString());
        }


        /// <summary>
        /// Deletes a reference to this stream, and the stream from this model. 
        /// A stream can be deleted if it was found using this instance of the model.
        /// </summary>
        /// <param name="stream">By-reference to the stream.</param>
        /// <exception cref="ArgumentNullException">Thrown if the <paramref name="stream"/> is <c>NULL</c> (Nothing in Visual Basic).</exception>
        /// <exception cref="ArgumentException">Thrown if the <paramref name="stream"/> is not found in this data card.</exception>
        public void Delete(ref T stream)
        {
            if (stream == null) { throw new ArgumentNullException("stream"); }

            Delete(stream.ID, stream.Name);
            // Clearing the caller's reference runs only after a successful delete; if it throws,
            // the reference is kept.
            stream = null;
        }


        /// <summary>
        /// Deletes all stream deletable streams.
        /// </summary>
        public void DeleteAllStreams()
        {
           // Refreshing first makes the delete pass act on what is currently on the card, not on a
           // stale map.
           Refresh();

            // Operate walks a snapshot, so removing entries during the pass does not break
            // enumeration.
            Operate(delegate(Guid streamId, T stream)
            {
                if(stream.CanDelete)
                {
                   Delete(streamId, stream.Name);
                }
            });
        }


        /// <summary>
        /// Releases all imported streams.
        /// </summary>
        public void ReleaseAllStreams()
        {
            Operate(delegate(Guid streamId, T stream)
            {
                if (stream.IsImported)
                {
                    // Releasing does not take streams out of the map; only their state changes.
                    stream.Release();
                }
            });
        }


        /// <summary>
        /// Gets all streams in the card.
        /// </summary>
        /// <returns>A read-only collection of streams in the data card.</returns>
        public IList<T> GetAllStreams()
        {
            // The read-only wrapper sits over a copy, so later refreshes or deletes do not show in
            // it.
            return Streams.AsReadOnly();
        }


        /// <summary>
        /// Gets all streams that can be imported.
        /// </summary>
        /// <returns>A read-only collection of importable streams in the data card.</returns>
        public IList<T> GetAllImportableStreams()
        {
            List<T> list = new List<T>();
            foreach (T t in Streams)
            {
                if (t.CanImport)
                {
                    list.Add(t);
                }
            }
            return list.AsReadOnly();
        }


        /// <summary>
        /// Refreshes the model.
        /// </summary>
        public void Refresh()
        {
            DoRefresh();
        }


        /// <summary>
        /// Copies all targets to another data card, leaving the original copies intact.
        /// </summary>
        /// <param name="cardPath">Path to the data card to which the targets should be copied.</param>
        public void CopyAllStreams(string cardPath)
        {
            CopyAllStreams(cardPath, false);
        }


        /// <summary>
        /// Copies all targets to another data card, leaving the original copies intact.
        /// </summary>
        /// <param name="cardPath">Path to the data card to which the targets should be copied</param>
        /// <param name="overwrite"><c>true</c> if targets in the specified data card should be
        /// overwritten if they exist already. Otherwise <c>false</c></param>
        public void CopyAllStreams(string cardPath, bool overwrite)
        {
            Operate(delegate(Guid streamId, T stream)
            {
                if (stream.CanCopy)
                {
                   // The target card path is not checked here; each stream's Copy decides how a
                   // bad path is handled.
                   stream.Copy(cardPath, overwrite);
                }
            });
        }

        /// <summary>
        /// Refreshes the model with the latest data from the card.
        /// </summary>
        protected abstract void DoRefresh();

        /// <summary>
        /// Gets the streams.
        /// </summary>
        /// <value>The streams.</value>
        protected List<T> Streams
        {
            get
            {
                // A fresh copy of the values is returned on each access, in no guaranteed order.
                return new List<T>(_streamMap.Values);
            }
        }

        /// <summary>
        /// Gets the display info.
        /// </summary>
        /// <value>The display info.</value>
        protected DisplayInfo DisplayInfo
        {
            get
            {
                return _displayInfo;
            }
        }

        /// <summary>
        /// Creates a target from the specified file and then adds that target to the model.
        /// </summary>
        /// <param name="cardPath">The CardPath.</param>
        /// <param name="filePath">The file path.</param>
        /// <param name="creator">The creator.</param>
        protected void AddFile(string cardPath, string filePath, Delegates.StreamCreator<T> creator)
        {
            // Files that vanish between listing and adding are skipped without error.
            if (FileSystem.Current.FileExists(filePath))
            {
                // The creator receives the card path, not the folder being searched.
                T stream = creator.Invoke(cardPath, filePath, _displayInfo);
                _streamMap[stream.ID] = stream;
            }
        }


        /// <summary>
        /// Adds targets to the model.
        /// </summary>
        /// <param name="cardPath">The card path.</param>
        /// <param name="dir">The dir.</param>
        /// <param name="searchPattern">The search pattern.</param>
        /// <param name="creator">The creator.</param>
        protected void AddFiles(string cardPath, string dir, string searchPattern, Delegates.StreamCreator<T> creator)
        {
            // A missing folder adds nothing and does not throw.
            if(FileSystem.Current.DirectoryExists(dir))
            {
                foreach(string file in FileSystem.Current.GetFiles(dir, searchPattern))
                {
                   AddFile(cardPath, file, creator);
                }
            }
        }

        /// <summary>
        /// Replaces the map rather than clearing it, so snapshots already taken by Operate are not
        /// affected.
        /// </summary>
        protected void Reset()
        {
            _streamMap = new Dictionary<Guid, T>();
        }

        /// <summary>
        /// Each error is followed by a newline, including the last; an empty collection gives an
        /// empty string.
        /// </summary>
        protected static string FormError(ICollection<string> errors)
        {
            string ourValue = string.Empty;
            foreach (string error in errors)
            {
                ourValue += error;
                ourValue += Environment.NewLine;
            }
            return ourValue;
        }

        protected void Delete(Guid id, string name)
        {
            if (_streamMap.ContainsKey(id))
            {
                Delete(id, _streamMap[id], name);
            }
            else
            {
                // The message uses the given name, which may be an ID string when called by ID.
                throw new ArgumentException(string.Format(Models.StreamNotFoundErrorFmt, name));
            }
        }

        /// <summary>
        /// Overrides may use the stream and name arguments; this base version looks the stream up
        /// again by ID.
        /// </summary>
        protected virtual void Delete(Guid id, T stream, string name)
        {
            // The deletor runs first; if it throws, the entry stays in the map.
            _streamDeletor(_streamMap[id]);
            _streamMap.Remove(id);
        }

        protected void Operate(StreamOperator streamOperator)
        {
            // Copying the map lets the operator delete entries without invalidating this loop.
            Dictionary<Guid, T> map = new Dictionary<Guid, T>(_streamMap);
            foreach (Guid id in map.Keys)
            {
                streamOperator(id, map[id]);
            }
        }


        /// <summary>
        /// Sets the state to imported, if possible, then invokes the delegate.
        /// On returning from the delegate, if the stream was not originally imported, the
        /// stream will be released.
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="action"></param>
        protected void MaintainState(T stream, Action<T> action)
        {
            // The starting state is captured before any import so the finally block can tell
            // whether to undo it.
            bool importedAlready = stream.IsImported;
            try
            {
                // Streams that cannot import are passed to the action in their current state.
                if (!importedAlready && stream.CanImport)
                {
                    ((IImport)stream).Import();
                }
                action(stream);
            }
            finally
            {
                // CanImport is checked again here; if a successful import makes it false, the
                // stream is not released.
                if (!importedAlready && stream.CanImport)
                {
                    //restores the previous state
                    stream.Release();
                }
            }
        }

        /// <summary>
        /// Verifies that a directory exists.
        /// </summary>
        /// <param name="varName">The var name.</param>
        /// <param name="dir">The dir.</param>
        private static void VerifyDirectory(string varName, string dir)
        {
            if (dir == null) { throw new ArgumentNullException(varName); }
            if (!FileSystem.Current.DirectoryExists(dir))
            {
                throw new System.IO.DirectoryNotFoundException(dir);
            }
        }

        /// <summary>
        /// A delegate for operating on streams.
        /// </summary>
        protected delegate void StreamOperator(Guid id, T stream);
    }
}
