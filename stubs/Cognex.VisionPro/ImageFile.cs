// Stand-in for the machine-vision SDK's image files (see README): BMP, PNG, JPEG and TIFF read through
// System.Drawing into grey images, and a tool that hands them out one a run.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Cognex.VisionPro.Exceptions;

namespace Cognex.VisionPro.ImageFile
{
    public enum CogImageFileModeConstants
    {
        Read,
    }

    [Serializable]
    public class CogImageFile
    {
        private static readonly string[] Extensions = { ".bmp", ".png", ".jpg", ".jpeg", ".tif", ".tiff" };
        private ArrayList images = new ArrayList();
        public int Count
        {
            get { return images.Count; }
        }

        public ICogImage this[int index]
        {
            get { return (ICogImage)images[index]; }
        }

        public void Open(string path, CogImageFileModeConstants mode)
        {
            if (string.IsNullOrEmpty(path))
                throw new ArgumentException("A file name is required.", "path");
            if (Array.IndexOf(Extensions, Path.GetExtension(path).ToLowerInvariant()) < 0)
                throw new CogImageFileUnknownImageFileExtensionException("Unknown image file extension: " + path);
            ArrayList read = new ArrayList();
            try
            {
                using (Image image = Image.FromFile(path))
                {
                    FrameDimension pages = new FrameDimension(image.FrameDimensionsList[0]);
                    for (int i = 0; i < image.GetFrameCount(pages); i++)
                    {
                        image.SelectActiveFrame(pages, i);
                        read.Add(ToGrey(new Bitmap(image)));
                    }
                }
            }
            catch (Exception ex)
            {
                throw new CogFileOpenException("Could not open image file " + path, ex);
            }
            images = read;
        }

        private static CogImage8Grey ToGrey(Bitmap bitmap)
        {
            using (bitmap)
            {
                CogImage8Grey grey = new CogImage8Grey(bitmap.Width, bitmap.Height);
                BitmapData data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height),
                    ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                byte[] bgra = new byte[data.Stride * bitmap.Height];
                Marshal.Copy(data.Scan0, bgra, 0, bgra.Length);
                bitmap.UnlockBits(data);
                for (int y = 0; y < bitmap.Height; y++)
                {
                    for (int x = 0; x < bitmap.Width; x++)
                    {
                        int i = y * data.Stride + 4 * x;
                        // Every frame is reduced to 8-bit grey in this stub, whereas VisionPro's
                        // CogImageFile can also return colour images.
                        grey.SetPixel(x, y, (byte)((bgra[i + 2] * 299 + bgra[i + 1] * 587 + bgra[i] * 114 + 500) / 1000));
                    }
                }
                return grey;
            }
        }
    }

    /// <summary>Each run hands out the image at NextImageIndex and steps the index on, wrapping at the end.</summary>
    [Serializable]
    public class CogImageFileTool : CogToolBase
    {
        private CogImageFile imageFile;
        private int nextImageIndex;
        private int imageIndexIncrement = 1;
        private ICogImage outputImage;

        public CogImageFileTool()
        {
        }

        public CogImageFileTool(CogImageFileTool other)
            : base(other)
        {
            imageFile = other.imageFile;
            nextImageIndex = other.nextImageIndex;
            imageIndexIncrement = other.imageIndexIncrement;
        }

        protected CogImageFileTool(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public CogImageFile Operator
        {
            get { return imageFile; }
            set { imageFile = value; }
        }

        public int NextImageIndex
        {
            get { return nextImageIndex; }
            set { nextImageIndex = value; }
        }

        public int ImageIndexIncrement
        {
            get { return imageIndexIncrement; }
            set { imageIndexIncrement = value; }
        }

        public ICogImage OutputImage
        {
            get { return outputImage; }
        }

        protected override CogToolResultConstants InternalRun(ref string message)
        {
            outputImage = null;
            if (imageFile == null || imageFile.Count == 0)
                throw new CogOperatorNoInputImageException();
            int index = nextImageIndex % imageFile.Count;
            outputImage = imageFile[index];
            nextImageIndex = (index + imageIndexIncrement) % imageFile.Count;
            return CogToolResultConstants.Accept;
        }
    }
}
