/*
 * A mutable 2D coordinate with a flag that marks it as an intersection point. The two-argument
 * constructor sets the flag to false.
 */
namespace RallaRia.GISGeneral
{
	public class DoublePoint : IDoublePoint
	{
		private double _x;
		private double _y;
        private bool _isIntersectionPt;

		public DoublePoint(double x, double y)
		{
			_x = x;
			_y = y;
            _isIntersectionPt = false;
		}

        public DoublePoint(double x, double y, bool isIntersectionPt)
        {
            _x = x;
            _y = y;
            _isIntersectionPt = isIntersectionPt;
        }


		public double X
		{
			get { return _x; }
			set { _x = value; }
		}

		public double Y
		{
			get { return _y; }
			set { _y = value; }
		}

        /// <summary>
        /// The flag can be set after construction, so a point can be marked or cleared later
        /// without creating a new one.
        /// </summary>
        public bool IsIntersectionPt
        {
            get { return _isIntersectionPt; }
            set { _isIntersectionPt = value; }
        }
	}
}
