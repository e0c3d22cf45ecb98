/*
 * Finds a field of one farm in the same names3_0.gss file that FarmFile reads. FindEntity calls
 * SeekToFarm, which consumes rows up to and including the Farm row whose tag equals the farm tag
 * given to the constructor. It then calls ReadFieldRow on the rows that follow until a Field row
 * with the wanted tag appears. Only the reader position carries over between the two steps, so
 * SeekToFarm must run first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.IO;
using RallaRia.EIC.Models.GSx.FileParser;

namespace RallaRia.EIC.Models.GSx.Common
{
    public class FieldFile : SetupFile
    {
        // Members
        static string _fieldFile = "names3_0.gss";
        static string _field = "Field";
        static string _farm = "Farm";
        int _farmTag;

        // Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="FieldFile"/> class.
        /// </summary>
        /// <param name="directoryName">The directory name of file.</param>
        /// <param name="farmTag">The tag of the farm.</param>
        public FieldFile(string directoryName, int farmTag)
            : base(Path.Combine(directoryName, _fieldFile))
        {
            _farmTag = farmTag;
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
            SeekToFarm(reader);
            // If no Farm row matched, the stream is already at its end, the row read is empty and
            // null is returned.
            FieldEntity entity = ReadFieldRow(reader);

            while (entity != null)
            {
                // If the field tag is the one in search
                if (entity.Tag == tag)
                {
                    break;
                }

                // Only rows straight after the farm's row are searched: the first row that is not
                // a Field row, such as the next Farm row, returns null and ends the search.
                entity = ReadFieldRow(reader);
            }

            return entity;
        }

        private void SeekToFarm(BinaryReader reader)
        {
            bool isFarm = false;

            while (reader.BaseStream.Position < reader.BaseStream.Length && !isFarm)
            {
                StringBuilder stringBuilder = new StringBuilder(256);

                while (reader.BaseStream.Position < reader.BaseStream.Length)
                {
                    stringBuilder.Append(Convert.ToChar(reader.ReadByte()));
                    if (stringBuilder.Length >= Environment.NewLine.Length)
                    {
                        if (String.Compare(stringBuilder.ToString(stringBuilder.Length - Environment.NewLine.Length, Environment.NewLine.Length), Environment.NewLine, false, CultureInfo.InvariantCulture) == 0)
                        {
                            break;
                        }
                    }
                }

                string farmRow = stringBuilder.ToString().TrimEnd(Environment.NewLine.ToCharArray());
                string[] separatedFarm = farmRow.Split(' ');
                if (separatedFarm.Length < 3 && farmRow.Length > 0)
                {
                    throw new FormatException(Models.NotEnoughParameters);
                }

                // A row is the wanted farm only if it starts with Farm and its second token parses
                // to _farmTag; a Farm row with a non-numeric second token throws.
                isFarm = farmRow.Length > 0 && String.Compare(separatedFarm[0], _farm, false, CultureInfo.InvariantCulture) == 0 && Convert.ToInt32(separatedFarm[1], CultureInfo.InvariantCulture) == _farmTag;
            }
        }

        private FieldEntity ReadFieldRow(BinaryReader reader)
        {
            FieldEntity entity = null;
            StringBuilder stringBuilder = new StringBuilder(256);
            while (reader.BaseStream.Position < reader.BaseStream.Length)
            {
                stringBuilder.Append(Convert.ToChar(reader.ReadByte()));
                // Here the builder must be longer than the newline, so a row made only of a
                // newline does not end the loop and reading carries on into the next line.
                if (stringBuilder.Length > Environment.NewLine.Length)
                {
                    if (String.Compare(stringBuilder.ToString(stringBuilder.Length - Environment.NewLine.Length, Environment.NewLine.Length), Environment.NewLine, false, CultureInfo.InvariantCulture) == 0)
                    {
                        break;
                    }
                }
            }

            // The newline is not trimmed off here; it stays on the last token, and the Trim calls
            // below remove it from the name.
            string fieldRow = stringBuilder.ToString();
            string[] separatedField = fieldRow.Split(' ');
            if (separatedField.Length < 3 && fieldRow.Length > 0)
            {
                throw new FormatException(Models.NotEnoughParameters);
            }

            if (fieldRow.Length > 0 && String.Compare(separatedField[0], _field, false, CultureInfo.InvariantCulture) == 0)
            {
                // Worked example: "Field 7 East Corner" plus newline gives tag 7 and, after the
                // removals and trims, the name "East Corner".
                int tag = Convert.ToInt32(separatedField[1], CultureInfo.InvariantCulture);
                fieldRow = fieldRow.Remove(0, _field.Length);
                fieldRow = fieldRow.Trim();
                fieldRow = fieldRow.Remove(0, separatedField[1].Length);
                fieldRow = fieldRow.Trim();
                string name = fieldRow;

                entity = new FieldEntity(tag, name, Path.GetDirectoryName(FileName));
            }

            return entity;
        }
    }
}
