/*
 * Reads and writes a small binary version marker named global.ver inside the directory given as
 * cardPath. The constructor fixes the path and starts with the current version 4.0. Read replaces
 * Major and Minor with the first two little-endian 16-bit values in the file. Write stores them
 * followed by 0xFF padding up to 1024 bytes. IsCompatible compares the held version with the
 * current one, so it reflects the file only after a successful Read. Read, Write and
 * DeleteIfExists catch any exception and return false plus the exception text instead of throwing.
 */
using System;
using System.IO;
using RallaRia.EIC.Tools.Util;
using RallaRia.Core.Util;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
  public class GlobalVersionFile
  {
    /// <summary>
    /// Version that new objects start with and that Write stores by default; it is also the upper
    /// bound IsCompatible accepts.
    /// </summary>
    public const ushort CurrMajor = 4;
    public const ushort CurrMinor = 0;
    private ushort major;
    private ushort minor;
    // Fields...
    private const int FileLengthBytes = 1024;
    private const string FileName = "global.ver";
    private string filePath;
    public GlobalVersionFile(string cardPath)
    {
      ModelUtil.VerifyNotNull(cardPath, "cardPath");

      filePath = GetFilePath(cardPath);
      major = CurrMajor;
      minor = CurrMinor;
    }

    /// <summary>
    /// Total size produced by Write: 2 bytes major + 2 bytes minor + 1020 padding bytes = 1024.
    /// </summary>
    public static int FileLength
    {
      get { return FileLengthBytes; }
    }
    public string FilePath
    {
      get { return filePath; }
    }
    public int Major
    {
      get { return this.major; }
      set
      {
        // The range check matches ushort, so the cast cannot wrap; values from Read's ReadUInt16
        // always pass.
        if (value < 0 || value > 65535) throw new ArgumentOutOfRangeException("Major");
        this.major = (ushort)value;
      }
    }
    public int Minor
    {
      get { return this.minor; }
      set
      {
        if (value < 0 || value > 65535) throw new ArgumentOutOfRangeException("Minor");
        this.minor = (ushort)value;
      }
    }
    public bool IsCompatible
    {
      get
      {
        // Any older major is compatible regardless of minor. For example, 3.9 gives true, 4.0
        // gives true, 4.1 gives false and 5.0 gives false.
        if (major < CurrMajor) return true;
        if (major != CurrMajor) return false;
        return minor <= CurrMinor;
      }
    }
    public bool Exists
    {
      get { return File.Exists(filePath); }
    }
    public static bool DeleteIfExists(string cardPath)
    {
      string error;
      return DeleteIfExists(cardPath, out error);
    }
    /// <summary>
    /// Returns true with an empty error whenever the delete call does not throw.
    /// </summary>
    public static bool DeleteIfExists(string cardPath, out string error)
    {
      ModelUtil.VerifyNotNull(cardPath, "cardPath");
      error = "";

      try
      {
        FileUtil.DeleteIfExists(GetFilePath(cardPath));
      }
      catch (Exception e)
      {
        error = e.ToString();
        return false;
      }

      return true;
    }

    public bool Read()
    {
      string error;
      return Read(out error);
    }
    public bool Read(out string error)
    {
      error = "";

      try
      {
        // A missing file, or one shorter than 4 bytes, throws and returns false. Major may already
        // be updated if reading Minor fails. Bytes after the first four are ignored.
        using (FileStream fileStream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
        {
          using (BinaryReader reader = new BinaryReader(fileStream))
          {
            Major = reader.ReadUInt16();
            Minor = reader.ReadUInt16();
          }
        }
      }
      catch (Exception e)
      {
        error = e.ToString();
        return false;
      }

      return true;
    }
    public bool Write()
    {
      string error;
      return Write(out error);
    }
    public bool Write(out string error)
    {
      error = "";

      try
      {
        // The directory is created first because File.Open does not create missing directories.
        string dirName = new FileInfo(filePath).DirectoryName;

        if (!Directory.Exists(dirName))
          Directory.CreateDirectory(dirName);

        // OpenOrCreate writes from the start of an existing file without truncating it.
        using (FileStream fileStream = File.Open(filePath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Read))
        {
          using (BinaryWriter w = new BinaryWriter(fileStream))
          {
            // Each value is written as 2 little-endian bytes, major first, matching the order Read
            // expects.
            w.Write(major);
            w.Write(minor);

            // Pads 4 + 1020 bytes out to FileLengthBytes (1024).
            for (int i = 0; i < 1020; i++)
              w.Write((byte)0xFF);
          }
        }
      }
      catch (Exception e)
      {
        error = e.ToString();
        return false;
      }

      return true;
    }

    // Implementation...
    private static string GetFilePath(string cardPath)
    {
      return Path.Combine(cardPath, FileName);
    }
  }

}//RallaRia.EIC.ModelsImpl.RCD
