// Stand-in for the measuring instrument's software (see README): one image source per image file, whose
// raw image is read from the file and scaled by the parameters it is handed. It ignores the region.
using System;
using System.Collections.Generic;
using System.IO;
using Cognex.VisionPro;
using Cognex.VisionPro.ImageFile;
using Ellalin.Metrology.Vision.Interfaces;

namespace Instrument
{
    [Serializable]
    public class ImageFileProvider : IEllalinImageSourceProvider
    {
        private readonly List<IEllalinImageSource> imageSources = new List<IEllalinImageSource>();

        public ImageFileProvider(params string[] paths)
        {
            foreach (string path in paths)
                imageSources.Add(new ImageFileSource(path));
            if (imageSources.Count > 0)
                SelectedImageSource = imageSources[0];
        }

        public IList<IEllalinImageSource> ImageSources
        {
            get { return imageSources; }
        }

        public IEllalinImageSource SelectedImageSource { get; set; }
    }

    [Serializable]
    public class ImageFileSource : IEllalinImageSource
    {
        private readonly string path;

        public ImageFileSource(string path)
        {
            this.path = path;
            ScalingParams = new EllalinImageScalingParameters();
        }

        public string Text
        {
            get { return Path.GetFileName(path); }
        }

        public string Description
        {
            get { return path; }
        }

        public EllalinImageScalingParameters ScalingParams { get; set; }

        /// <summary>The file's first image; null while the file is not there.</summary>
        public CogImage8Grey RawImage()
        {
            if (!File.Exists(path))
                return null;
            CogImageFile file = new CogImageFile();
            file.Open(path, CogImageFileModeConstants.Read);
            return (CogImage8Grey)file[0];
        }

        /// <summary>The raw image stretched so that the range chosen by the scaling mode fills 0..255.</summary>
        public CogImage8Grey ScaledImage()
        {
            CogImage8Grey image = RawImage().Copy();
            int[] counts = new int[256];
            for (int y = 0; y < image.Height; y++)
                for (int x = 0; x < image.Width; x++)
                    counts[image.GetPixel(x, y)]++;
            int total = image.Width * image.Height;
            byte[] map = new byte[256];
            for (int level = 0; level < 256; level++)
                map[level] = (byte)level;
            switch (ScalingParams.Mode)
            {
                case EllalinImageScaleOperation.PeakValley:
                    Stretch(map, Percentile(counts, total, 0), Percentile(counts, total, 100));
                    break;
                case EllalinImageScaleOperation.Percent:
                    Stretch(map, Percentile(counts, total, ScalingParams.PercentModeLow),
                        Percentile(counts, total, ScalingParams.PercentModeHigh));
                    break;
                case EllalinImageScaleOperation.Fixed:
                    Stretch(map, ScalingParams.FixedModeLow, ScalingParams.FixedModeHigh);
                    break;
                case EllalinImageScaleOperation.Equalize:
                    int below = 0;
                    for (int level = 0; level < 256; level++)
                    {
                        below += counts[level];
                        map[level] = (byte)(255L * below / total);
                    }
                    break;
            }
            for (int y = 0; y < image.Height; y++)
                for (int x = 0; x < image.Width; x++)
                    image.SetPixel(x, y, map[image.GetPixel(x, y)]);
            return image;
        }

        /// <summary>The lowest grey level that the given percent of the pixels do not exceed.</summary>
        private static int Percentile(int[] counts, int total, double percent)
        {
            int wanted = Math.Max(1, (int)Math.Ceiling(total * percent / 100));
            int seen = 0;
            for (int level = 0; level < 256; level++)
            {
                seen += counts[level];
                if (seen >= wanted)
                    return level;
            }
            return 255;
        }

        private static void Stretch(byte[] map, double low, double high)
        {
            double range = Math.Max(high - low, 1);
            for (int level = 0; level < 256; level++)
                map[level] = (byte)Math.Max(0, Math.Min(255, Math.Round((level - low) * 255 / range)));
        }
    }
}
