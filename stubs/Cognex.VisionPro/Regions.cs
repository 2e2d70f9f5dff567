// Stand-in for the machine-vision SDK's regions (see README): an axis-aligned rectangle in pixel space.
using System;
using System.Runtime.Serialization;

namespace Cognex.VisionPro
{
    public interface ICogRegion
    {
        /// <summary>Whether the pixel at (x, y) lies inside the region.</summary>
        bool IsInside(double x, double y);
    }

    public interface ICogGraphicInteractive
    {
        bool Interactive { get; set; }
    }

    [Flags]
    public enum CogRectangleDOFConstants
    {
        Position = 1,
        Size = 2,
        Rotation = 4,
    }

    /// <summary>Saves its geometry only: a derived class's own fields are not saved.</summary>
    [Serializable]
    public class CogRectangle : ICogRegion, ICogGraphicInteractive, ICloneable, ISerializable
    {
        private double x;
        private double y;
        private double width;
        private double height;

        public CogRectangle()
        {
        }

        protected CogRectangle(SerializationInfo info, StreamingContext context)
        {
            x = info.GetDouble("X");
            y = info.GetDouble("Y");
            width = info.GetDouble("Width");
            height = info.GetDouble("Height");
            SelectedSpaceName = info.GetString("SelectedSpaceName");
        }

        public double X
        {
            get { return x; }
            set { x = value; }
        }

        /// <summary>
        /// Width and Height are read-only here, and Y has no property at all. The SDK's rectangle
        /// lets X, Y, Width and Height each be set. In this stub only SetCenterWidthHeight changes
        /// the size.
        /// </summary>
        public double Width
        {
            get { return width; }
        }

        public double Height
        {
            get { return height; }
        }

        public double CenterX
        {
            get { return x + width / 2; }
        }

        public double CenterY
        {
            get { return y + height / 2; }
        }

        public string SelectedSpaceName { get; set; }

        /// <summary>
        /// Interactive and GraphicDOFEnable are only stored in this stub. In the SDK they decide
        /// whether a user can drag, resize or rotate the rectangle in a display.
        /// </summary>
        public bool Interactive { get; set; }

        public CogRectangleDOFConstants GraphicDOFEnable { get; set; }

        public void SetCenterWidthHeight(double centerX, double centerY, double width, double height)
        {
            this.width = width;
            this.height = height;
            x = centerX - width / 2;
            y = centerY - height / 2;
        }

        public bool IsInside(double px, double py)
        {
            return px >= x && px < x + width && py >= y && py < y + height;
        }

        public object Clone()
        {
            return MemberwiseClone();
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("X", x);
            info.AddValue("Y", y);
            info.AddValue("Width", width);
            info.AddValue("Height", height);
            info.AddValue("SelectedSpaceName", SelectedSpaceName);
        }
    }
}
