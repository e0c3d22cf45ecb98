#region Namespaces
using System;
using System.IO;
using Jac = RallaRia.Core;
#endregion

namespace RallaRia.EIC.SpatialTools.Parsers
{
	/// <summary>
	/// Abstract base class for a file enumerator
	/// </summary>
	public abstract class FileParser<K,T> where K : System.Collections.Generic.IEnumerator<T>, System.Collections.Generic.IEnumerable<T>, ICloneable
	{
		/// <summary>
		/// Exactly one source is set: either _fileBytes for in-memory parsing or the path with its
		/// open options.
		/// </summary>
		readonly string _filePath = string.Empty;
		readonly FileMode _fileMode;
		readonly FileAccess _fileAccess;
		readonly FileShare _fileShare;
		readonly byte[] _fileBytes;
		
		protected FileParser(byte[] fileBytes)
		{
			if(fileBytes == null)
				throw new ArgumentNullException("fileBytes");
			
			_fileBytes = fileBytes;
		}
		
		protected FileParser(string filePath, FileMode fileMode, FileAccess fileAccess, FileShare fileShare)
		{
			if(filePath == null)
				throw new ArgumentNullException("filePath");
			
			// The existence check runs only at construction, so the file can still vanish before
			// CreateStream.
			if (!Jac.FileSystem.Current.FileExists(filePath))
				throw new FileNotFoundException(filePath);
			
			this._filePath = filePath;
			this._fileMode = fileMode;
			this._fileAccess = fileAccess;
			this._fileShare = fileShare;
		}
		
		/// <summary>The full physical path of the file.</summary>
		public string FilePath
		{ get { return _filePath; } }
		
		/// <summary>True if file in memory.</summary>
		public bool FileInMemory
		{ get { return (_fileBytes != null); } }
		
		/// <summary>Create the (physical or in-memory) file stream.</summary>
		protected Stream CreateStream(out long size)
		{
			// In-memory bytes take priority; path fields are empty in that case.
			if(FileInMemory)
			{
				size = _fileBytes.Length;
				return new MemoryStream(_fileBytes);
			}
			
			// The size is read from FileInfo separately from opening the stream, so it reflects
			// the file at this moment.
			size = new FileInfo(_filePath).Length;
			
			return Jac.FileSystem.Current.Open(_filePath, _fileMode, _fileAccess, _fileShare);
		}
		
		/// <summary>Normal abstract method to overload that allows
		/// the user to initiate the file parsing and return the
		/// enumerator that will parse the file.  This is used to
		/// properly initialize local variables in the inherited
		/// classes and return the freshly initiumerated parser.
		/// </summary>
		public abstract K Parse();
	}
} // end namespace RallaRia.EIC.SpatialTools.Parsers
