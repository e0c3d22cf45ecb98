/*
 * Describes one planned task: its operation and product categories, the product it uses, an
 * application rate, a depth and an area each with units, a prescription name and up to three
 * implements. Every value is read and written through a matching property with no checks or
 * conversion. Rate units use enum types, while depth and area units are plain ints.
 */
namespace RallaRia.EIC.SaveToCard
{
    public sealed class TaskPlanInfo
    {
        private int _taskTagId;
        private RallaRia.EIC.Models.GSx.Enums.OperType _operationCategory;
        private RallaRia.EIC.Models.GSx.Enums.ProductCategory _productCategory;
        private int _productTypeTagId;
        private int _productTagId;
        private double _rate;
        private RallaRia.EIC.Models.GSx.Enums.RateUnit _rateUnits;
        private RallaRia.EIC.Models.GSx.Enums.TargetUnit _rateTargetUnits;
        /// <summary>
        /// Depth and area each have their own unit and target-unit codes, so a value only has
        /// meaning together with the two ints that follow it.
        /// </summary>
        private double _depth;
        private int _depthUnits;
        private int _depthTargetUnits;
        private double _area;
        private int _areaUnits;
        private int _areaTargetUnits;
        /// <summary>
        /// Starts as an empty string, but the full constructor and the setter can replace it with
        /// null.
        /// </summary>
        private string _prescriptionName = string.Empty;
        /// <summary>
        /// Field initialisers run before either constructor's body, and neither constructor assigns
        /// the implements, so each new instance owns three separate ImplementInfo objects, not
        /// shared with any other task unless a setter assigns one.
        /// </summary>
        private ImplementInfo _implement1 = new ImplementInfo();
        private ImplementInfo _implement2 = new ImplementInfo();
        private ImplementInfo _implement3 = new ImplementInfo();

        public TaskPlanInfo()
        {
        }

        /// <summary>
        /// Copies the fifteen arguments into the fields in order; many are adjacent ints or
        /// doubles, so a swapped pair such as depthUnits and depthTargetUnits still compiles. The
        /// implements are not parameters and stay as the fresh objects made by the field
        /// initialisers.
        /// </summary>
        public TaskPlanInfo(int taskTagId, RallaRia.EIC.Models.GSx.Enums.OperType operationCategory, RallaRia.EIC.Models.GSx.Enums.ProductCategory productCategory, int productTypeTagId, int productTagId, double rate, RallaRia.EIC.Models.GSx.Enums.RateUnit rateUnits, RallaRia.EIC.Models.GSx.Enums.TargetUnit rateTargetUnits, double depth, int depthUnits, int depthTargetUnits, double area, int areaUnits, int areaTargetUnits, string prescriptionName)
        {
            _taskTagId = taskTagId;
            _operationCategory = operationCategory;
            _productCategory = productCategory;
            _productTypeTagId = productTypeTagId;
            _productTagId = productTagId;
            _rate = rate;
            _rateUnits = rateUnits;
            _rateTargetUnits = rateTargetUnits;
            _depth = depth;
            _depthUnits = depthUnits;
            _depthTargetUnits = depthTargetUnits;
            _area = area;
            _areaUnits = areaUnits;
            _areaTargetUnits = areaTargetUnits;
            _prescriptionName = prescriptionName;
        }

        public int TaskTagId
        {
            get { return _taskTagId; }
            set { _taskTagId = value; }
        }

        public RallaRia.EIC.Models.GSx.Enums.OperType OperationCategory
        {
            get { return _operationCategory; }
            set { _operationCategory = value; }
        }

        public RallaRia.EIC.Models.GSx.Enums.ProductCategory ProductCategory
        {
            get { return _productCategory; }
            set { _productCategory = value; }
        }

        public int ProductTypeTagId
        {
            get { return _productTypeTagId; }
            set { _productTypeTagId = value; }
        }

        public int ProductTagId
        {
            get { return _productTagId; }
            set { _productTagId = value; }
        }

        public double Rate
        {
            get { return _rate; }
            set { _rate = value; }
        }

        public RallaRia.EIC.Models.GSx.Enums.RateUnit RateUnits
        {
            get { return _rateUnits; }
            set { _rateUnits = value; }
        }

        public RallaRia.EIC.Models.GSx.Enums.TargetUnit RateTargetUnits
        {
            get { return _rateTargetUnits; }
            set { _rateTargetUnits = value; }
        }

        public double Depth
        {
            get { return _depth; }
            set { _depth = value; }
        }

        public int DepthUnits
        {
            get { return _depthUnits; }
            set { _depthUnits = value; }
        }

        public int DepthTargetUnits
        {
            get { return _depthTargetUnits; }
            set { _depthTargetUnits = value; }
        }

        public double Area
        {
            get { return _area; }
            set { _area = value; }
        }

        public int AreaUnits
        {
            get { return _areaUnits; }
            set { _areaUnits = value; }
        }

        public int AreaTargetUnits
        {
            get { return _areaTargetUnits; }
            set { _areaTargetUnits = value; }
        }

        public string PrescriptionName
        {
            get { return _prescriptionName; }
            set { _prescriptionName = value; }
        }

        /// <summary>
        /// The implement setters replace the object reference itself and accept null, which later
        /// readers of Implement1 to Implement3 would then receive.
        /// </summary>
        public ImplementInfo Implement1
        {
            get { return _implement1; }
            set { _implement1 = value; }
        }

        public ImplementInfo Implement2
        {
            get { return _implement2; }
            set { _implement2 = value; }
        }

        public ImplementInfo Implement3
        {
            get { return _implement3; }
            set { _implement3 = value; }
        }
    }
}
