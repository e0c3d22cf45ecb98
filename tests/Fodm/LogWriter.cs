/*
 * Builds a task log pair as text and bytes. Meter and Operation return XML fragments, and Write
 * splices them, together with the setup copied from the card, into the .fdl, then writes the
 * matching .fdd rows. The fragments fit together only by id: every meter refers to section 0, and
 * the meter ids passed to Operation must be those given to Meter. Write reads card.SetupPath, so
 * the card's setup must have been written first.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using RallaRia.EIC.SpatialTools.Parsers.RCD.Log;

namespace RallaRia.Tests.Fodm
{
    // Writes a task log on the card as the display does: RCD\<name>.fdl holds the card's setup
    // (CardWriter), one equipment configuration (the meters given, section 0 of 9 m recording on the
    // column Status, the navigation columns Lat, Lon, Heading, Dist, Elev) and one task region with
    // the operation given; RCD\<name>.fdd holds one binary block (as 012's test writes it) with a
    // Double column a name and the Choice column Status, On in every row.
    internal static class LogWriter
    {
        /// <summary>
        /// This namespace is bound to the l prefix on every log element the fragments produce.
        /// </summary>
        const string Log = "urn:schemas-rallaria-com:RCD:LogFile";
        internal static readonly string[] Navigation = { "Lat", "Lon", "Heading", "Dist", "Elev" };

        /// <summary>
        /// Builds one variable-number element; a null column yields an empty columnID. For example,
        /// Vr("vrSectionWidth", "vrSectionWidth", "m", null, 9) gives an element with columnID="",
        /// value="9" and sourceUOM="m".
        /// </summary>
        static string Vr(string element, string vr, string uom, string column, double value = 0)
        {
            return string.Format("<l:{0} columnID=\"{3}\" value=\"{4}\" sourceUOM=\"{2}\" variableRepresentation=\"{1}\"/>", element, vr, uom, column, value);
        }

        /// <summary>
        /// The meter's calibration is 100 + id, so meter 2 gets 102. The inner text is placed
        /// inside the MeasuredElement after its column element, which is how the cotton test adds
        /// Turnout.
        /// </summary>
        internal static string Meter(int id, string column, string vr, string uom, string inner = "")
        {
            return "<l:Meter id=\"" + id + "\"><l:MeasuredElement calibration=\"" + (100 + id) + "\">" + Vr("VariableNumberColumn", vr, uom, column) +
                inner + "</l:MeasuredElement><l:SectionRef idRef=\"0\"/></l:Meter>";
        }

        /// <summary>
        /// The operation id is always 1 and its load number always 7. One MeterRef is written per
        /// meter id, in the order given.
        /// </summary>
        internal static string Operation(string operationClass, Guid product, params int[] meters)
        {
            string refs = "";
            foreach (int meter in meters) refs += "<l:MeterRef idRef=\"" + meter + "\"/>";
            return "<l:Operation id=\"1\"><l:dtOperationClass value=\"" + operationClass + "\" definedTypeRepresentation=\"dtOperationClass\"/>" +
                "<l:ProductRef eridRef=\"" + product + "\"/>" + refs + "<l:Load loadNumber=\"7\"/></l:Operation>";
        }

        internal static void Write(CardWriter card, string name, string meters, string operation, string[] columns, params double[][] rows)
        {
            XmlDocument setup = new XmlDocument();
            setup.Load(card.SetupPath);
            string offsets = Vr("vrInlineOffset", "vrInlineOffset", "m", null) + Vr("vrLateralOffset", "vrLateralOffset", "m", null);
            string navigation = "";
            string[] vrs = { "vrLatitude", "vrLongitude", "vrHeading", "vrDistanceTraveled", "vrElevation" };
            // The two arrays differ only at index 3, where the distance column is written as a
            // vrDeltaDistance element carrying the vrDistanceTraveled representation. Lat, Lon and
            // Heading are in arcdeg; Dist and Elev are in m.
            string[] elements = { "vrLatitude", "vrLongitude", "vrHeading", "vrDeltaDistance", "vrElevation" };
            for (int i = 0; i < vrs.Length; i++)
                navigation += Vr(elements[i], vrs[i], i < 3 ? "arcdeg" : "m", Navigation[i]);
            // OperatorRef is written only when the setup has an operator; Tasks[0] below has no
            // such guard.
            string oper = card.Setup.Operators.Count == 0 ? "" : "<l:OperatorRef eridRef=\"" + card.Setup.Operators[0].Erid + "\"/>";
            // The setup is copied from the Setup child of the written setup's root, so the log
            // refers to the same Erids the card's setup holds.
            File.WriteAllText(Path.Combine(card.Card, "RCD", name + ".fdl"),
                "<l:RCDLogFile xmlns:l=\"" + Log + "\" xmlns=\"urn:schemas-rallaria-com:RCD:Setup\"><l:RCDLogHeader><l:FieldRef eridRef=\"" + card.Field.Erid +
                "\"/><l:TaskRef eridRef=\"" + card.Setup.Tasks[0].Erid + "\"/></l:RCDLogHeader><l:RCDLogBlock><l:ConfigBlock><l:Setup>" +
                setup.DocumentElement["Setup"].InnerXml + "</l:Setup><l:EquipmentConfiguration>" + meters + "<l:Section id=\"0\">" + offsets +
                "<l:RecordingStateElement><l:DefinedTypeColumn columnID=\"Status\" definedTypeRepresentation=\"dtRecordingStatus\"/></l:RecordingStateElement>" +
                Vr("vrSectionWidth", "vrSectionWidth", "m", null, 9) + "</l:Section><l:NavigationReference>" + offsets + navigation +
                "</l:NavigationReference></l:EquipmentConfiguration><l:LogTaskRegion taskRegionId=\"" + Guid.NewGuid() +
                "\" timeStamp=\"2020-09-01T10:00:00Z\" cropYear=\"2020\" logInterval=\"1000\">" + oper + operation +
                "</l:LogTaskRegion></l:ConfigBlock></l:RCDLogBlock></l:RCDLogFile>");

            // The .fdd layout follows the columns array: a header, one definition row naming each
            // Double column and then Status, the data rows, and a Final marker. Each row's values
            // are written as they come, so a row must hold exactly columns.Length values, in
            // column order.
            using (BinaryWriter w = new BinaryWriter(File.Create(Path.Combine(card.Card, "RCD", name + ".fdd"))))
            {
                w.Write((short)EncodingType.Ascii);
                w.Write((short)157);
                Text(w, Guid.NewGuid().ToString());
                w.Write(false);
                w.Write((short)1);
                w.Write((short)0);
                for (int i = 0; i < 3; i++)
                    Text(w, Guid.NewGuid().ToString());
                w.Write((short)LogBlockRowType.Definition);
                w.Write((short)1);
                // The count includes the Status column written after the Double columns.
                w.Write((short)(columns.Length + 1));
                foreach (string column in columns)
                {
                    w.Write((short)LogBlockColType.Double);
                    w.Write((short)0);
                    Text(w, column);
                    w.Write(false);
                    w.Write((short)0);
                    w.Write(0.0); w.Write(0.0); w.Write(0.0);
                }
                w.Write((short)LogBlockColType.Choice);
                w.Write((short)0);
                Text(w, "Status");
                w.Write(false);
                // Two choices follow, Off then On, so choice index 1 means dtiRecordingStatusOn.
                w.Write((short)2);
                w.Write((short)40);
                Text(w, "dtiRecordingStatusOff");
                Text(w, "dtiRecordingStatusOn");
                foreach (double[] row in rows)
                {
                    w.Write((short)LogBlockRowType.Data);
                    w.Write(false);
                    // Writes a zeroed block of 3 * (columns.Length / 8 + 1) bytes, using integer
                    // division. For the seven columns the tests use, that is 3 bytes; eight
                    // columns would make it 6.
                    w.Write(new byte[3 * (columns.Length / 8 + 1)]);
                    foreach (double value in row) w.Write(value);
                    // Status is choice 1, On, for every row.
                    w.Write((short)1);
                }
                w.Write((short)LogBlockRowType.Final);
            }
        }

        /// <summary>
        /// Writes a short length and then the ASCII bytes. The length is the character count, which
        /// equals the byte count because ASCII encodes one byte per character.
        /// </summary>
        static void Text(BinaryWriter w, string text)
        {
            w.Write((short)text.Length);
            w.Write(Encoding.ASCII.GetBytes(text));
        }
    }
}
