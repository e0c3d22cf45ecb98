// Stand-in of the FODM host, for running the plug-in without the host: keyed collections,
// properties (ProgID FODM.foProperties) and the device loader that the host hands a FODD.
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace TorraNor.COM.FODM
{
  /// <summary>Items in the order added, by 1-based position or by key.</summary>
  public class foCollection<T> : IfoCollection<T> where T : class
  {
    readonly List<T> _items = new List<T>();
    readonly Dictionary<string, T> _byKey = new Dictionary<string, T>();

    public int Count { get { return _items.Count; } }
    public T this[int index] { get { return _items[index - 1]; } }
    public T this[string key] { get { T item; return key != null && _byKey.TryGetValue(key, out item) ? item : null; } }

    public T Add(string key, T item)
    {
      _items.Add(item);
      if (key != null) _byKey[key] = item;
      return item;
    }

    public IEnumerator<T> GetEnumerator() { return _items.GetEnumerator(); }
    IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }
  }

  public class foProperty : IfoProperty
  {
    public foProperty(string key, string name, string value) { Key = key; Name = name; Value = value; }
    public string Key { get; private set; }
    public string Name { get; private set; }
    public string Value { get; set; }
  }

  [ProgId("FODM.foProperties")]
  [ClassInterface(ClassInterfaceType.AutoDispatch)]
  public class foProperties : foCollection<IfoProperty>, IfoProperties
  {
    public IfoProperty Create(string key, string name, string value) { return Add(key, new foProperty(key, name, value)); }
    public void Add(IfoProperty property) { Add(property.Key, property); }
  }

  /// <summary>A file item that the host makes itself (IfoFiles.Create).</summary>
  public class foFile : IfoFile
  {
    public foFile(string key, string fullPath, bool selected, string projectionCode)
    {
      Key = key;
      FullPath = fullPath;
      Folder = System.IO.Path.GetDirectoryName(fullPath);
      Name = System.IO.Path.GetFileName(fullPath);
      Extension = System.IO.Path.GetExtension(fullPath);
      ProjectionCode = projectionCode;
      Selected = selected;
    }
    public string Key { get; private set; }
    public string FullPath { get; private set; }
    public string Folder { get; private set; }
    public string Name { get; private set; }
    public string Extension { get; private set; }
    public string ProjectionCode { get; private set; }
    public IfoProperties Properties { get; } = new foProperties();
    public bool Selected { get; set; }
    public object Tag { get; set; }
  }

  public class foFiles : foCollection<IfoFile>, IfoFiles
  {
    public void Add(IfoFile file) { Add(file.Key, file); }
    public IfoFile Create(string key, string fullPath, bool selected, bool cartesian, string projectionCode)
    {
      return Add(key, new foFile(key, fullPath, selected, projectionCode));
    }
  }

  public class foDevice : IfoDevice
  {
    public IfoFiles Files { get; } = new foFiles();
  }

  /// <summary>What the host hands a FODD to describe its device and list the files of a folder;
  /// it keeps the device properties and the file columns the FODD adds.</summary>
  public class foDeviceLoader : IfoDeviceLoader
  {
    public IfoDevice Device { get; } = new foDevice();
    public IfoProperties DeviceProperties { get; } = new foProperties();
    public IfoProperties FilesProperties { get; } = new foProperties();

    public void AddDeviceProperty(string key, string name, string value) { DeviceProperties.Create(key, name, value); }
    public void AddFilesProperty(string key, string name, int width, FODM_ColumnAlignments alignment, bool visible)
    {
      FilesProperties.Create(key, name, width.ToString());
    }
  }
}
