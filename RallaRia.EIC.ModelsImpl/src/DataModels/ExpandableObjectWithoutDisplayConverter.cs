using System.ComponentModel;
using System.Globalization;
using System.Drawing.Design;

namespace RallaRia.EIC.ModelsImpl.DataModels
{
    /// <summary>
    /// This class will not display a single string for the object.  Makes the object a non "primitive".
    /// </summary>
    public class ExpandableObjectWithoutDisplayConverter : ExpandableObjectConverter
    {
        #region Type Converter Overrides
        /// <summary>
        /// Returns an empty string for every destination type, so the row never shows a summary
        /// text.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, System.Type destType)
        {
            return "";
        }
        #endregion
    }
}
