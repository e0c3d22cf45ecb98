using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using RallaRia.Core;
using RallaRia.EIC.Models.GSx.FileParser;

namespace RallaRia.EIC.Models.GSx.Common
{
    /// <summary>
    /// Base for setup files that store a signature header followed by tagged text rows. Subclasses
    /// scan the rows for one tag.
    /// </summary>
    public abstract class SetupFile
    {
        // Membres
        string _fileName = string.Empty;

        // Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SetupFile"/> class.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public SetupFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("fileName");
            }

            _fileName = fileName;
        }

        // Properties
        /// <summary>
        /// Gets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        public string FileName
        {
            get
            {
                return _fileName;
            }
        }

        // Methods
        /// <summary>
        /// Reads the entity from a file.
        /// </summary>
        /// <param name="tag">The tag to find.</param>
        /// <returns>The entity.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Not reviewed.")]
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times", Justification = "Not reviewed.")]
        public SetupEntity ReadEntity(int tag)
        {
            SetupEntity entity = null;

            // A missing file gives null rather than throwing, the same result as a tag that is not
            // found.
            if (FileSystem.Current.FileExists(_fileName))
            {
                FileStream stream = new FileStream(_fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                BinaryReader reader = new BinaryReader(stream);

                try
                {
                    // The signature must be consumed first, so that FindEntity begins at the first
                    // row.
                    Signature signature = new Signature(false);
                    signature.ReadSignature(reader);
                    entity = FindEntity(tag, reader);
                }
                finally
                {
                    // The reader and the stream are closed even when parsing throws, for example
                    // on a row with too few fields.
                    reader.Close();
                    stream.Close();
                }
            }

            return entity;
        }

        /// <summary>
        /// Finds the entity.
        /// </summary>
        /// <param name="tag">The tag to compare with the tag of the founded entity.</param>
        /// <param name="reader">The reader.</param>
        /// <returns>The entity whose tag matches, otherwise null.</returns>
        protected abstract SetupEntity FindEntity(int tag, BinaryReader reader);
    }
}
