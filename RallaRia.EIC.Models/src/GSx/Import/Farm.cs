using System;
using System.Collections.Generic;

namespace RallaRia.EIC.Models.GSx.Import
{
    /// <summary>Contains the important tags from the farm.</summary>
    public class Farm : TaggedEntity
    {
        /// <summary>Gets or sets the name of the farm.</summary>
        /// <value>The name of the farm.</value>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>Gets a collection of <see cref="EIC.Models.GSx.Import.Field"> objects</see>.</summary>
        /// <value>The collection of <see cref="EIC.Models.GSx.Import.Field"> objects</see>.</value>
        public List<Field> Field
        {
            get { return _fields; }
        }

        private List<Field> _fields = new List<Field>();

        private string _name = string.Empty;

        /// <summary>
        /// Clears the farm data. This includes all fields(and their corresponding season data).
        /// </summary>
        public void Clear()
        {
            foreach (Field _field in Field)
            {
                _field.Clear();
            }
            this.Field.Clear();
        }

        /// <summary>Adds a field to this farm.</summary>
        /// <param name="field">The field.</param>
        /// <exception cref="T:System.ArgumentNullException">	<c>field</c> is null.</exception>
        public void AddField(Field field)
        {
            if (field == null)
            {
                throw new ArgumentNullException(Models.Field);
            }

            if (!_fields.Contains(field))
            {
                // The passed field is always re-parented, even when an equal field was already
                // listed and it was not added.
                _fields.Add(field);
            }
            
            field.SetParent(this);
        }
    }
}
