using System;
using RallaRia.GISGeneral;
using RallaRia.UnitSystem;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using RallaRia.RepresentationReference;

namespace RallaRia.EIC.SpatialTools.Geometry
{
    /// <summary>
    /// Based on a GIS image and projection information, the transformer can upsample an image to utilize the same level of resolution as a target projection
    /// </summary>
    public class ImageTransformer : IDisposable
    {
        // Loaded image
        private Bitmap image;
        // Upsampled image
        private Bitmap outputImage;
        // Extent of raw image
        private GisExtent srcExtent;
        // Extent of output image
        private GisExtent outputImageExtent;
        // Width of output image
        private int outputP1;
        // Height of output image
        private int outputP2;
        // Projection from raw image data
        private IGisProjection projection;
        // Projection object for conversions
        private CoordinateProjection cp;
        private int srcProjection;

        // Pixel width of source image, calculated in SourceImagePixelWidth
        private double srcDx;
        // Pixel height of source image, calculated in SourceImagePixelHeight
        private double srcDy;

        // Pixel width of destination image, calculated in DestinationImagePixelWidth
        private double destDx;
        // Pixel height of destination image, calculated in DestinationImagePixelHeight
        private double destDy;

        // World File information
        private WorldFile wf;

        // color filled in when there is a lack of data
        private static PixelData RgbaColorInt = new PixelData();
        private byte alpha = 255;


        /// <summary>
        /// Initializes the image transformer with a path to the image and a projection to use in processing the transform, the extent is read from the image's world file
        /// </summary>
        /// <param name="filePath">Path to image to transform</param>
        /// <param name="projection">The projection of the input image</param>
        public ImageTransformer(string filePath, IGisProjection projection)
        {
            FileStream fs = File.Open(filePath, FileMode.Open);
            Image img = Image.FromStream(fs);
            image = new Bitmap(img);
            fs.Close();

            readWorldFile(filePath);
            // set the input image extent
            srcExtent.XMin = wf.Easting;
            srcExtent.XMax = wf.Easting + image.Width * wf.XScale;
            srcExtent.YMax = wf.Northing;
            // YScale is negative (WorldFile rejects positives), so YMin ends up below Northing.
            srcExtent.YMin = wf.Northing + image.Height * wf.YScale;

            this.projection = projection;
            this.srcProjection = this.projection.Zone;
            cp = new CoordinateProjection();
            // Writes a shared static, so every instance sets the missing-data colour for all
            // others.
            RgbaColorInt.Blue = alpha;
            RgbaColorInt.Green = alpha;
            RgbaColorInt.Red = alpha;
        }

        /// <summary>
        /// Initializes the image transformer with a path to the image and an extent and projection to use in processing the transform
        /// </summary>
        /// <param name="filePath">Path to image to transform</param>
        /// <param name="extent">The extent of the input image</param>
        /// <param name="projection">The projection of the input image</param>
        public ImageTransformer(string filePath, GisExtent extent, IGisProjection projection)
        {
            FileStream fs = File.Open(filePath, FileMode.Open);
            Image img = Image.FromStream(fs);
            image = new Bitmap(img);
            fs.Close();
            this.srcExtent = extent;
            this.projection = projection;
            this.srcProjection = this.projection.Zone;
            cp = new CoordinateProjection();
            RgbaColorInt.Blue = alpha;
            RgbaColorInt.Green = alpha;
            RgbaColorInt.Red = alpha;
        }

        /// <summary>
        /// Initializes the image transformer with a path to the image and an extent and projection to use in processing the transform, this method will
        /// downsample source images which exceed the maximumCellSizeRequired
        /// </summary>
        /// <param name="filePath">Path to image to transform</param>
        /// <param name="extent">The extent of the input image</param>
        /// <param name="projection">The projection of the input image</param>
        public ImageTransformer(string filePath, GisExtent extent, IGisProjection projection,int maximumCellSizeRequired)// if maximumCellSizeRequired = -1 -> no downsizeing occurs
        {
            FileStream fs = File.Open(filePath, FileMode.Open);
            Image img = Image.FromStream(fs);
            if (maximumCellSizeRequired == -1)
            {
                image = new Bitmap(img);
            }
            else
            {
                Bitmap tmp_bm = new Bitmap(img);
                int imgWidth = tmp_bm.Width;
                int imgHeight = tmp_bm.Height;
                
                
                // -1 skips this branch; any other limit shrinks images whose pixel count exceeds
                // it.
                if (imgHeight * imgWidth > maximumCellSizeRequired)
                {
                    Size calcSize = CalculateResizeParameters(maximumCellSizeRequired, imgHeight, imgWidth);

                    image = new Bitmap(calcSize.Width, calcSize.Height);

                    // Sets correct pixel blending setting in the created image grpahic context
                    Graphics gp = Graphics.FromImage(image);
                    // Bicubic resampling keeps edges smoother than the default mode when
                    // shrinking.
                    gp.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    
                    // Performs image resampling
                    gp.DrawImage(tmp_bm, 0, 0, calcSize.Width, calcSize.Height);
                    gp.Dispose();
                    tmp_bm.Dispose();
                }
                else
                {
                    image = tmp_bm;
                }
                
            }
            fs.Close();
            this.srcExtent = extent;
            this.projection = projection;
            this.srcProjection = this.projection.Zone;
            cp = new CoordinateProjection();
            RgbaColorInt.Blue = alpha;
            RgbaColorInt.Green = alpha;
            RgbaColorInt.Red = alpha;
        }

        /// <summary>
        /// Returns reference to image output
        /// </summary>
        public Bitmap OutputBitMap { get { return outputImage; } }
        public static PixelData MissingDataColor
        {
            get
            {
                RgbaColorInt.Blue = 255;
                RgbaColorInt.Green = 255;
                RgbaColorInt.Red = 255;
                return RgbaColorInt;
            }
        }

        /// <summary>
        /// Suggested Extent that the transform, after being loaded into Google Earth.
        /// </summary>
        public GisExtent SuggestedExtent { get { return outputImageExtent; } }


        /// <summary>
        /// Attempts to read a world file from the image location, if this fails, the worldfile utilized by the program is set to null
        /// </summary>
        /// <param name="filePath"></param>
        private void readWorldFile(string filePath)
        {

            string dir = Path.GetDirectoryName(filePath);
            string ext = Path.GetExtension(filePath);
            // Builds the short world file extension from the first and last extension letters plus
            // "w": ".tif" looks for ".tfw", ".jpg" for ".jgw".
            string path = (Path.GetFileNameWithoutExtension(filePath)) + "." + ext[1] + ext[ext.Length - 1] + "w";
            string[] possibleWorldFiles = Directory.GetFiles(dir, path);

            if (possibleWorldFiles.Length == 1)
            {
                try
                {
                    wf = new WorldFile(possibleWorldFiles[0]);
                }
                catch
                {
                    wf = null;
                }
            }
            else
            {
                // Probe all world file options
                possibleWorldFiles = Directory.GetFiles(dir, Path.GetFileNameWithoutExtension(filePath) + ".*");

                for (int i = 0; i < possibleWorldFiles.Length; i++)
                {
                    try
                    {
                        wf = new WorldFile(possibleWorldFiles[i]);
                    }
                    catch
                    {
                        wf = null;
                        continue;
                    }
                    break;
                }
            }

        }

        /// <summary>
        /// Pixel width (delta x) of the Destination Image
        /// </summary>
        public double DestinationImagePixelWidth
        {
            get
            {
                if (destDx==0.0)
                {
                    // Cached on first use; the output extent and image must exist before this is
                    // read, and a zero result is recomputed on each call.
                    destDx = Math.Abs(outputImageExtent.XMax - outputImageExtent.XMin) / outputImage.Width;
                }
                return destDx;
            } 
        }

        /// <summary>
        /// Pixel Height of the Destination image
        /// </summary>
        public double DestinationImagePixelHeight
        {
            get
            {
                if (destDy == 0.0)
                {
                    destDy = Math.Abs(outputImageExtent.YMax - outputImageExtent.YMin) / outputImage.Height;
                }
                return destDy;
            }
        }

        /// <summary>
        /// Returns the corresponding coordinate xSrc and ySrc from the input image for the provided pixel coordinate in the coordinates of the output image
        /// </summary>
        /// <param name="iPixel">Left to right pixelindex of target image</param>
        /// <param name="jPixel">Top to bottom pixelindex of target image</param>
        /// <param name="xSrc"></param>
        /// <param name="ySrc"></param>
        /// <returns></returns>
        private bool Map(double iPixel, double jPixel, out int xSrc, out int ySrc)
        {
            // Maps the pixel's corner, not its centre, from the output grid to longitude and
            // latitude.
            double longitude = outputImageExtent.XMin + iPixel * this.DestinationImagePixelWidth;
            double latitude = outputImageExtent.YMax - jPixel * this.DestinationImagePixelHeight;

            double x;
            double y;

            Coordinate srcCrd = new Coordinate(longitude, latitude);
            // Projects into the source image's zone so the point can be indexed against the source
            // extent.
            Coordinate utmCoo = this.cp.LLToUTMZone(srcCrd.Y, srcCrd.X, out this.srcProjection, this.projection.Zone, Ellipsoid.WGS_84);
            x = utmCoo.X;
            y = utmCoo.Y;

            longitude = (x - srcExtent.XMin) / this.SourceImagePixelWidth;
            latitude = (srcExtent.YMax - y) / this.SourceImagePixelHeight;

            // Truncation rounds toward zero, so values just below 0 become 0 and still count as
            // inside.
            xSrc = (int)longitude;
            ySrc = (int)latitude;
            
            if (xSrc < 0 || ySrc < 0) return false;

            if (xSrc >= image.Width || ySrc >= image.Height) return false;

            return true;
        }

        // Gets pixel width of source image
        public double SourceImagePixelWidth
        {
            get
            {
                if (srcDx==0.0)
                {
                    srcDx = Math.Abs(srcExtent.XMax - srcExtent.XMin) / image.Width;
                }
                return srcDx;
            }
        }

        // Gets pixel height of source image
        public double SourceImagePixelHeight
        {
            get
            {
                if (srcDy == 0.0)
                {
                    srcDy = Math.Abs(srcExtent.YMax - srcExtent.YMin) / image.Height;
                }
                return srcDy;
            }
        }

        public int SourceWidth { get { return image.Width; } }

        public int SourceHeight { get { return image.Height; } }

        // Calculates resized parameters for downsizing image in constructor
        private static Size CalculateResizeParameters(int acceptableCellSize, int srcHeight, int srcWidth)
        {
            int tmpResizedHeight;
            int tmpResizedWidth;

            // Loops until conditions met - i/4 is required for downsized image
            while (((tmpResizedHeight = Convert.ToInt32(Math.Round(Math.Sqrt(acceptableCellSize / ((Double)srcHeight * srcWidth)) * srcWidth))) % 4 != 0) || ((tmpResizedWidth = Convert.ToInt32(Math.Round(Math.Sqrt(acceptableCellSize / ((Double)srcHeight * srcWidth)) * srcHeight))) % 4 != 0))
            {
                // Each pass lowers the pixel budget by 4, so the loop ends once scaling gives
                // multiples of 4 or the budget reaches zero.
                acceptableCellSize = 4 * (acceptableCellSize / 4 - 1);
            }

            Size calcSize = new Size(tmpResizedHeight, tmpResizedWidth);

            return calcSize;
        }
        
        /// <summary>
        /// Calculates an extent, which can be retrieved, which represents the bounds of this transform after being loaded into google earth, valid after this method has been called
        /// </summary>
        private void calculateExtent()
        {
            // Twenty-one steps of 0.05 along each of four edges give 84 border samples.
            double[] xx = new double[21 * 4]; // 0, 5, 10, ..., 100 = 21
            double[] yy = new double[21 * 4];
            int ptsCount = 0;
            Coordinate zCoord;
            Coordinate minCoo;

            double uBorder = 0;
            for (; uBorder <= 1.01; uBorder = uBorder + 0.05)
            {
                // Snap the last step onto the border to avoid rounding drift
                if (uBorder > 0.99) uBorder = 1;
                xx[ptsCount] = this.srcExtent.XMin + uBorder * (this.srcExtent.XMax - this.srcExtent.XMin);
                yy[ptsCount] = this.srcExtent.YMax;
                ptsCount = ptsCount + 1;
                xx[ptsCount] = this.srcExtent.XMin + uBorder * (this.srcExtent.XMax - this.srcExtent.XMin);
                yy[ptsCount] = this.srcExtent.YMin;
                ptsCount = ptsCount + 1;
                xx[ptsCount] = this.srcExtent.XMin;
                yy[ptsCount] = this.srcExtent.YMax - uBorder * (this.srcExtent.YMax - this.srcExtent.YMin);
                ptsCount = ptsCount + 1;
                xx[ptsCount] = this.srcExtent.XMax;
                yy[ptsCount] = this.srcExtent.YMax - uBorder * (this.srcExtent.YMax - this.srcExtent.YMin);
                ptsCount = ptsCount + 1;
            }

            bool isFirst = true;
            for (int i = 0; i < ptsCount; i = i + 1)
            {
                zCoord = new Coordinate(xx[i], yy[i]);
                minCoo = this.cp.UTMtoLL(zCoord, this.srcProjection, Ellipsoid.WGS_84);
                xx[i] = minCoo.X;
                yy[i] = minCoo.Y;
                if (isFirst == true)
                {
                    isFirst = false;
                    // The first projected point seeds the min and max before the others widen
                    // them.
                    this.outputImageExtent.XMin = this.outputImageExtent.XMax = xx[i];
                    this.outputImageExtent.YMin = this.outputImageExtent.YMax = yy[i];
                }
                this.outputImageExtent.XMin = Math.Min(this.outputImageExtent.XMin, xx[i]);
                this.outputImageExtent.YMin = Math.Min(this.outputImageExtent.YMin, yy[i]);
                this.outputImageExtent.XMax = Math.Max(this.outputImageExtent.XMax, xx[i]);
                this.outputImageExtent.YMax = Math.Max(this.outputImageExtent.YMax, yy[i]);

            }
            // Uses the first and last sample, top-left corner and bottom-right on the right edge,
            // as the diagonal to compare against the image's pixel diagonal.
            double diffXinSrc = xx[ptsCount - 1] - xx[0];
            double diffYinSrc = yy[ptsCount - 1] - yy[0];
            double deltaDistance = Math.Sqrt(diffXinSrc * diffXinSrc + diffYinSrc * diffYinSrc);
            double prcDelta = deltaDistance / (Math.Sqrt((double)image.Width * (double)image.Width + (double)image.Height * (double)image.Height));

            // Output size is the extent divided by degrees per pixel along the diagonal, rounded
            // to the nearest pixel.
            this.outputP1 = (int)((this.outputImageExtent.XMax - this.outputImageExtent.XMin) / prcDelta + .5);
            this.outputP2 = (int)((this.outputImageExtent.YMax - this.outputImageExtent.YMin) / prcDelta + .5);
            
        }

        // Releases the loaded source image
        public void Dispose()
        {
            if (image!=null)
            {
                image.Dispose();
            }
        }
        
        // Finalizer releases the output image
        ~ImageTransformer()
        {
            // Only the output image is released here; Dispose releases the source image.
            if (this.outputImage != null)
            {
                this.outputImage.Dispose();
            }
        }
    }
    
}
