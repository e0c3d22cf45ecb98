using System;

using RallaRia.Exceptions;
using Strings = RallaRia.EIC.Models.Models;
using RallaRia.Utilities;

namespace RallaRia.EIC.Models.GSx.Export
{
  /// <summary>
  /// Common information for Base Elements
  /// </summary>
  [Serializable]
  public class BaseInfo : TagType
  {
    /// <summary>
    /// Display name
    /// </summary>
    private string _displayName = string.Empty;

    /// <summary>
    /// Long name
    /// </summary>
    private string _longName = string.Empty;

    /// <summary>
    /// Initializes a new instance of the <see cref="BaseInfo"/> class.
    /// </summary>
    public BaseInfo()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BaseInfo"/> class.
    /// </summary>
    /// <param name="tag">Integer key value</param>
    /// <param name="displayName">Display name for base number</param>
    /// <param name="longName">Long name for base</param>
    public BaseInfo(int tag, string displayName, string longName)
      : base(tag)
    {
      // Null is rejected, but an empty name is accepted.
      if (displayName == null)
      {
        ExceptionManager.Throw(new ArgumentNullException(Strings.DisplayName));
      }

      if (longName == null)
      {
        ExceptionManager.Throw(new ArgumentNullException(Strings.LongName));
      }

      // The constructor stores both names as given. It does not run the legacy cleaning that the
      // setters apply.
      this._displayName = displayName;
      this._longName = longName;
    }

    /// <summary>
    /// Gets or sets the display name.
    /// </summary>
    /// <value>The display name.</value>
    public string DisplayName
    {
      get
      {
        return this._displayName;
      }

      set
      {
        if (value == null)
        {
          ExceptionManager.Throw(new ArgumentNullException(Strings.DisplayName));
        }

        // Every name assigned through this setter is passed through MakeValidLegacyName before it
        // is stored.
        this._displayName = StringValidation.MakeValidLegacyName(value);
      }
    }

    /// <summary>
    /// Gets or sets the long name.
    /// </summary>
    /// <value>The long name.</value>
    public string LongName
    {
      get
      {
        return this._longName;
      }

      set
      {
        if (value == null)
        {
          ExceptionManager.Throw(new ArgumentNullException(Strings.LongName));
        }

        // Every long name assigned through this setter is passed through MakeValidLegacyString
        // before it is stored.
        this._longName = StringValidation.MakeValidLegacyString(value);

        // Setting the long name also caps the stored display name at 64 characters. A 70-character
        // display name keeps its first 64.
        if (this._displayName.Length > 64)
        {
          this._displayName = this._displayName.Substring(0, 64);
        }
      }
    }
  }
}
