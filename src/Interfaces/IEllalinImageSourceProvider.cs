using System.Collections.Generic;
using Cognex.VisionPro;

namespace Ellalin.Metrology.Vision.Interfaces
{
    /// <summary>
    /// The instrument's side: the image sources it offers and the one it currently serves.
    /// </summary>
    public interface IEllalinImageSourceProvider
    {
        IList<IEllalinImageSource> ImageSources { get; }

        IEllalinImageSource SelectedImageSource { get; set; }
    }

    /// <summary>
    /// One image source of the instrument: its raw image, and that image scaled by ScalingParams.
    /// </summary>
    public interface IEllalinImageSource
    {
        string Text { get; }

        string Description { get; }

        EllalinImageScalingParameters ScalingParams { get; set; }

        CogImage8Grey RawImage();

        CogImage8Grey ScaledImage();
    }
}
