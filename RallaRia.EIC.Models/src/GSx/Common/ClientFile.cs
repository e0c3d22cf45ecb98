using System;
using System.Globalization;
using System.IO;
using System.Text;
using RallaRia.Core;

namespace RallaRia.EIC.Models.GSx.Common
{
    /// <summary>
    /// Reads "Client &lt;tag&gt; &lt;name&gt;" rows from pfsetup\names3_0.gss under the card's
    /// setup location. A client whose folder CL&lt;tag as six hex digits&gt; exists (multi-client
    /// card) gets that folder as its directory; otherwise the setup location itself.
    /// </summary>
    public class ClientFile : SetupFile
    {
        // Members
        static string _pfSetup = "pfsetup";
        static string _clientFile = "names3_0.gss";
        static string _client = "Client";
        string _setupLocation;

        // Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientFile"/> class.
        /// </summary>
        /// <param name="setupLocation">The location of root setup files.</param>
        public ClientFile(string setupLocation)
            : base(Path.Combine(Path.Combine(setupLocation, _pfSetup), _clientFile))
        {
            _setupLocation = setupLocation;
        }

        // Methods
        /// <summary>
        /// Finds the first client row with the tag.
        /// </summary>
        protected override SetupEntity FindEntity(int tag, BinaryReader reader)
        {
            while (reader.BaseStream.Position < reader.BaseStream.Length)
            {
                string row = ReadRow(reader).Trim();
                string[] parts = row.Split(' ');
                if (parts.Length < 3 || String.Compare(parts[0], _client, false, CultureInfo.InvariantCulture) != 0)
                {
                    continue;
                }

                if (Convert.ToInt32(parts[1], CultureInfo.InvariantCulture) == tag)
                {
                    // The rest of the row after the keyword and the tag is the name.
                    string name = row.Substring(_client.Length).Trim().Substring(parts[1].Length).Trim();
                    string clientDir = Path.Combine(_setupLocation, string.Format(CultureInfo.InvariantCulture, "CL{0:X6}", tag));
                    return new ClientEntity(tag, name, FileSystem.Current.DirectoryExists(clientDir) ? clientDir : _setupLocation);
                }
            }

            return null;
        }

        private static string ReadRow(BinaryReader reader)
        {
            StringBuilder row = new StringBuilder(256);
            while (reader.BaseStream.Position < reader.BaseStream.Length)
            {
                char c = Convert.ToChar(reader.ReadByte());
                if (c == '\n')
                {
                    break;
                }
                row.Append(c);
            }
            return row.ToString();
        }
    }
}
