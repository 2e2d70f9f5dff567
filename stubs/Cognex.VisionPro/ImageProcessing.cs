// Stand-in for the machine-vision SDK's histogram tool (see README): counts the grey levels in a region.
using System;
using System.Runtime.Serialization;
using Cognex.VisionPro.Exceptions;

namespace Cognex.VisionPro.ImageProcessing
{
    [Serializable]
    public class CogHistogramTool : CogToolBase
    {
        private ICogImage inputImage;
        private ICogRegion region;
        /// <summary>
        /// The counts are reachable only through the last-run record, whereas the SDK's histogram
        /// tool also exposes its result through a Result property.
        /// </summary>
        private int[] counts;

        public CogHistogramTool()
        {
        }

        protected CogHistogramTool(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public ICogImage InputImage
        {
            get { return inputImage; }
            set { inputImage = value; }
        }

        public ICogRegion Region
        {
            get { return region; }
            set { region = value; }
        }

        protected override CogToolResultConstants InternalRun(ref string message)
        {
            counts = null;
            CogImage8Grey image = inputImage as CogImage8Grey;
            if (image == null || !image.Allocated)
                throw new CogOperatorNoInputImageException();
            int[] levels = new int[256];
            for (int y = 0; y < image.Height; y++)
            {
                for (int x = 0; x < image.Width; x++)
                {
                    // The region is tested against raw pixel indices. The SDK places a region
                    // through the image's coordinate spaces instead.
                    if (region == null || region.IsInside(x, y))
                        levels[image.GetPixel(x, y)]++;
                }
            }
            counts = levels;
            return CogToolResultConstants.Accept;
        }

        protected override void InternalCreateLastRunRecord(ICogRecord newRecord, int lastRunRecordEnable,
            int lastRunRecordDiagEnable)
        {
            if (counts != null)
                newRecord.SubRecords.Add(new CogRecord("Histogram", typeof(int[]), CogRecordUsageConstants.Result,
                    false, counts, "Histogram"));
        }
    }
}
