/*
 * Builds throwaway image files for the tests, each in a new folder under the temp path, and hooks
 * them to an image source tool. Write and WriteTiff both call NewFolder, so no two files ever
 * share a folder. ReadFrom points a tool at such a file, and Levels flattens a grey image back
 * into an array for comparison with the levels that were written.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Cognex.VisionPro;
using Cognex.VisionPro.ImageFile;
using Ellalin.Metrology.Vision.Cognex;

namespace Tests
{
    /// <summary>Image files and folders made for a test.</summary>
    static class Images
    {
        public static string NewFolder()
        {
            // The N format gives 32 hex digits without dashes, so each call makes a new, separate
            // folder.
            string folder = Path.Combine(Path.GetTempPath(), "ellalin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>A BMP whose pixel (x, y) has the grey level grey(x, y).</summary>
        public static string Write(int width, int height, Func<int, int, int> grey)
        {
            string path = Path.Combine(NewFolder(), "image.bmp");
            using (Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            {
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                        bitmap.SetPixel(x, y, Color.FromArgb(grey(x, y), grey(x, y), grey(x, y)));
                bitmap.Save(path, ImageFormat.Bmp);
            }
            return path;
        }

        /// <summary>An uncompressed TIFF with one 1x1 grey page per level.</summary>
        public static string WriteTiff(params byte[] levels)
        {
            string path = Path.Combine(NewFolder(), "pages.tif");
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                // Little-endian TIFF header, matching BinaryWriter's byte order, followed by
                // offset 8 of the first directory.
                writer.Write(new byte[] { (byte)'I', (byte)'I', 42, 0 });
                writer.Write(8);
                for (int page = 0; page < levels.Length; page++)
                {
                    // A page is 116 bytes: a 2-byte count, nine 12-byte entries, a 4-byte next
                    // offset, one pixel byte and one pad byte, so page 1 starts at 124.
                    int start = 8 + page * 116;
                    ushort[,] entries = { { 256, 3, 1 }, { 257, 3, 1 }, { 258, 3, 8 }, { 259, 3, 1 }, { 262, 3, 1 },
                        { 273, 4, 0 }, { 277, 3, 1 }, { 278, 3, 1 }, { 279, 4, 1 } };
                    writer.Write((ushort)9);
                    for (int i = 0; i < 9; i++)
                    {
                        writer.Write(entries[i, 0]);
                        writer.Write(entries[i, 1]);
                        writer.Write(1);
                        // Count and value are both written as ints, which makes each entry 12
                        // bytes; tag 273 holds the pixel's offset, start + 114.
                        writer.Write(entries[i, 0] == 273 ? start + 114 : entries[i, 2]);
                    }
                    // 0 ends the chain after the last page.
                    writer.Write(page + 1 < levels.Length ? start + 116 : 0);
                    writer.Write(levels[page]);
                    writer.Write((byte)0);
                }
            }
            return path;
        }

        /// <summary>Puts the tool in ImageFile mode, reading the file, as its Source tab does.</summary>
        public static void ReadFrom(EllalinImageSourceTool tool, string path)
        {
            tool.ImageSourceProvider = null;
            CogImageFile file = new CogImageFile();
            file.Open(path, CogImageFileModeConstants.Read);
            tool.RunParams.ImageFileTool.Operator = file;
        }

        public static int[] Levels(CogImage8Grey image)
        {
            // Row-major: in a 2x2 image, pixel (1, 1) lands at index 3.
            int[] levels = new int[image.Width * image.Height];
            for (int y = 0; y < image.Height; y++)
                for (int x = 0; x < image.Width; x++)
                    levels[y * image.Width + x] = image.GetPixel(x, y);
            return levels;
        }
    }
}
