using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.ComponentModel;
using RallaRia.RepresentationSystem;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.UnitSystem;
using System.Xml.Schema;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "urn:schemas-rallaria-com:RCD:Setup")]    
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class ImplementDefinition : IImplementDefinition, IEntityProcessor
    {
        private const int _minLookAheadTimes = 1;
        private const string _swathlookaheadtimes = "SwathLookAheadTimes";

        [XmlElementAttribute("ImplementSettings")]
        public ImplementSettings _ImplementSettings;

        [XmlElementAttribute("ImplementAutomationSettings")]
        public ImplementDefinitionImplementAutomationSettings _ImplementAutomationSettings;

        [XmlElementAttribute("ImplementSwathSettings")]
        public ImplementSwathSettings _ImplementSwathSettings;

        // This is separate because _ImplementSwathSettings is serialized and marked as needed
        // (non-nullable).  We use _implementSwathSettings for public
        // access.  This allows us to create a default in _ImplementSwathSettings prior to serializing without
        // actually updating _implementSwathSettings.
        private ImplementSwathSettings _implementSwathSettings;
              
        #region Properties

        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public IImplementAutomationSettings AutomationSettings
        {
            get { return _ImplementAutomationSettings; }
            set { _ImplementAutomationSettings = (value != null) ? ImplementDefinitionImplementAutomationSettings.Create(value) : null; }
        }

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IImplementSettings ImplementSettings
        {
            get { return _ImplementSettings; }
            set { _ImplementSettings = (value != null) ? Common.ImplementSettings.Create(value) : null; }
        }

        [TypeConverter(typeof(CollectionConverter<ILookAheadTimes>))]
        [XmlIgnore]
        public IList<ILookAheadTimes> SwathLookAheadTimes
        {
            get
            {
                if (_implementSwathSettings == null)
                {
                    return(null);
                }
                return (_implementSwathSettings.LookAheadTimes);
            }
            set
            {
                ModelUtil.VerifyNotNull(value, _swathlookaheadtimes);
                VerifyValuesNotOutOfRange(value, _swathlookaheadtimes);                
                if (_implementSwathSettings == null)
                {
                    _implementSwathSettings = new ImplementSwathSettings();                    
                }
                _implementSwathSettings.LookAheadTimes = value;
            }
        }

        #endregion

        #region IEntityProcessor Members

        public void SetReferences() 
        { 
            throw new NotSupportedException();
        }

        public bool ValidateReferences(ICollection<string> errors) 
        {
            if (_ImplementSettings != null && !_ImplementSettings.ValidateReferences(errors)) { return false; }
            if (_ImplementAutomationSettings != null && !_ImplementAutomationSettings.ValidateReferences(errors)) { return false; }
            return true;
        }

        private static void VerifyValuesNotOutOfRange(IList<ILookAheadTimes> value, string paramName)
        {
            if (value.Count < _minLookAheadTimes)
            {
                throw new ArgumentOutOfRangeException(paramName);
            }                         
        }

        #endregion

        /// <summary>
        /// Creates the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        internal new static ImplementDefinition Create(IImplementDefinition entity) 
        {
            return (ImplementDefinition) entity;
        }

        public virtual void SetReferences(ISetup setup)
        {
            if (_ImplementSettings != null) { _ImplementSettings.SetReferences(); }
            if (_ImplementAutomationSettings != null) { _ImplementAutomationSettings.SetReferences(setup); }
            if (_ImplementSwathSettings != null) { _ImplementSwathSettings.SetReferences(); }
            _implementSwathSettings = _ImplementSwathSettings;
        }
    }
}
