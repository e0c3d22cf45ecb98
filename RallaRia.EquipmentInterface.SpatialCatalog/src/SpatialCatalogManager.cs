/*
 * Finds spatial catalog files under a card folder and loads each one, chosen by file name, into a
 * global catalog, AB-curve catalogs, import/export catalogs, water management catalogs or, for any
 * other .SpatialCatalog file, field flag catalogs. Parameters must be set before CardPath, because
 * the CardPath setter reads the AppendStandardFilePath parameter. ReadAll lists the files with
 * GetDomainObjectFiles and passes each one to Read, which adds to the collections or replaces a
 * global catalog. Field and flag ids come from the path: a folder whose name has its first hyphen
 * at index 8, and the file name for flags. The Read…Catalog helpers catch exceptions and store
 * them on the returned catalog's Exception property.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using RallaRia.EquipmentInterface.Install;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.Utilities;
using System.Security.Permissions;
using RallaRia.EquipmentInterface.SpatialCatalog.Collections;
using System.Resources;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
  /// <summary>
  /// The SpatialCatalogManager class manages SpatialCatalogs.
  /// </summary>
  public class SpatialCatalogManager
  {
    #region Member Variables
    /// <summary>
    /// The collections are created up front so Read can add to them directly; the two global
    /// catalogs stay null until a matching file is read.
    /// </summary>
    private ABCurveFieldImportExportCatalogCollection _abcurvefieldImportExportCatalogs = new ABCurveFieldImportExportCatalogCollection();
    private FieldImportExportCatalogCollection _fieldImportExportCatalogs = new FieldImportExportCatalogCollection();
    private FieldFlagCatalogCollection _fieldFlagCatalogs = new FieldFlagCatalogCollection();
    private WaterManagementCatalogCollection _waterManagementCatalogs = new WaterManagementCatalogCollection();
    private string _cardPath = string.Empty;
    private GlobalCatalog _globalCatalog;
    /// <summary>
    /// ABCurveGlobalCatalog encapsulated GlobalCatalog for ABCurves
    /// </summary>
    private ABCurveGlobalCatalog _abcurveGlobalCatalog;
    private Parameters _parameters;
    #endregion

    #region Properties
    public string CardPath
    {
      get { return _cardPath; }
      set
      {
        ParamUtils.AuditStringEmpty("Card Path", value);
        _cardPath = value;
        bool appendStandardFilePath = true;
        // The value is lower-cased, so "False", "NO" or "0" turn appending off; any other value,
        // or a missing parameter, leaves it on.
        if (null != this.Parameters["AppendStandardFilePath"])
        {
          string sAppendStandardFilePath = this.Parameters["AppendStandardFilePath"].Value.ToString().ToLower();
          if(sAppendStandardFilePath == "false" || sAppendStandardFilePath == "no" || sAppendStandardFilePath == "0")
          {
            appendStandardFilePath = false;
          }
        }
        // A path already ending in "<separator>RCD" is kept as given, so setting it twice does not
        // append the setup folder twice.
        if (!_cardPath.EndsWith(Path.DirectorySeparatorChar + "RCD"))
        {
          // With appending on, a folder path that does not end in RCD gets Strings.SetupFileDir
          // added by Path.Combine; with it off, the path is used as given.
          if (appendStandardFilePath)
          {
            string setupDir = Strings.SetupFileDir;
            _cardPath = Path.Combine(_cardPath, setupDir);
          }
        }
      }
    }

    /// <summary>
    /// Gets or sets the global catalog.
    /// </summary>
    /// <value>The global catalog.</value>
    public GlobalCatalog GlobalCatalog
    {
      get
      {
        return _globalCatalog;
      }
      set
      {
        _globalCatalog = value;
      }
    }
    /// <summary>
    /// Gets or sets the ABCurveGlobalCatalog.
    /// </summary>
    /// <value>The ABCurveGlobalCatalog.</value>
    public ABCurveGlobalCatalog ABCurveGlobalCatalog
    {
      get
      {
        return _abcurveGlobalCatalog;
      }
      set
      {
        _abcurveGlobalCatalog = value;
      }
    }
    /// <summary>
    /// Gets the ABCurve import export catalogs.
    /// </summary>
    /// <value>The import export catalogs.</value>
    public ABCurveFieldImportExportCatalogCollection ABCurveFieldImportExportCatalogs
    {
      get
      {
        return _abcurvefieldImportExportCatalogs;
      }
    }

    /// <summary>
    /// Gets the water management catalogs.
    /// </summary>
    /// <value>The water management catalogs.</value>
    public WaterManagementCatalogCollection WaterManagementCatalogs
    {
      get
      {
        return _waterManagementCatalogs;
      }
    }

    /// <summary>
    /// Gets the field import export catalogs.
    /// </summary>
    /// <value>The import export catalogs.</value>
    public FieldImportExportCatalogCollection FieldImportExportCatalogs
    {
      get
      {
        return _fieldImportExportCatalogs;
      }
    }

    /// <summary>
    /// Gets the field flag catalogs.
    /// </summary>
    /// <value>The field flag catalogs.</value>
    public FieldFlagCatalogCollection FieldFlagCatalogs
    {
      get
      {
        return _fieldFlagCatalogs;
      }
    }

    /// <summary>
    /// Gets or sets the parameters.
    /// </summary>
    /// <value>the parameters</value>
    public Parameters Parameters
    {
      get { return _parameters; }
      set { _parameters = value; }
    }


    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="SpatialCatalogManager"/> class.
    /// </summary>
    public SpatialCatalogManager()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SpatialCatalogManager"/> class.
    /// </summary>
    /// <param name="parameters">The parameters.</param>
    public SpatialCatalogManager(Parameters parameters)    
    {
      this.Parameters = parameters;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SpatialCatalogManager"/> class.
    /// </summary>
    /// <param name="cardPath">The card path.</param>
    /// <param name="parameters">The parameters.</param>
    public SpatialCatalogManager(
      string cardPath, 
      Parameters parameters)
    {
      // Parameters is assigned first because the CardPath setter indexes it.
      this.Parameters = parameters;
      this.CardPath = cardPath;
    }
    #endregion

    #region Methods


    /// <summary>
    /// Reads the specified file name.
    /// Filled in: GlobalCatalog, FieldImportExportCatalogs and FieldFlagCatalogs.
    /// </summary>
    /// <param name="filePath">The file name.</param>
    public void Read(string filePath, bool processSpatialData)    
    {      
      // File names are compared case-insensitively with the invariant culture; the first matching
      // branch wins, and a file that matches none is skipped.
      if (string.Compare(Path.GetFileName(filePath), "Global.SpatialCatalog", true, CultureInfo.InvariantCulture) == 0)
      {        
        // Replaces any global catalog read earlier instead of adding to a collection.
        _globalCatalog = ReadGlobalCatalog(filePath);                        
      }
      else if (string.Compare(Path.GetFileName(filePath), "ImportExport.SpatialCatalog", true, CultureInfo.InvariantCulture) == 0)
      {
        FieldImportExportCatalog importExportCatalog = ReadImportExportCatalog(filePath);
        if(importExportCatalog != null)
        {
          _fieldImportExportCatalogs.Add(importExportCatalog);        
        }
      }
      else if (string.Compare(Path.GetFileName(filePath), "ABCurves.SpatialCatalog", true, CultureInfo.InvariantCulture) == 0)
      {
        // The same file name serves two roles: directly inside an RCD folder it is the global
        // AB-curve catalog, and one folder deeper (RCD, then a field-id folder, then the file) it
        // is that field's catalog.
        if(filePath.Contains(Path.DirectorySeparatorChar + "RCD" + Path.DirectorySeparatorChar + "ABCurves.SpatialCatalog"))
        {
          _abcurveGlobalCatalog = ReadABCurveGlobalCatalog(filePath);
        }
        else
        {
          ABCurveFieldImportExportCatalog abcurveImportExportCatalog = ReadABCurvesCatalog(filePath);
          _abcurvefieldImportExportCatalogs.Add(abcurveImportExportCatalog);        
        }
      }
      else if (string.Compare(Path.GetFileName(filePath), "WaterManagement.SpatialCatalog", true, CultureInfo.InvariantCulture) == 0)
      {
        // Errors from ExtractFieldErid or Fill in this branch are not caught in this method, so
        // they propagate to the caller, which for ReadAll ends the loop.
        Guid fieldErid = ExtractFieldErid(filePath);
        WaterManagementCatalog wmc = new WaterManagementCatalog(fieldErid);
        wmc.Fill(filePath, processSpatialData);
        _waterManagementCatalogs.Add(wmc);
      }
      else if (string.Compare(Path.GetExtension(filePath), ".SpatialCatalog", true, CultureInfo.InvariantCulture) == 0 && 
               string.Compare(Path.GetFileName(filePath), "ExportOnly.SpatialCatalog", true, CultureInfo.InvariantCulture) != 0)
      {
        // Everything else should be a field flag. This can break if additional SpatialCatalogs are introduced
        FieldFlagCatalog fieldFlagCatalog = ReadFieldFlagCatalog(filePath);        
        _fieldFlagCatalogs.Add(fieldFlagCatalog);
      }
    }

    /// <summary>
    /// Reads all.
    /// </summary>
    public void ReadAll(bool processSpatialData)
    {
      // Files are read in the order GetDomainObjectFiles lists them: the root catalogs first, then
      // the files in the field folders.
      System.IO.FileInfo[] files = GetDomainObjectFiles();
      foreach (System.IO.FileInfo fi in files)
      {
        this.Read(fi.FullName, processSpatialData);
      }
    }

    private System.IO.FileInfo[] GetDomainObjectFiles()
    {
      // 5 is only the starting capacity; the list grows as field folders add files.
      ArrayList returnArrayList = new ArrayList(5);
      FileInfo globalCatalogFile = new FileInfo(Path.Combine(CardPath, "Global.SpatialCatalog"));     
      FileInfo abcurvesCatalogFile = new FileInfo(Path.Combine(CardPath, "ABCurves.SpatialCatalog"));     
      DirectoryInfo diCard = new DirectoryInfo(CardPath);

      if(globalCatalogFile.Exists)
      {        
        returnArrayList.Add(globalCatalogFile);        
      }
      if(abcurvesCatalogFile.Exists)
      {        
        returnArrayList.Add(abcurvesCatalogFile);        
      }

      // Only immediate subfolders whose names contain a hyphen are searched, and only their own
      // files; the ids are later taken from these folder names.
      if(diCard.Exists)
      {
        DirectoryInfo[] dirs = new DirectoryInfo(CardPath).GetDirectories("*-*");
        foreach(DirectoryInfo fieldDir in dirs)
        {
          FileInfo[] fileArray = fieldDir.GetFiles("*.SpatialCatalog");
          foreach(FileInfo fi in fileArray)
          {
            returnArrayList.Add(fi);
          }
        }
      }
      // When the card folder does not exist, the root files cannot exist either, so the result is
      // an empty array.
      return (FileInfo[])returnArrayList.ToArray(typeof(FileInfo));
    }


    private static GlobalCatalog ReadGlobalCatalog(string filePath)
    {
      // The catalog is returned even when Fill throws, carrying the exception in its Exception
      // property, so callers inspect that property instead of catching.
      GlobalCatalog globalCatalog = new GlobalCatalog();
      try
      {
        globalCatalog.Fill(filePath);        
      }
      catch (Exception ex)
      {
        globalCatalog.Exception = ex;
      }
      return globalCatalog;
    }

    private static ABCurveGlobalCatalog ReadABCurveGlobalCatalog(string filePath)
    {
      ABCurveGlobalCatalog abcurveGlobalCatalog = new ABCurveGlobalCatalog();
      try
      {
        // The provider's node and id from ProviderDetails, together with the four parts of the
        // executing assembly's version, identify this reader as the source application; a new Guid
        // is generated on each read.
        ProviderInfo providerInfo = ProviderDetails.GetProviderInfo(new Guid("B050528E-F328-4dd8-9E9C-71FE8153692E"));
        Guid nodeErid = providerInfo.InstanceNode;
        Guid providerErid = providerInfo.Guid;


        // Schema 1.4 is passed as the minimum supported file schema version.
        FileSchemaVersion minSupportedFileSchemaVersion = new FileSchemaVersion(new FileSchemaContentVersion(1, 4));        

        int intMajor = Assembly.GetExecutingAssembly().GetName().Version.Major;
        int intMinor = Assembly.GetExecutingAssembly().GetName().Version.Minor;
        int intBuild = Assembly.GetExecutingAssembly().GetName().Version.Build;
        int intRevision = Assembly.GetExecutingAssembly().GetName().Version.Revision;
        SourceApplication sourceApplication = new SourceApplication(
            intMajor, intMinor, intBuild, intRevision,
            "RCD Target Provider", 
            providerErid, 
            nodeErid, 
            Guid.NewGuid());

        abcurveGlobalCatalog = new ABCurveGlobalCatalog(minSupportedFileSchemaVersion, sourceApplication);        
        abcurveGlobalCatalog.Fill(filePath);        
      }
      catch (Exception ex)
      {
        // A failure before the versioned catalog is built lands on the parameterless catalog
        // created first; a failure in Fill lands on the versioned one.
        abcurveGlobalCatalog.Exception = ex;
      }
      return abcurveGlobalCatalog;
    }

    private FieldImportExportCatalog ReadImportExportCatalog(string filePath)
    {
      // A placeholder with Guid.Empty ensures there is always an object to carry an exception, and
      // it is returned as is when no field catalog is built.
      FieldImportExportCatalog importExportCatalog = new FieldImportExportCatalog(Guid.Empty);
      try
      {
        Guid fieldErid = ExtractFieldErid(filePath);
        if (fieldErid != Guid.Empty)
        {
          importExportCatalog = new FieldImportExportCatalog(fieldErid);
          importExportCatalog.Fill(filePath);
        }
      }
      catch (Exception ex)
      {
        importExportCatalog.Exception = ex;
      }
      return importExportCatalog;
    }
private ABCurveFieldImportExportCatalog ReadABCurvesCatalog(string filePath)
    {
      ABCurveFieldImportExportCatalog importExportCatalog = new ABCurveFieldImportExportCatalog(Guid.Empty);
      try
      {
        Guid fieldErid = ExtractFieldErid(filePath);
        if (fieldErid != Guid.Empty)
        {        
          ProviderInfo providerInfo = ProviderDetails.GetProviderInfo(new Guid("B050528E-F328-4dd8-9E9C-71FE8153692E"));
          Guid nodeErid = providerInfo.InstanceNode;
          Guid providerErid = providerInfo.Guid;
          int major = Assembly.GetExecutingAssembly().GetName().Version.Major;
          int minor = Assembly.GetExecutingAssembly().GetName().Version.Minor;
          int build = Assembly.GetExecutingAssembly().GetName().Version.Build;
          int revision = Assembly.GetExecutingAssembly().GetName().Version.Revision;


          FileSchemaVersion minSupportedFileSchemaVersion = new FileSchemaVersion(new FileSchemaContentVersion(1, 4));
          SourceApplication sourceApplication = new SourceApplication(major, minor, build, revision,
            "RCD Target Provider", providerErid, nodeErid, Guid.NewGuid());
          importExportCatalog = new ABCurveFieldImportExportCatalog(minSupportedFileSchemaVersion, sourceApplication, fieldErid);
          importExportCatalog.SourceApplication = sourceApplication;
          importExportCatalog.Fill(filePath);
        }
      }
      catch (Exception ex)
      {
        importExportCatalog.Exception = ex;
      }
      return importExportCatalog;
    }

    
    /// <summary>
    /// Reads the field flag catalog.
    /// </summary>
    /// <param name="filePath">The file path.</param>
    private FieldFlagCatalog ReadFieldFlagCatalog(string filePath)
    {
      // A placeholder with two fresh Guids is replaced only when both ids come out of the path; on
      // failure, the placeholder carries the exception.
      FieldFlagCatalog flagCatalog = new FieldFlagCatalog(Guid.NewGuid(), Guid.NewGuid());
      try
      {
        Guid fieldErid = ExtractFieldErid(filePath);
        // new Guid throws FormatException when the file name is not a Guid string, and the catch
        // below records that on the placeholder.
        Guid flagErid = ExtractFlagErid(filePath);
        if (fieldErid != Guid.Empty && flagErid != Guid.Empty)
        {
          flagCatalog = new FieldFlagCatalog(fieldErid, flagErid);
          flagCatalog.Fill(filePath);
        }
      }
      catch (Exception ex)
      {
        flagCatalog.Exception = ex;
      }
      return flagCatalog;
    }

    /// <summary>
    /// Extracts global erid from file path.
    /// </summary>
    /// <param name="filePath">The file path.</param>
    public Guid ExtractFieldErid(string filePath)
    {
      Guid fieldErid = Guid.Empty;
      // the erid is encoded in the path
      foreach (string dir in filePath.Split(Path.DirectorySeparatorChar))
      {
        // A 36-character id in 8-4-4-4-12 form has its first hyphen at index 8, so the first path
        // segment of that shape is parsed and the search stops there.
        if (dir.IndexOf('-') == 8)
        {
          fieldErid = XmlConvert.ToGuid(dir);                  
          break;
        }
      }
      if(fieldErid == Guid.Empty)
      {
        // When no segment matches, the whole path goes to the Guid constructor, which succeeds
        // only if the path is itself a Guid string and otherwise throws FormatException.
        return new Guid(filePath);
      }
      return fieldErid;
    }


    private static Guid ExtractFlagErid(string filePath)
    {
      // The flag id is the file name without its extension, so a flag file must be named by its
      // Guid followed by .SpatialCatalog.
      return new Guid(Path.GetFileNameWithoutExtension(filePath));
    }

    #endregion
  }
}
