/*
 * Holds a boundary's settings as four read-write properties, each backed by a private field that
 * starts at 0, an empty string or false. The class is marked serializable and has a public
 * parameterless constructor, so it can be created empty and filled through its setters.
 */
using System;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
    [Serializable()]
    public class BoundaryAttributes
    {
        private int _id = 0;
        private string _name = string.Empty;
        private bool _passable = false;
        private bool _useDrivenHeadLand = false;

        public BoundaryAttributes()
        {
        }

        public int Id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        public bool Passable
        {
            get { return this._passable; }
            set { this._passable = value; }
        }

        public bool UseDrivenHeadLand
        {
            get { return this._useDrivenHeadLand; }
            set { this._useDrivenHeadLand = value; }
        }
    }
}
