/*
 * Holds the settings that an image source tool uses to acquire images: a source mode, scaling and
 * source parameter objects, and a CogImageFileTool that reads images from file. The default
 * constructor fills every member. The copy constructor deep-copies each member through that
 * member's own copy constructor. Assigning a file tool rewinds it to its first image. Unless the
 * mode is already ImageSourceProvider, the assignment also switches the mode to ImageFile once the
 * tool has an Operator.
 */
using System;
using Cognex.VisionPro;
using Cognex.VisionPro.Implementation;
using Cognex.VisionPro.ImageFile;
using Ellalin.Metrology.Vision.Interfaces;


namespace Ellalin.Metrology.Vision.Cognex
{
    /// <summary>
    /// Specifies what kind of image source we acquire images from. 
    /// </summary>
    public enum EllalinImageSourceModes
    {
        None,
        /// <summary>
        /// No source chosen yet: the state a new EllalinImageSource starts in.
        /// </summary>
        NoInputImage = None,
        /// <summary>
        /// Because NoInputImage reuses None's value, ImageFile is 1 and ImageSourceProvider is 2,
        /// and None and NoInputImage compare equal.
        /// </summary>
        ImageFile,
        ImageSourceProvider,
    }

    /// <summary>
    /// The EllalinImageSource is the Ellalin wrapper around the actual
    /// class that the EllalinImageSourceTool will use to acquire images with.
    /// </summary>
    [Serializable()]
    public class EllalinImageSource : CogObjectBase
    {
        #region Constructors

        /// <summary>
        /// .ctor
        /// </summary>
        public EllalinImageSource()
        {
            this.sourceMode = EllalinImageSourceModes.None;
            this.scalingParams = new EllalinImageScalingParameters();
            this.sourceParams = new EllalinImageSourceParameters();
            this.imageFileTool = new CogImageFileTool();

            // After each run, the file tool's next image index moves forward by one, so the file's
            // images are read in order.
            this.imageFileTool.ImageIndexIncrement = 1;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="other"></param>
        public EllalinImageSource(EllalinImageSource other)
        {
            if (other == null)
                throw new ArgumentNullException("other",
                    "Copy constructor requires non-null parameter.");

            // The mode is a value type and is copied directly, while each reference member below
            // gets a new instance.
            this.sourceMode = other.sourceMode;

			// A member that is null in the source stays null here rather than getting a default,
			// so users of the copy must allow for null members.
			if (other.imageFileTool != null)
				this.imageFileTool = new CogImageFileTool(other.imageFileTool);

            if (other.scalingParams != null)
                this.scalingParams = new EllalinImageScalingParameters(other.scalingParams);

            if (other.sourceParams != null)
                this.sourceParams = new EllalinImageSourceParameters(other.sourceParams);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets/Sets the image scaling params.
        /// </summary>
        public EllalinImageScalingParameters ScalingParams
        {
            get { return this.scalingParams; }
            // Null is accepted here; only ImageFileTool rejects null.
            set { this.scalingParams = value; }
        }

        /// <summary>
        /// Gets/Sets the image souce params.
        /// </summary>
        public EllalinImageSourceParameters SourceParams
        {
            get { return this.sourceParams; }
            set { this.sourceParams = value; }
        }

        /// <summary>
        /// What kind of image source are we?
        /// </summary>
        public EllalinImageSourceModes SourceMode
        {
            set  { sourceMode = value; }
            get { return sourceMode; }
        }

        /// <summary>
        /// Gets/Sets the internal CogImageFile tool.
        /// </summary>
        public CogImageFileTool ImageFileTool
        {
            get { return this.imageFileTool; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("Must pass an instance of CogImageFileTool.");

                this.imageFileTool = value;
                // The assigned instance itself is rewound, not a copy, so the caller's tool also
                // restarts at index 0.
                this.imageFileTool.NextImageIndex = 0;

                // An ImageSourceProvider mode is never overridden here, and a tool without an
                // Operator leaves the mode as it was, e.g. None stays None.
                if (this.sourceMode != EllalinImageSourceModes.ImageSourceProvider
                    && imageFileTool.Operator != null)
                {
                    this.sourceMode = EllalinImageSourceModes.ImageFile;
                }
            }
        }

        #endregion

        #region Data members

        private EllalinImageSourceModes sourceMode;

        private EllalinImageScalingParameters scalingParams;
        private EllalinImageSourceParameters sourceParams;
        private CogImageFileTool imageFileTool;
        
        #endregion
    }
}
