/*
 * Scans a setup text file for the Farm row with a given tag and turns it into a FarmEntity.
 * SetupFile.ReadEntity opens the file, reads its signature and passes the positioned reader to
 * FindEntity, which calls ReadFarmRow until a tag matches or the stream ends. Each call reads
 * lines byte by byte, splits them on single spaces and skips rows of other kinds.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.IO;
using RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.FileParser;

namespace RallaRia.EIC.Models.GSx.Common
{
    public class FarmFile : SetupFile
    {
        // Members
        static string _farmFile = "names3_0.gss";
        static string _farm = "Farm";

        // Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="FarmFile"/> class.
        /// </summary>
        /// <param name="directoryName">The directory name of file.</param>
        public FarmFile(string directoryName)
            : base(Path.Combine(directoryName, _farmFile))
        {
        }

        // Methods
        /// <summary>
        /// Finds the entity.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <param name="reader">The reader.</param>
        /// <returns>The entity whose tag matches, otherwise null.</returns>
        protected override SetupEntity FindEntity(int tag, BinaryReader reader)
        {
            // Read the first farm
            FarmEntity entity = ReadFarmRow(reader);
            // The first farm with a matching tag wins and later rows stay unread; at the end of
            // the stream ReadFarmRow returns null, so null is returned.
            while (entity != null)
            {
                if (entity.Tag == tag)
                {
                    break;
                }

                entity = ReadFarmRow(reader);
            }

            return entity;
        }

        private FarmEntity ReadFarmRow(BinaryReader reader)
        {
            FarmEntity entity = null;

            bool isFarm = false;
            string farmRow = string.Empty;
            string[] separatedFarm = null;

            while (reader.BaseStream.Position < reader.BaseStream.Length && !isFarm)
            {
                StringBuilder stringBuilder = new StringBuilder(256);

                while (reader.BaseStream.Position < reader.BaseStream.Length)
                {
                    stringBuilder.Append(Convert.ToChar(reader.ReadByte()));
                    // A line ends when the builder ends with Environment.NewLine, so a blank line
                    // is a row of its own.
                    if (stringBuilder.Length >= Environment.NewLine.Length)
                    {
                        if (String.Compare(stringBuilder.ToString(stringBuilder.Length - Environment.NewLine.Length, Environment.NewLine.Length), Environment.NewLine, false, CultureInfo.InvariantCulture) == 0)
                        {
                            break;
                        }
                    }
                }

                farmRow = stringBuilder.ToString().TrimEnd(Environment.NewLine.ToCharArray());
                separatedFarm = farmRow.Split(' ');
                // Every non-empty row, whatever its first token, needs at least three
                // space-separated tokens or a FormatException is thrown; empty rows, such as blank
                // lines, are skipped.
                if (separatedFarm.Length < 3 && farmRow.Length > 0)
                {
                    throw new FormatException(Models.NotEnoughParameters);
                }

                isFarm = (farmRow.Length > 0) && (0 == String.Compare(separatedFarm[0], _farm, false, CultureInfo.InvariantCulture));
            }

            if (isFarm)
            {
                // Worked example: for the row "Farm 12 North Field" the tag is 12; removing "Farm"
                // and trimming gives "12 North Field", then removing the two characters of "12"
                // and trimming leaves the name "North Field". A non-numeric second token makes
                // Convert.ToInt32 throw.
                int tag = Convert.ToInt32(separatedFarm[1], CultureInfo.InvariantCulture);
                farmRow = farmRow.Remove(0, _farm.Length);
                farmRow = farmRow.Trim();
                farmRow = farmRow.Remove(0, separatedFarm[1].Length);
                farmRow = farmRow.Trim();
                string name = farmRow;

                // This is the directory holding the setup file; FarmEntity.GetField reopens the
                // same names3_0.gss there through FieldFile.
                entity = new FarmEntity(tag, name, Path.GetDirectoryName(FileName));
            }

            return entity;
        }
    }
}
