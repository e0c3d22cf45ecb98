// Stand-in of the FODM host, for running the plug-in without the host: the host's factory
// (ProgID FODM.foFactory), with the shapefile exports of the field boundaries. Each boundary
// WKT "POLYGON((x y,...))" becomes one polygon record of an ESRI shapefile (.shp, .shx, .dbf
// with the columns KEY and NAME).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace TorraNor.COM.FODM
{
  [ProgId("FODM.foFactory")]
  [ClassInterface(ClassInterfaceType.AutoDispatch)]
  public class foFactory
  {
    /// <summary>Every field domain that has a boundary.</summary>
    public bool ExportShapefileBoundaries(string path, IfoSummary3 summary)
    {
      List<IfoDomain> fields = new List<IfoDomain>();
      foreach (IfoDomain domain in summary.Domains)
        if (domain.DomainType == FODM_DomainTypes.fodmDomainTypeField && !String.IsNullOrEmpty(domain.BoundaryWKT))
          fields.Add(domain);
      WriteShapefile(path, fields);
      return true;
    }

    /// <summary>The boundary of the domain with the given key.</summary>
    public bool ExportShapefileBoundary(string path, IfoSummary3 summary, string domainKey)
    {
      IfoDomain domain = summary.Domains[domainKey];
      if (domain == null || String.IsNullOrEmpty(domain.BoundaryWKT)) return false;
      WriteShapefile(path, new List<IfoDomain> { domain });
      return true;
    }

    /// <summary>The rings of a WKT polygon: each run of "x y" pairs inside parentheses.</summary>
    static List<double[]> ParseRings(string wkt)
    {
      List<double[]> rings = new List<double[]>();
      foreach (string piece in wkt.Substring(wkt.IndexOf('(') + 1).Split('('))
      {
        string text = piece.Trim().TrimEnd(')', ',', ' ');
        if (text.Length == 0) continue;
        List<double> ring = new List<double>();
        foreach (string pair in text.Split(','))
        {
          string[] xy = pair.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
          ring.Add(Double.Parse(xy[0], CultureInfo.InvariantCulture));
          ring.Add(Double.Parse(xy[1], CultureInfo.InvariantCulture));
        }
        // A shapefile ring ends where it starts.
        if (ring[0] != ring[ring.Count - 2] || ring[1] != ring[ring.Count - 1])
        {
          ring.Add(ring[0]);
          ring.Add(ring[1]);
        }
        // Shapefile polygons run clockwise: a ring with a positive (counter-clockwise) area is
        // turned round.
        double area = 0;
        for (int i = 0; i + 3 < ring.Count; i += 2)
          area += ring[i] * ring[i + 3] - ring[i + 2] * ring[i + 1];
        double[] points = ring.ToArray();
        if (area > 0)
          for (int i = 0; i < points.Length; i += 2)
          {
            points[i] = ring[ring.Count - 2 - i];
            points[i + 1] = ring[ring.Count - 1 - i];
          }
        rings.Add(points);
      }
      return rings;
    }

    static void WriteShapefile(string path, List<IfoDomain> domains)
    {
      List<byte[]> records = new List<byte[]>();
      double[] box = null;
      foreach (IfoDomain domain in domains)
      {
        List<double[]> rings = ParseRings(domain.BoundaryWKT);
        double[] rbox = null;
        int points = 0;
        foreach (double[] ring in rings)
        {
          points += ring.Length / 2;
          for (int i = 0; i < ring.Length; i += 2)
            rbox = Grow(rbox, ring[i], ring[i + 1]);
        }
        box = Grow(Grow(box, rbox[0], rbox[1]), rbox[2], rbox[3]);
        MemoryStream content = new MemoryStream();
        BinaryWriter w = new BinaryWriter(content);
        w.Write(5);
        foreach (double d in rbox) w.Write(d);
        w.Write(rings.Count);
        w.Write(points);
        int start = 0;
        foreach (double[] ring in rings) { w.Write(start); start += ring.Length / 2; }
        foreach (double[] ring in rings)
          foreach (double d in ring) w.Write(d);
        records.Add(content.ToArray());
      }
      box = box ?? new double[4];

      using (BinaryWriter shp = new BinaryWriter(File.Create(path)))
      using (BinaryWriter shx = new BinaryWriter(File.Create(Path.ChangeExtension(path, ".shx"))))
      {
        int length = 50;
        foreach (byte[] r in records) length += 4 + r.Length / 2;
        Header(shp, length, box);
        Header(shx, 50 + 4 * records.Count, box);
        int offset = 50;
        for (int i = 0; i < records.Count; i++)
        {
          BigEndian(shx, offset);
          BigEndian(shx, records[i].Length / 2);
          BigEndian(shp, i + 1);
          BigEndian(shp, records[i].Length / 2);
          shp.Write(records[i]);
          offset += 4 + records[i].Length / 2;
        }
      }
      WriteDbf(Path.ChangeExtension(path, ".dbf"), domains);
    }

    static double[] Grow(double[] box, double x, double y)
    {
      if (box == null) return new[] { x, y, x, y };
      return new[] { Math.Min(box[0], x), Math.Min(box[1], y), Math.Max(box[2], x), Math.Max(box[3], y) };
    }

    static void Header(BinaryWriter w, int lengthInWords, double[] box)
    {
      BigEndian(w, 9994);
      for (int i = 0; i < 5; i++) BigEndian(w, 0);
      BigEndian(w, lengthInWords);
      w.Write(1000);
      w.Write(5);
      foreach (double d in box) w.Write(d);
      for (int i = 0; i < 4; i++) w.Write(0.0);
    }

    static void BigEndian(BinaryWriter w, int value)
    {
      w.Write(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value });
    }

    /// <summary>A dBase III table with the text columns KEY (40) and NAME (80).</summary>
    static void WriteDbf(string path, List<IfoDomain> domains)
    {
      string[] names = { "KEY", "NAME" };
      byte[] sizes = { 40, 80 };
      using (BinaryWriter w = new BinaryWriter(File.Create(path)))
      {
        DateTime now = DateTime.Now;
        w.Write(new byte[] { 3, (byte)(now.Year - 1900), (byte)now.Month, (byte)now.Day });
        w.Write(domains.Count);
        w.Write((short)(32 + 32 * names.Length + 1));
        w.Write((short)(1 + sizes[0] + sizes[1]));
        w.Write(new byte[20]);
        for (int i = 0; i < names.Length; i++)
        {
          byte[] field = new byte[32];
          Encoding.ASCII.GetBytes(names[i]).CopyTo(field, 0);
          field[11] = (byte)'C';
          field[16] = sizes[i];
          w.Write(field);
        }
        w.Write((byte)0x0D);
        foreach (IfoDomain domain in domains)
        {
          w.Write((byte)' ');
          w.Write(Text(domain.Key, sizes[0]));
          w.Write(Text(domain.Name, sizes[1]));
        }
        w.Write((byte)0x1A);
      }
    }

    static byte[] Text(string value, int size)
    {
      byte[] text = Encoding.UTF8.GetBytes(value ?? "");
      byte[] field = new byte[size];
      for (int i = 0; i < size; i++) field[i] = i < text.Length ? text[i] : (byte)' ';
      return field;
    }
  }
}
