/*
 * Ties a plan to a required Field, an optional Crop and an owned list of tasks. Every constructor
 * and the Field setter null-check the field. Crop stays null after the first two constructors. The
 * third constructor and the Crop setter reject null, so once a crop is set it cannot be cleared.
 */
using System;
using RallaRia.Exceptions;
using RallaRia.RepresentationSystem;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    public class FieldPlan : BaseInfo
    {
        private Field _field;
        private Crop _crop;
        /// <summary>
        /// Created with the plan and exposed get-only, so TaskCollection is never null and tasks
        /// are added to it rather than replacing it.
        /// </summary>
        private TaskCollection _taskCollection = new TaskCollection();

        /// <summary>
        /// Uses BaseInfo's parameterless constructor, so tag and names keep their defaults and Crop
        /// stays null.
        /// </summary>
        public FieldPlan(Field field)  
        {
            if(field == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.Field));
            }
            _field = field;
        }

        public FieldPlan(Field field, int tag, string displayName, string longName) : base(tag, displayName, longName) 
        {
            if(field == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.Field));
            }
            _field = field;
        }

        public FieldPlan(Field field, int tag, string displayName, string longName, Crop crop) : base(tag, displayName, longName) 
        {
            if(field == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.Field));
            }
            if(crop == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.Crop));
            }
            _field = field;
            _crop = crop;
        }
       
        public Field Field 
        {
            get
            {
                return _field;
            }
            set 
            {
                if(value == null)
                {
                    ExceptionManager.Throw(new ArgumentNullException(Strings.Field));
                }
                _field = value;
            }
        }
        
        /// <summary>
        /// Null after the one- and two-argument constructors, so readers must handle a plan with no
        /// crop.
        /// </summary>
        public Crop Crop 
        {
            get
            {
                return _crop;
            }
            set 
            {
                if(value == null)
                {
                    ExceptionManager.Throw(new ArgumentNullException("Crop"));
                }
                _crop = value;
            }
        }
        
        public TaskCollection TaskCollection 
        { 
            get
            { 
                return _taskCollection; 
            }
        }

        /// <summary>
        /// Returns the runtime type, so FieldPlan and any subclass each report their own type.
        /// </summary>
        public Type GetBucketType()
        {
            return GetType();
        }
    }
}
