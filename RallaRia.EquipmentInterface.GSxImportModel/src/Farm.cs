using System.Collections.Generic;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxImportModel
{
	/// <summary>
	/// Class that represents a farm.
	/// </summary>
	public class Farm : TaggedEntity
    {
        private List<Field> _fields = new List<Field>();
        private string _name = string.Empty;

        /// <summary>
        /// The name of the farm.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
		/// List that holds all fields of a farm
		/// </summary>
        public List<Field> Field
		{
			get 
			{
				return _fields;
			}
		}

		/// <summary>
		/// Clear the fields from this farm
		/// </summary>
		public void Clear()
		{
            // This cascades down into each process season's Clear.
            foreach (Field field in this.Field)
            {
                field.Clear();
            }
			this.Field.Clear();
		}

        /// <summary>
        /// Adds a field to a farm
        /// </summary>
        /// <param name="field">A field entity</param>
        public void AddField(Field field)
        {
            if (field == null)
            {
                ExceptionManager.Throw(new System.ArgumentNullException(Strings.Field));
            }

            // The Contains check runs before SetParent, so equality here judges the incoming field
            // by its tag and its existing parent, if any.
            if (!_fields.Contains(field))
            {
                _fields.Add(field);
            }
            // The parent is set even when an equal field was already present and this one was not
            // added.
            field.SetParent(this);
		}
	}
}
