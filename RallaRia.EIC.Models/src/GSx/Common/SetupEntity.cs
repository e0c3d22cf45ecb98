using System;

namespace RallaRia.EIC.Models.GSx.Common
{
    /// <summary>
    /// Common data for setup rows. The tag is always above 0, and the name and directory are always
    /// non-empty.
    /// </summary>
    public abstract class SetupEntity
    {
        // Mambers
        int _tag = -1;
        string _name = string.Empty;
        string _directory = string.Empty;

        // Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SetupEntity"/> class.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <param name="name">The name.</param>
        /// <param name="directory">The directory.</param>
        public SetupEntity(int tag, string name, string directory)
        {
            // Tag 0 or below is rejected, so a row with tag 0 in a setup file makes the read
            // throw.
            if (tag <= 0)
            {
                throw new ArgumentOutOfRangeException("tag", tag, Models.TagOutOfRange);
            }

            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("Name");
            }

            if (string.IsNullOrEmpty(directory))
            {
                throw new ArgumentNullException("Directory");
            }

            _tag = tag;
            _name = name;
            _directory = directory;
        }

        // Properties
        /// <summary>
        /// Gets or sets the directory of the file.
        /// </summary>
        /// <value>The folder where file is located.</value>
        public string FileDirectory
        {
            get
            {
                return _directory;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException("Directory");
                }

                _directory = value;
            }
        }

        /// <summary>
        /// Gets or sets the entity name.
        /// </summary>
        /// <value>The entity name.</value>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException("Name");
                }

                _name = value;
            }
        }

        /// <summary>
        /// Gets or sets the entity tag.
        /// </summary>
        /// <value>The tag.</value>
        public int Tag
        {
            get
            {
                return _tag;
            }
            // The setter checks the same ranges as the constructor, so the rules hold after
            // construction too.
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException("Tag", value, Models.TagOutOfRange);
                }

                _tag = value;
            }
        }
    }
}
