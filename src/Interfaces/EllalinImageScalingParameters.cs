using System;
using Cognex.VisionPro;

namespace Ellalin.Metrology.Vision.Interfaces
{
    /// <summary>
    /// How an image source maps its raw grey levels onto the scaled image.
    /// </summary>
    public enum EllalinImageScaleOperation
    {
        None,
        PeakValley,
        Percent,
        Fixed,
        Equalize,
    }

    /// <summary>
    /// The scaling that the image source tool hands to the selected image source.
    /// </summary>
    [Serializable()]
    public class EllalinImageScalingParameters
    {
        public EllalinImageScalingParameters()
        {
            this.mode = EllalinImageScaleOperation.None;
            this.percentModeLow = 0;
            this.percentModeHigh = 100;
            this.fixedModeLow = 0;
            this.fixedModeHigh = 100;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public EllalinImageScalingParameters(EllalinImageScalingParameters other)
        {
            if (other == null)
                throw new ArgumentNullException("other");

            this.mode = other.mode;
            this.percentModeLow = other.percentModeLow;
            this.percentModeHigh = other.percentModeHigh;
            this.fixedModeLow = other.fixedModeLow;
            this.fixedModeHigh = other.fixedModeHigh;
            if (other.region != null)
                this.region = (ICogRegion)((ICloneable)other.region).Clone();
        }

        public EllalinImageScaleOperation Mode
        {
            get { return this.mode; }
            set { this.mode = value; }
        }

        public double PercentModeLow
        {
            get { return this.percentModeLow; }
            set { this.percentModeLow = value; }
        }

        public double PercentModeHigh
        {
            get { return this.percentModeHigh; }
            set { this.percentModeHigh = value; }
        }

        public double FixedModeLow
        {
            get { return this.fixedModeLow; }
            set { this.fixedModeLow = value; }
        }

        public double FixedModeHigh
        {
            get { return this.fixedModeHigh; }
            set { this.fixedModeHigh = value; }
        }

        /// <summary>
        /// The region of the image that the scaling looks at; null for the whole image.
        /// </summary>
        public ICogRegion Region
        {
            get { return this.region; }
            set { this.region = value; }
        }

        private EllalinImageScaleOperation mode;
        private double percentModeLow;
        private double percentModeHigh;
        private double fixedModeLow;
        private double fixedModeHigh;
        private ICogRegion region;
    }
}
