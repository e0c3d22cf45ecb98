using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Resources;

using RallaRia.Exceptions;


namespace RallaRia.Utilities
{
  #region Resources

  /// <summary>
  /// This class reads all the required resources from the satellite assemblies.
  /// </summary>
  public sealed class Resources
  {
    #region Constructors

    /// <summary>
    /// The private constructor keeps the class from being created; every member is static.
    /// </summary>
    private Resources()
    {
    }
    #endregion Constructors

    #region Resources.GetString methods

    #region GetString(string resourceId)

    /// <overload>
    /// These methods use the resource manager of the calling assembly in the current UI culture.
    /// To use the resource manager of a particular assembly in a particular culture use the GetString method of the
    /// Resources class, which takes the assembly and the culture information as two of the arguments.
    /// </overload>

    /// <summary>
    /// This method returns a resource by its unique identifier.
    /// </summary>
    /// <param name="resourceId">The resource identifier.</param>
    /// <returns>A string from the resource file.</returns>
    public static string GetString(string resourceId)
    {
      // An empty identifier is rejected the same way as null, with ArgumentNullException, so the
      // exception type does not tell the two cases apart.
      if ((null == resourceId) || (0 == resourceId.Length))
        ExceptionManager.Throw(new ArgumentNullException("resourceId"));

      // GetCallingAssembly has to stay in the body of this public method. Moved into a helper
      // inside this class, it would return this assembly, and the lookup would search this
      // assembly's tables instead of the caller's.
      return ResourceManagers.GetString(Assembly.GetCallingAssembly(), resourceId);
    }

    #endregion GetString(string resourceId)

    #region GetString(string resourceId, object arg0)

    /// <summary>
    /// This method returns a resource by its unique identifier.
    /// </summary>
    /// <param name="resourceId">The resource identifier.</param>
    /// <param name="arg0">An optional argument to embed in the string.</param>
    /// <returns>A string from the resource file.</returns>
    public static string GetString(string resourceId, object arg0)
    {
      if ((null == resourceId) || (0 == resourceId.Length))
        ExceptionManager.Throw(new ArgumentNullException("resourceId"));

      // With a format step, a missing identifier does not come back as null: string.Format throws
      // ArgumentNullException for a null format string. For example, "Saved {0} files" with 3
      // gives "Saved 3 files", while a "{1}" placeholder with only one argument raises
      // FormatException.
      return string.Format(
        ResourceManagers.GetString(
          Assembly.GetCallingAssembly(),
          resourceId),
        arg0);
    }

    #endregion GetString(string resourceId, object arg0)

    #region GetString(string resourceId, object arg0, object arg1)

    /// <summary>
    /// This method returns a resource by its unique identifier.
    /// </summary>
    /// <param name="resourceId">The resource identifier.</param>
    /// <param name="arg0">An optional argument to embed in the string.</param>
    /// <param name="arg1">An optional argument to embed in the string.</param>
    /// <returns>A string from the resource file.</returns>
    public static string GetString(string resourceId, object arg0, object arg1)
    {
      if ((null == resourceId) || (0 == resourceId.Length))
        ExceptionManager.Throw(new ArgumentNullException("resourceId"));

      return string.Format(
        ResourceManagers.GetString(
          Assembly.GetCallingAssembly(),
          resourceId),
        arg0,
        arg1);
    }

    #endregion GetString(string resourceId, object arg0, object arg1)

    #region GetString(string resourceId, object arg0, object arg1, object arg2)

    /// <summary>
    /// This method returns a resource by its unique identifier.
    /// </summary>
    /// <param name="resourceId">The resource identifier.</param>
    /// <param name="arg0">An optional argument to embed in the string.</param>
    /// <param name="arg1">An optional argument to embed in the string.</param>
    /// <param name="arg2">An optional argument to embed in the string.</param>
    /// <returns>A string from the resource file.</returns>
    public static string GetString(string resourceId, object arg0, object arg1, object arg2)
    {
      if ((null == resourceId) || (0 == resourceId.Length))
        ExceptionManager.Throw(new ArgumentNullException("resourceId"));

      return string.Format(
        ResourceManagers.GetString(
          Assembly.GetCallingAssembly(),
          resourceId),
        arg0,
        arg1,
        arg2);
    }

    #endregion GetString(string resourceId, object arg0, object arg1, object arg2)

    #region GetString(string resourceId, params object[] args)

    /// <summary>
    /// This method returns a resource by its unique identifier.
    /// </summary>
    /// <param name="resourceId">The resource identifier.</param>
    /// <param name="args">An optional argument to embed in the string.</param>
    /// <returns>A string from the resource file.</returns>
    public static string GetString(string resourceId, params object[] args)
    {
      if ((null == resourceId) || (0 == resourceId.Length))
        ExceptionManager.Throw(new ArgumentNullException("resourceId"));

      // A null args array makes string.Format throw ArgumentNullException. An empty array is
      // accepted, but then the resource text must have no placeholders.
      return string.Format(
        ResourceManagers.GetString(
          Assembly.GetCallingAssembly(),
          resourceId),
        args);
    }

    #endregion GetString(string resourceId, params object[] args)

    #endregion Resources.GetString methods

    #region Resources.LoadObject methods

    #region LoadObject(string resourceId)

    /// <summary>
    /// This method returns a resource by its unique identifier.
    /// </summary>
    /// <param name="resourceId">The resource identifier.</param>
    /// <returns>An object resource loaded from the resource file.</returns>
    public static object LoadObject(string resourceId)
    {
      if ((null == resourceId) || (0 == resourceId.Length))
        ExceptionManager.Throw(new ArgumentNullException("Name"));

      object resource;

      // Hashtable allows only one writer at a time, and GetObject may add entries to both cache
      // levels. The lock keeps two LoadObject calls from filling the cache at once. The null check
      // runs outside the lock because it only reads the local.
      lock (_syncRoot)
      {
        resource = ResourceManagers.GetObject(
          Assembly.GetCallingAssembly(),
          resourceId);
      }

      // A null result means no resource set holds this identifier. Unlike the plain GetString
      // overloads, it is turned into ResourceNotFoundException here rather than returned.
      if (null == resource)
        ExceptionManager.Throw(new ResourceNotFoundException(resourceId));

      return resource;
    }

    #endregion LoadObject(string resourceId)

    #endregion Resources.LoadObject methods

    #region Resources.GetString methods with explicit Assembly argument

    #region GetString(Assembly assembly, string resourceId)

    /// <summary>
    /// This method returns a resource by its unique identifier.
    /// </summary>
    /// <param name="assembly">The assembly containing the resource.</param>
    /// <param name="resourceId">The resource identifier.</param>
    /// <returns>A string from the resource file.</returns>
    public static string GetString(Assembly assembly, string resourceId)
    {
      if ((null == resourceId) || (0 == resourceId.Length))
        ExceptionManager.Throw(new ArgumentNullException("resourceId"));

      // The identifier is checked before the assembly, so when both are missing the identifier is
      // the one reported.
      if (null == assembly)
        ExceptionManager.Throw(new ArgumentNullException("assembly"));

      // No format step here either, so a missing identifier gives null rather than an exception.
      return ResourceManagers.GetString(assembly, resourceId);
    }

    #endregion GetString(Assembly assembly, string resourceId)

    #region GetString(Assembly assembly, string resourceId, object arg0)

    /// <summary>
    /// This method returns a resource by its unique identifier.
    /// </summary>
    /// <param name="assembly">The assembly containing the resource.</param>
    /// <param name="resourceId">The resource identifier.</param>
    /// <param name="arg0">An optional argument to embed in the string.</param>
    /// <returns>A string from the resource file.</returns>
    public static string GetString(Assembly assembly, string resourceId, object arg0)
    {
      if ((null == resourceId) || (0 == resourceId.Length))
        ExceptionManager.Throw(new ArgumentNullException("resourceId"));

      if (null == assembly)
        ExceptionManager.Throw(new ArgumentNullException("assembly"));

      return string.Format(
        ResourceManagers.GetString(
          assembly,
          resourceId),
        arg0);
    }

    #endregion GetString(Assembly assembly, string resourceId, object arg0)

    #region GetString(Assembly assembly, string resourceId, object arg0, object arg1)

    /// <summary>
    /// This method returns a resource by its unique identifier.
    /// </summary>
    /// <param name="assembly">The assembly containing the resource.</param>
    /// <param name="resourceId">The resource identifier.</param>
    /// <param name="arg0">An optional argument to embed in the string.</param>
    /// <param name="arg1">An optional argument to embed in the string.</param>
    /// <returns>A string from the resource file.</returns>
    public static string GetString(Assembly assembly, string resourceId, object arg0, object arg1)
    {
      if ((null == resourceId) || (0 == resourceId.Length))
        ExceptionManager.Throw(new ArgumentNullException("resourceId"));

      if (null == assembly)
        ExceptionManager.Throw(new ArgumentNullException("assembly"));

      return string.Format(
        ResourceManagers.GetString(
          assembly,
          resourceId),
        arg0,
        arg1);
    }

    #endregion GetString(Assembly assembly, string resourceId, object arg0, object arg1)

    #region GetString(Assembly assembly, string resourceId, object arg0, object arg1, object arg2)

    /// <summary>
    /// This method returns a resource by its unique identifier.
    /// </summary>
    /// <param name="assembly">The assembly containing the resource.</param>
    /// <param name="resourceId">The resource identifier.</param>
    /// <param name="arg0">An optional argument to embed in the string.</param>
    /// <param name="arg1">An optional argument to embed in the string.</param>
    /// <param name="arg2">An optional argument to embed in the string.</param>
    /// <returns>A string from the resource file.</returns>
    public static string GetString(Assembly assembly, string resourceId, object arg0, object arg1, object arg2)
    {
      if ((null == resourceId) || (0 == resourceId.Length))
        ExceptionManager.Throw(new ArgumentNullException("resourceId"));

      if (null == assembly)
        ExceptionManager.Throw(new ArgumentNullException("assembly"));

      return string.Format(
        ResourceManagers.GetString(
          assembly,
          resourceId),
        arg0,
        arg1,
        arg2);
    }

    #endregion GetString(Assembly assembly, string resourceId, object arg0, object arg1, object arg2)

    #region GetString(Assembly assembly, string resourceId, params object[] args)

    /// <summary>
    /// This method returns a resource by its unique identifier.
    /// </summary>
    /// <param name="assembly">The assembly containing the resource.</param>
    /// <param name="resourceId">The resource identifier.</param>
    /// <param name="args">An optional argument to embed in the string.</param>
    /// <returns>A string from the resource file.</returns>
    public static string GetString(Assembly assembly, string resourceId, params object[] args)
    {
      if ((null == resourceId) || (0 == resourceId.Length))
        ExceptionManager.Throw(new ArgumentNullException("resourceId"));

      if (null == assembly)
        ExceptionManager.Throw(new ArgumentNullException("assembly"));

      return string.Format(
        ResourceManagers.GetString(
          assembly,
          resourceId),
        args);
    }

    #endregion GetString(Assembly assembly, string resourceId, params object[] args)

    #endregion Resources.GetString methods with explicit Assembly argument

    #region Resources.LoadObject methods with explicit Assembly argument

    #region LoadObject(Assembly assembly, string resourceId)

    /// <summary>
    /// This method returns a resource by its unique identifier.
    /// </summary>
    /// <param name="assembly">The assembly containing the resource.</param>
    /// <param name="resourceId">The resource identifier.</param>
    /// <returns>An object resource loaded from the resource file.</returns>
    public static object LoadObject(Assembly assembly, string resourceId)
    {
      if ((null == resourceId) || (0 == resourceId.Length))
        ExceptionManager.Throw(new ArgumentNullException("Name"));

      if (null == assembly)
        ExceptionManager.Throw(new ArgumentNullException("assembly"));

      object resource;

      lock (_syncRoot)
      {
        resource = ResourceManagers.GetObject(
          assembly,
          resourceId);
      }

      if (null == resource)
        ExceptionManager.Throw(new ResourceNotFoundException(resourceId));

      return resource;
    }

    #endregion LoadObject(Assembly assembly, string resourceId)

    #endregion Resources.LoadObject methods with explicit Assembly argument

    #region Resources.GetString methods with explicit CultureInfo argument

    #region GetString(System.Globalization.CultureInfo cultureInfo, string resourceId)

    /// <overload>
    /// These methods use the resource manager of the calling assembly in a specified culture.
    /// </overload>

    /// <summary>
    /// This method returns a resource by its unique identifier.
    /// </summary>
    /// <param name="cultureInfo">The culture information.</param>
    /// <param name="resourceId">The resource identifier.</param>
    /// <returns>A string from the resource file.</returns>
    public static string GetString(CultureInfo cultureInfo, string resourceId)
    {
      if ((null == resourceId) || (0 == resourceId.Length))
        ExceptionManager.Throw(new ArgumentNullException("resourceId"));

      if (null == cultureInfo)
        ExceptionManager.Throw(new ArgumentNullException("cultureInfo"));

      // Same lookup as the default overload, in the given culture rather than in the thread's UI
      // culture.
      return ResourceManagers.GetString(Assembly.GetCallingAssembly(), cultureInfo, resourceId);
    }

    #endregion GetString(System.Globalization.CultureInfo cultureInfo, string resourceId)

    #region GetString(System.Globalization.CultureInfo cultureInfo, string resourceId, object arg0)

    /// <summary>
    /// This method returns a resource by its unique identifier.
    /// </summary>
    /// <param name="cultureInfo">The culture information.</param>
    /// <param name="resourceId">The resource identifier.</param>
    /// <param name="arg0">An optional argument to embed in the string.</param>
    /// <returns>A string from the resource file.</returns>
    public static string GetString(CultureInfo cultureInfo, string resourceId, object arg0)
    {
      if ((null == resourceId) || (0 == resourceId.Length))
        ExceptionManager.Throw(new ArgumentNullException("resourceId"));

      if (null == cultureInfo)
        ExceptionManager.Throw(new ArgumentNullException("cultureInfo"));

      // The culture argument picks the language of the text only. Numbers and dates in the
      // arguments are still formatted by string.Format with the current thread culture, not with
      // cultureInfo.
      return string.Format(
        ResourceManagers.GetString(
          Assembly.GetCallingAssembly(),
          cultureInfo,
          resourceId),
        arg0);
    }

    #endregion GetString(System.Globalization.CultureInfo cultureInfo, string resourceId, object arg0)

    #region GetString(System.Globalization.CultureInfo cultureInfo, string resourceId, object arg0, object arg1)

    /// <summary>
    /// This method returns a resource by its unique identifier.
    /// </summary>
    /// <param name="cultureInfo">The culture information.</param>
    /// <param name="resourceId">The resource identifier.</param>
    /// <param name="arg0">An optional argument to embed in the string.</param>
    /// <param name="arg1">An optional argument to embed in the string.</param>
    /// <returns>A string from the resource file.</returns>
    public static string GetString(CultureInfo cultureInfo, string resourceId, object arg0, object arg1)
    {
      if ((null == resourceId) || (0 == resourceId.Length))
        ExceptionManager.Throw(new ArgumentNullException("resourceId"));

      if (null == cultureInfo)
        ExceptionManager.Throw(new ArgumentNullException("cultureInfo"));

      return string.Format(
        ResourceManagers.GetString(
          Assembly.GetCallingAssembly(),
          cultureInfo,
          resourceId),
        arg0,
        arg1);
    }

    #endregion GetString(System.Globalization.CultureInfo cultureInfo, string resourceId, object arg0, object arg1)

    #region GetString(System.Globalization.CultureInfo cultureInfo, string resourceId, object arg0, object arg1, object arg2)

    /// <summary>
    /// This method returns a resource by its unique identifier.
    /// </summary>
    /// <param name="cultureInfo">The culture information.</param>
    /// <param name="resourceId">The resource identifier.</param>
    /// <param name="arg0">An optional argument to embed in the string.</param>
    /// <param name="arg1">An optional argument to embed in the string.</param>
    /// <param name="arg2">An optional argument to embed in the string.</param>
    /// <returns>A string from the resource file.</returns>
    public static string GetString(CultureInfo cultureInfo, string resourceId, object arg0, object arg1, object arg2)
    {
      if ((null == resourceId) || (0 == resourceId.Length))
        ExceptionManager.Throw(new ArgumentNullException("resourceId"));

      if (null == cultureInfo)
        ExceptionManager.Throw(new ArgumentNullException("cultureInfo"));

      return string.Format(
        ResourceManagers.GetString(
          Assembly.GetCallingAssembly(),
          cultureInfo,
          resourceId),
        arg0,
        arg1,
        arg2);
    }

    #endregion GetString(System.Globalization.CultureInfo cultureInfo, string resourceId, object arg0, object arg1, object arg2)

    #region GetString(System.Globalization.CultureInfo cultureInfo, string resourceId, params object[] args)

    /// <summary>
    /// This method returns a resource by its unique identifier.
    /// </summary>
    /// <param name="cultureInfo">The culture information.</param>
    /// <param name="resourceId">The resource identifier.</param>
    /// <param name="args">An optional argument to embed in the string.</param>
    /// <returns>A string from the resource file.</returns>
    public static string GetString(CultureInfo cultureInfo, string resourceId, params object[] args)
    {
      if ((null == resourceId) || (0 == resourceId.Length))
        ExceptionManager.Throw(new ArgumentNullException("resourceId"));

      if (null == cultureInfo)
        ExceptionManager.Throw(new ArgumentNullException("cultureInfo"));

      return string.Format(
        ResourceManagers.GetString(
          Assembly.GetCallingAssembly(),
          cultureInfo,
          resourceId),
        args);
    }

    #endregion GetString(System.Globalization.CultureInfo cultureInfo, string resourceId, params object[] args)

    #endregion Resources.GetString methods with explicit CultureInfo argument

    #region Resources.LoadObject methods with explicit CultureInfo argument

    #region LoadObject(System.Globalization.CultureInfo cultureInfo, string resourceId)

    /// <summary>
    /// This method returns a resource by its unique identifier.
    /// </summary>
    /// <param name="cultureInfo">The culture information.</param>
    /// <param name="resourceId">The resource identifier.</param>
    /// <returns>An object resource loaded from the resource file.</returns>
    public static object LoadObject(CultureInfo cultureInfo, string resourceId)
    {
      if ((null == resourceId) || (0 == resourceId.Length))
        ExceptionManager.Throw(new ArgumentNullException("Name"));

      if (null == cultureInfo)
        ExceptionManager.Throw(new ArgumentNullException("cultureInfo"));

      object resource;

      lock (_syncRoot)
      {
        resource = ResourceManagers.GetObject(
          Assembly.GetCallingAssembly(),
          cultureInfo,
          resourceId);
      }

      if (null == resource)
        ExceptionManager.Throw(new ResourceNotFoundException(resourceId));

      return resource;
    }

    #endregion LoadObject(System.Globalization.CultureInfo cultureInfo, string resourceId)

    #endregion Resources.LoadObject methods with explicit CultureInfo argument

    #region Resources.GetString methods with explicit Assembly argument and explicit CultureInfo argument

    #region GetString(Assembly assembly, System.Globalization.CultureInfo cultureInfo, string resourceId)

    /// <overload>
    /// These methods use the resource manager of the specified assembly in a specified culture.
    /// </overload>

    /// <summary>
    /// This method returns a resource by its unique identifier.
    /// </summary>
    /// <param name="assembly">The assembly containing the resource.</param>
    /// <param name="cultureInfo">The culture information.</param>
    /// <param name="resourceId">The resource identifier.</param>
    /// <returns>A string from the resource file.</returns>
    public static string GetString(Assembly assembly, CultureInfo cultureInfo, string resourceId)
    {
      if ((null == resourceId) || (0 == resourceId.Length))
        ExceptionManager.Throw(new ArgumentNullException("resourceId"));

      if (null == assembly)
        ExceptionManager.Throw(new ArgumentNullException("assembly"));

      // All three inputs are checked in a fixed order, identifier then assembly then culture, and
      // the first failing one is the one reported.
      if (null == cultureInfo)
        ExceptionManager.Throw(new ArgumentNullException("cultureInfo"));

      // No format step, so a missing identifier returns whatever ResourceManager.GetString
      // returns, which is null when the key is absent from the found sets.
      return ResourceManagers.GetString(assembly, cultureInfo, resourceId);
    }

    #endregion GetString(Assembly assembly, System.Globalization.CultureInfo cultureInfo, string resourceId)

    #region GetString(Assembly assembly, System.Globalization.CultureInfo cultureInfo, string resourceId, object arg0)

    /// <summary>
    /// This method returns a resource by its unique identifier.
    /// </summary>
    /// <param name="assembly">The assembly containing the resource.</param>
    /// <param name="cultureInfo">The culture information.</param>
    /// <param name="resourceId">The resource identifier.</param>
    /// <param name="arg0">An optional argument to embed in the string.</param>
    /// <returns>A string from the resource file.</returns>
    public static string GetString(Assembly assembly, CultureInfo cultureInfo, string resourceId, object arg0)
    {
      if ((null == resourceId) || (0 == resourceId.Length))
        ExceptionManager.Throw(new ArgumentNullException("resourceId"));

      if (null == assembly)
        ExceptionManager.Throw(new ArgumentNullException("assembly"));

      if (null == cultureInfo)
        ExceptionManager.Throw(new ArgumentNullException("cultureInfo"));

      return string.Format(
        ResourceManagers.GetString(
          assembly,
          cultureInfo,
          resourceId),
        arg0);
    }

    #endregion GetString(Assembly assembly, System.Globalization.CultureInfo cultureInfo, string resourceId, object arg0)

    #region GetString(Assembly assembly, System.Globalization.CultureInfo cultureInfo, string resourceId, object arg0, object arg1)

    /// <summary>
    /// This method returns a resource by its unique identifier.
    /// </summary>
    /// <param name="assembly">The assembly containing the resource.</param>
    /// <param name="cultureInfo">The culture information.</param>
    /// <param name="resourceId">The resource identifier.</param>
    /// <param name="arg0">An optional argument to embed in the string.</param>
    /// <param name="arg1">An optional argument to embed in the string.</param>
    /// <returns>A string from the resource file.</returns>
    public static string GetString(Assembly assembly, CultureInfo cultureInfo, string resourceId, object arg0, object arg1)
    {
      if ((null == resourceId) || (0 == resourceId.Length))
        ExceptionManager.Throw(new ArgumentNullException("resourceId"));

      if (null == assembly)
        ExceptionManager.Throw(new ArgumentNullException("assembly"));

      if (null == cultureInfo)
        ExceptionManager.Throw(new ArgumentNullException("cultureInfo"));

      return string.Format(
        ResourceManagers.GetString(
          assembly,
          cultureInfo,
          resourceId),
        arg0,
        arg1);
    }

    #endregion GetString(Assembly assembly, System.Globalization.CultureInfo cultureInfo, string resourceId, object arg0, object arg1)

    #region GetString(Assembly assembly, System.Globalization.CultureInfo cultureInfo, string resourceId, object arg0, object arg1, object arg2)

    /// <summary>
    /// This method returns a resource by its unique identifier.
    /// </summary>
    /// <param name="assembly">The assembly containing the resource.</param>
    /// <param name="cultureInfo">The culture information.</param>
    /// <param name="resourceId">The resource identifier.</param>
    /// <param name="arg0">An optional argument to embed in the string.</param>
    /// <param name="arg1">An optional argument to embed in the string.</param>
    /// <param name="arg2">An optional argument to embed in the string.</param>
    /// <returns>A string from the resource file.</returns>
    public static string GetString(Assembly assembly, CultureInfo cultureInfo, string resourceId, object arg0, object arg1, object arg2)
    {
      if ((null == resourceId) || (0 == resourceId.Length))
        ExceptionManager.Throw(new ArgumentNullException("resourceId"));

      if (null == assembly)
        ExceptionManager.Throw(new ArgumentNullException("assembly"));

      if (null == cultureInfo)
        ExceptionManager.Throw(new ArgumentNullException("cultureInfo"));

      return string.Format(
        ResourceManagers.GetString(
          assembly,
          cultureInfo,
          resourceId),
        arg0,
        arg1,
        arg2);
    }

    #endregion GetString(Assembly assembly, System.Globalization.CultureInfo cultureInfo, string resourceId, object arg0, object arg1, object arg2)

    #region GetString(Assembly assembly, System.Globalization.CultureInfo cultureInfo, string resourceId, params object[] args)

    /// <summary>
    /// This method returns a resource by its unique identifier.
    /// </summary>
    /// <param name="assembly">The assembly containing the resource.</param>
    /// <param name="cultureInfo">The culture information.</param>
    /// <param name="resourceId">The resource identifier.</param>
    /// <param name="args">An optional argument to embed in the string.</param>
    /// <returns>A string from the resource file.</returns>
    public static string GetString(Assembly assembly, CultureInfo cultureInfo, string resourceId, params object[] args)
    {
      if ((null == resourceId) || (0 == resourceId.Length))
        ExceptionManager.Throw(new ArgumentNullException("resourceId"));

      if (null == assembly)
        ExceptionManager.Throw(new ArgumentNullException("assembly"));

      if (null == cultureInfo)
        ExceptionManager.Throw(new ArgumentNullException("cultureInfo"));

      return string.Format(
        ResourceManagers.GetString(
          assembly,
          cultureInfo,
          resourceId),
        args);
    }

    #endregion GetString(Assembly assembly, System.Globalization.CultureInfo cultureInfo, string resourceId, params object[] args)

    #endregion Resources.GetString methods with explicit Assembly argument and explicit CultureInfo argument

    #region Resources.LoadObject methods with explicit Assembly argument and explicit CultureInfo argument

    #region LoadObject(Assembly assembly, System.Globalization.CultureInfo cultureInfo, string resourceId)

    /// <summary>
    /// This method returns a resource by its unique identifier.
    /// </summary>
    /// <param name="assembly">The assembly containing the resource.</param>
    /// <param name="cultureInfo">The culture information.</param>
    /// <param name="resourceId">The resource identifier.</param>
    /// <returns>An object resource loaded from the resource file.</returns>
    public static object LoadObject(Assembly assembly, CultureInfo cultureInfo, string resourceId)
    {
      if ((null == resourceId) || (0 == resourceId.Length))
        ExceptionManager.Throw(new ArgumentNullException("Name"));

      if (null == assembly)
        ExceptionManager.Throw(new ArgumentNullException("assembly"));

      if (null == cultureInfo)
        ExceptionManager.Throw(new ArgumentNullException("cultureInfo"));

      object resource;

      lock (_syncRoot)
      {
        resource = ResourceManagers.GetObject(
          assembly,
          cultureInfo,
          resourceId);
      }

      if (null == resource)
        ExceptionManager.Throw(new ResourceNotFoundException(resourceId));

      return resource;
    }

    #endregion LoadObject(Assembly assembly, System.Globalization.CultureInfo cultureInfo, string resourceId)

    #endregion Resources.LoadObject methods with explicit Assembly argument and explicit CultureInfo argument

    #region Resources.ResourceManagers

    /// <summary>
    /// Two-level cache. The outer table maps a culture to an inner table, and the inner table maps
    /// an assembly to its ResourceManager. Entries are never removed, so one manager lives for the
    /// whole process for every distinct culture and assembly pair that has been asked for.
    /// </summary>
    private class ResourceManagers
    {
      #region Constructors

      /// <summary>
      /// The private constructor keeps the cache helper static-only.
      /// </summary>
      private ResourceManagers()
      {
      }
      #endregion Constructors

      #region Methods

      #region CreateInstance

      /// <summary>
      /// Builds the manager for one assembly. The base name joins the assembly's simple name and
      /// the culture's name. For an assembly named RallaRia.Utilities and the en-US culture this
      /// gives "RallaRia.Utilities.en-US", so the embedded table must be named to match or the
      /// lookup fails.
      /// </summary>
      private static ResourceManager CreateInstance(Assembly assembly, CultureInfo cultureInfo)
      {
        string assemblyName = assembly.GetName().Name;

        // <<ASSEMBLYNAME>>.<<CULTUREINFO>>

        string baseName = string.Format(@"{0}.{1}", assemblyName, cultureInfo);

        // One manager per cache entry. It keeps the resource sets it loads, which is why it is
        // reused rather than built on each call.
        return new ResourceManager(baseName, assembly);
      }

      #endregion CreateInstance

      #region GetString

      /// <summary>
      /// Uses CurrentUICulture as it stands at the moment of the call, so changing the thread's UI
      /// culture sends later lookups to a different cache bucket.
      /// </summary>
      internal static string GetString(Assembly assembly, string resourceId)
      {
        return GetString(assembly, CultureInfo.CurrentUICulture, resourceId);
      }

      internal static string GetString(Assembly assembly, CultureInfo cultureInfo, string resourceId)
      {
        lock (_syncRoot)
        {
        // The Hashtable indexer returns null for an absent key instead of throwing, so the "as"
        // cast plus the null check covers a first visit. CultureInfo keys compare by value, so
        // separate instances of the same culture share one bucket.
        Hashtable resourceManagersForCultureInfo = _resourceManagers[cultureInfo] as Hashtable;

        // The chained assignment stores the new inner table and keeps it in the local in one step.
        // The table must be in the outer cache before the assembly entry is added, or later calls
        // would not find the manager.
        if (resourceManagersForCultureInfo == null)
          _resourceManagers[cultureInfo] = resourceManagersForCultureInfo = new Hashtable(DefaultHashtableSize);

        ResourceManager resourceManagerForAssembly = resourceManagersForCultureInfo[assembly] as ResourceManager;

        // The manager is created only on the first request for this pair. Storing it lets later
        // lookups reuse the resource sets it has already loaded.
        if (resourceManagerForAssembly == null)
          resourceManagersForCultureInfo[assembly] = resourceManagerForAssembly = CreateInstance(assembly, _enUS);

        // ResourceManager.GetString returns null when no resource set holds the identifier. It
        // raises InvalidOperationException when the stored value is not a string, and
        // MissingManifestResourceException when no table with the base name can be found at all.
        return resourceManagerForAssembly.GetString(resourceId, cultureInfo);
        }
      }

      #endregion GetString

      #region GetObject

      internal static object GetObject(Assembly assembly, string resourceId)
      {
        return GetObject(assembly, CultureInfo.CurrentUICulture, resourceId);
      }

      internal static object GetObject(Assembly assembly, CultureInfo cultureInfo, string resourceId)
      {
        Hashtable resourceManagersForCultureInfo = _resourceManagers[cultureInfo] as Hashtable;

        if (null == resourceManagersForCultureInfo)
          _resourceManagers[cultureInfo] = resourceManagersForCultureInfo = new Hashtable(DefaultHashtableSize);

        ResourceManager resourceManagerForAssembly = resourceManagersForCultureInfo[assembly] as ResourceManager;

        if (null == resourceManagerForAssembly)
          resourceManagersForCultureInfo[assembly] = resourceManagerForAssembly = CreateInstance(assembly, _enUS);

        // Returns null for an identifier that is not present. Every caller in Resources turns that
        // null into ResourceNotFoundException.
        return resourceManagerForAssembly.GetObject(resourceId, cultureInfo);
      }

      #endregion GetObject

      #endregion Methods

      #region ResourceManagers Data Members

      #region DefaultHashtableSize

      /// <summary>
      /// Only the starting capacity of each table; both levels grow past it as more cultures or
      /// assemblies are added.
      /// </summary>
      private const int DefaultHashtableSize = 16;

      #endregion DefaultHashtableSize

      #region _resourceManagers

      /// <summary>
      /// Shared by all threads and all callers for the life of the process. The outer key is a
      /// culture, and each value is an inner Hashtable keyed by assembly.
      /// </summary>
      private static Hashtable _resourceManagers = new Hashtable(DefaultHashtableSize);

      #endregion _resourceManagers

      #region _enUS

      private static CultureInfo _enUS = new CultureInfo(@"en-US");

      #endregion _enUS

      #endregion ResourceManagers Data Members
    }
    #endregion Resources.ResourceManagers

    #region Data Members

    #region syncRoot

    /// <summary>
    /// A private lock object, so code outside this class cannot lock on it and block LoadObject
    /// calls.
    /// </summary>
    private static object _syncRoot = new object();

    #endregion syncRoot

    #endregion Data Members
  }
  #endregion Resources
}
