// Stand-in for the machine-vision SDK's images (see README): an 8-bit grey image with its own pixels.
using System;

namespace Cognex.VisionPro
{
    public interface ICogImage
    {
        int Width { get; }
        int Height { get; }
    }

    /// <summary>
    /// Keeps only a size and the pixels. The SDK's image also carries a coordinate-space tree,
    /// which this stub does not have.
    /// </summary>
    [Serializable]
    public class CogImage8Grey : ICogImage
    {
        private int width;
        private int height;
        private byte[] pixels;

        public CogImage8Grey(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height];
        }

        public int Width { get { return width; } }

        public int Height { get { return height; } }

        public bool Allocated { get { return pixels != null; } }

        public byte GetPixel(int x, int y)
        {
            return pixels[y * width + x];
        }

        public void SetPixel(int x, int y, byte value)
        {
            pixels[y * width + x] = value;
        }

        public CogImage8Grey Copy()
        {
            CogImage8Grey copy = (CogImage8Grey)MemberwiseClone();
            if (pixels != null)
                copy.pixels = (byte[])pixels.Clone();
            return copy;
        }
    }
}
