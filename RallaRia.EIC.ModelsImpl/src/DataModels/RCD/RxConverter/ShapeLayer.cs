/*
 * Holds one prescription layer read from a shape source and hands its rates, bitmap, extent,
 * out-of-field rate and GPS-loss rate to the raster conversion, with most values inherited from
 * ShapeLayerBase. GetLogicalLayer creates one ShapeRasterLayer over this instance on first call.
 * OpenLegends then gives each rate its own bright random color. It records each pair both in that
 * raster layer's LegendCollection and in LegendColors, keyed by the rate's source value. The
 * legend has to be filled before the raster layer is opened, because its LoadRateColors reads
 * LegendCollection to map pixel colors back to rate indexes.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Drawing;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.EIC.SpatialTools.GIS;
using RallaRia.EIC.SpatialTools.Geometry;
using RallaRia.EIC.Models.RCD.Enums;
using GisExtent = RallaRia.GISGeneral.GisExtent;

using RallaRia.EIC.Models.RCD;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.RxConverter
{
    internal class ShapeLayer : ShapeLayerBase
    {
        private RallaRia.EIC.Models.RCD.Enums.PrescriptionType _type;
        private ShapeRasterLayer _shapeRasterLayer;
        private System.Drawing.Bitmap _bitmap;
        private GisExtent _extent;
        private System.Collections.Generic.List<RallaRia.RepresentationSystem.VariableNumber> _rates = new System.Collections.Generic.List<RallaRia.RepresentationSystem.VariableNumber>();

        private System.Data.DataTable _spatialDataTable = new System.Data.DataTable();
        /// <summary>
        /// Keyed by rate source value, so two rates with the same value make Dictionary.Add throw
        /// inside OpenLegends.
        /// </summary>
        private readonly Dictionary<Double, Color> _legendColors = new System.Collections.Generic.Dictionary<double, System.Drawing.Color>();
        
        public const string AreaColumnName = "JDRxArea";
        public const string GeometryTypeColumnName = "GeometryType";
        public const string PolygonGeometryColumnName = "Geometry";


        /// <summary>
        /// The representation and unit stored here feed RxRepresentation, RxUnitOfMeasure and the
        /// keys of the legend entries built in OpenLegends.
        /// </summary>
        public ShapeLayer(IDictionary<string, Object> dataRow, UnitOfMeasure uom, VariableRepresentation rep) :
            base(dataRow, uom, rep)
        {
            CurrentRepresentation = rep;
            CurrentUnitOfMeasure = uom;

        }
        public Dictionary<double, Color> LegendColors
        {
            get { return _legendColors; }

        }
        public DataTable PrescriptionSpatialDataTable
        {
            get { return _spatialDataTable; }
            set { _spatialDataTable = value; }
        }

        public PrescriptionValue PrescriptionValue
        {
            get { return this.PrescriptionSpatialValue; }
        }

        public DateTime LastModified
        {
            get { return this.PrescriptionLayerLastModified; }
        }

        public string Name
        {
            get { return this.PrescriptionLayerName; }
        }

        public Guid PrescriptionCropInputErid
        {
            get { return this.CropInputErid; }
        }

        /// <summary>
        /// The VariableNumbers for this Shape
        /// </summary>

        public List<VariableNumber> Rates
        {
            get { return _rates; }
            set { _rates = value; }
        }

        /// <summary>
        /// The type of this Shape
        /// </summary>
        public PrescriptionType RxType
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        public VariableRepresentation RxRepresentation
        {
            get
            {
                return this.CurrentRepresentation;
            }
        }

        public UnitOfMeasure RxUnitOfMeasure
        {
            get
            {
                return this.CurrentUnitOfMeasure;
            }
        }

        public Guid RxFieldErid
        {
            get
            {
                return this.FieldErid;
            }
        }

        public VariableNumber OutOfFieldRate
        {
            get
            {
                System.Globalization.NumberFormatInfo culture = System.Globalization.CultureInfo.InvariantCulture.NumberFormat;
                // A new VariableNumber is built on every read. The amount is formatted and parsed
                // back with the invariant culture so the decimal separator survives the round
                // trip, and the unit is looked up by DefaultRateUnit in the shared unit table.
                BaseNumber baseNumber = new BaseNumber(Convert.ToDouble(DefaultRateAmount.ToString(culture), culture), RallaRia.UnitSystem.UnitSystemManager.Instance.UnitOfMeasures[DefaultRateUnit]);
                return new VariableNumber(DefaultRateRepresentation, baseNumber);
            }
        }

        public VariableNumber LossOfGPSRate
        {
            get
            {
                System.Globalization.NumberFormatInfo culture = System.Globalization.CultureInfo.InvariantCulture.NumberFormat;
                // Same build as OutOfFieldRate, but from the GPS-loss amount, unit and
                // representation.
                BaseNumber baseNumber = new BaseNumber(Convert.ToDouble(GPSLossRateAmount.ToString(culture), culture), RallaRia.UnitSystem.UnitSystemManager.Instance.UnitOfMeasures[GPSLossRateUnit]);
                return new VariableNumber(GPSLossRateRepresentation, baseNumber);
            }
        }

        public Bitmap ShapeBitmap
        {
            get { return _bitmap; }
            set { _bitmap = value; }
        }

        public GisExtent ShapeExtent
        {
            get { return _extent; }
            set { _extent = value; }
        }

        /// <summary>
        /// Later calls return the same instance, so its legend and enumeration state carry over
        /// between callers.
        /// </summary>
        public ShapeRasterLayer GetLogicalLayer()
        {
            if (_shapeRasterLayer == null)
            {
                _shapeRasterLayer = new ShapeRasterLayer(this);
            }
            return _shapeRasterLayer;
        }

        /// <summary>
        /// Every rate must be above zero; a zero rate also throws, not only a negative one.
        /// </summary>
        public void OpenLegends(ShapeRasterLayer shapeConverter)
        {
            foreach (VariableNumber rate in _rates)
            {
                if (rate.SourceValue <= 0)
                {
                    throw new ArgumentException("Shape file contains rate which are negative");
                }
                Color tempColor = GetRandomColor();
                // Retries until the color is not already in the legend, so each rate gets a
                // distinct color.
                while (_legendColors.ContainsValue(tempColor))
                {
                    tempColor = GetRandomColor();
                }
                KeyValuePair<VariableNumber, Color> lineLegend =
                new KeyValuePair<VariableNumber, Color>(new VariableNumber(CurrentRepresentation.DomainID, CurrentUnitOfMeasure, rate.SourceValue), tempColor);
                shapeConverter.LegendCollection.Add(lineLegend);
                _legendColors.Add(rate.SourceValue, lineLegend.Value);
            }
        }
        private Color GetRandomColor()
        {
            Random random = new Random();
            // Random.Next(0, 255) excludes 255, so each channel lies in 0..254 and pure white
            // (255,255,255) cannot occur; ShapeRasterLayer uses that color as its out-of-field
            // marker.
            Color color = Color.FromArgb(random.Next(0, 255), random.Next(0, 255), random.Next(0, 255));
            // Rejects black and any color the brightness test turns down.
            while (color.ToArgb() == Color.Black.ToArgb() || !CheckColorIsBright(color))
            {
                color = Color.FromArgb(random.Next(0, 255), random.Next(0, 255), random.Next(0, 255));
            }
            return color;
        }
        private Boolean CheckColorIsBright(Color color)
        {
            double lightness;

            // Integer weights give white a brightness of (255*299 + 255*587 + 255*114)/1000 = 255.
            lightness = (Color.White.R * 299 + Color.White.G * 587 + Color.White.B * 114) / 1000;

            // Integer division happens before the value becomes a double. For example,
            // (200,200,200) gives 200.
            double colorBrightness = (color.R * 299 + color.G * 587 + color.B * 114) / 1000;
            double colorBrightDiff = colorBrightness - lightness;
            colorBrightDiff = colorBrightDiff < 0 ? -1 * colorBrightDiff : colorBrightDiff;

            // Because channels top out at 254, brightness never exceeds 254, so this accepts
            // brightness up to 235. For example, 200 gives a difference of 55 and passes, while
            // (250,250,250) gives 5 and is rejected.
            return colorBrightDiff >= 20;
        }
    }
}
