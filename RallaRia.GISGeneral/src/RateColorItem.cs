using System.Drawing;

namespace RallaRia.GISGeneral
{
    /// <summary>
    /// RateColorItem stores the rate that and the color associated.
    /// </summary>
    public class RateColorItem
    {
        private double _rate;
        private Color _color;

        /// <summary>
        /// Initializes a new instance of the <see cref="RateColorItem"/> class.
        /// </summary>
        /// <param name="rate">Rate associated with the <paramref name="color"/> param.</param>
        /// <param name="color">Color associated with the <paramref name="rate"/> param.</param>
        public RateColorItem(double rate, Color color)
        {
            _rate = rate;
            _color = color;
        }

        /// <summary>
        /// Gets or sets the rate.
        /// </summary>
        public double Rate
        {
            get {return _rate;}
            set {_rate=value;}
        }

        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        public Color Color
        {
            get{return _color;}
            set{_color=value;}
        }
    }
}
