/*
 * Exercises EllalinImageSourceTool without a window: reading an image file, reading the selected
 * source of an ImageFileProvider, the records it builds, saving and loading, and cloning. Images
 * are written as small files whose grey levels come from a function of x and y. The expected
 * levels are listed row by row, with x running fastest. Runs go through CogToolBase.Run, which
 * turns any exception into RunResult Error and keeps the exception in RunException, so failures
 * are checked there rather than with Assert.Throws. Provider tests also check that the provider's
 * SelectedImageSource follows the tool's SourceParams.SelectedIndex.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using Cognex.VisionPro;
using Cognex.VisionPro.Exceptions;
using Ellalin.Metrology.Vision.Cognex;
using Ellalin.Metrology.Vision.Interfaces;
using Instrument;
using Xunit;

namespace Tests
{
    public class ImageSourceToolTests
    {
        /// <summary>
        /// The content is cast to CogImage8Grey, so this serves only image records such as
        /// InputImage and OutputImage.
        /// </summary>
        static CogImage8Grey Content(ICogRecord record, string key)
        {
            return (CogImage8Grey)record.SubRecords[key].Content;
        }

        /// <summary>
        /// Images.ReadFrom sets the tool up to read the given file, in the ImageFile source mode
        /// that the save test expects after loading.
        /// </summary>
        static EllalinImageSourceTool FileTool(string path)
        {
            EllalinImageSourceTool tool = new EllalinImageSourceTool();
            Images.ReadFrom(tool, path);
            return tool;
        }

        [Fact]
        public void ImageFileModeReadsTheFileOnRunAndANewToolFails()
        {
            // Level 10x + 50y on a 4×3 image gives 0..30 on the first row, 50..80 on the second
            // and 100..130 on the third, and the output keeps these levels as they are.
            string path = Images.Write(4, 3, (x, y) => 10 * x + 50 * y);
            EllalinImageSourceTool tool = FileTool(path);

            tool.Run();

            Assert.Equal(CogToolResultConstants.Accept, tool.RunResult);
            Assert.Equal(new[] { 0, 10, 20, 30, 50, 60, 70, 80, 100, 110, 120, 130 }, Images.Levels(tool.OutputImage));
            // The input image in the current record is a different object from OutputImage.
            Assert.NotSame(Content(tool.CreateCurrentRecord(), "InputImage"), tool.OutputImage);

            // A fresh tool has neither a file nor a provider. Its CogOperatorNoInputImageException
            // reaches Run's catch, which sets RunResult to Error and stores the exception as
            // RunException.
            EllalinImageSourceTool fresh = new EllalinImageSourceTool();
            fresh.Run();
            Assert.Equal(CogToolResultConstants.Error, fresh.RunResult);
            Assert.IsType<CogOperatorNoInputImageException>(fresh.RunException);
        }

        [Fact]
        public void ProviderModeScalesTheSelectedSourceAndFollowsTheIndex()
        {
            ImageFileProvider provider = new ImageFileProvider(
                Images.Write(2, 2, (x, y) => 7), Images.Write(2, 2, (x, y) => 50 + 50 * x));
            EllalinImageSourceTool tool = new EllalinImageSourceTool();
            // The index is set before any provider exists, so the tool has to apply it when the
            // provider is assigned. The provider itself starts on its first source.
            tool.RunParams.SourceParams.SelectedIndex = 1;
            tool.RunParams.ScalingParams.Mode = EllalinImageScaleOperation.PeakValley;
            int providerChanges = 0;
            // ImageSourceProviderChanged fires exactly once for the one assignment below.
            tool.ImageSourceProviderChanged += delegate { providerChanges++; };

            tool.ImageSourceProvider = provider;
            tool.Run();

            Assert.Equal(1, providerChanges);
            Assert.Equal(CogToolResultConstants.Accept, tool.RunResult);
            Assert.Equal(new[] { 50, 100, 50, 100 }, Images.Levels(Content(tool.CreateCurrentRecord(), "InputImage")));
            // PeakValley in ImageFileSource.ScaledImage on pixels 50, 100, 50, 100: the 0th
            // percentile wants max(1, 0) = 1 pixel and stops at level 50, and the 100th wants 4
            // and stops at 100. Stretch maps (level − 50)·255/50, which gives 0 for 50 and 255 for
            // 100.
            Assert.Equal(new[] { 0, 255, 0, 255 }, Images.Levels(tool.OutputImage));

            // Changing the index once the provider is set moves the provider's SelectedImageSource
            // at once.
            tool.RunParams.SourceParams.SelectedIndex = 0;
            Assert.Same(provider.ImageSources[0], provider.SelectedImageSource);
            // The provider is turned to source 1 and then assigned again. The assignment puts it
            // back on the tool's index 0, so the tool's index wins over the provider's own
            // selection.
            provider.SelectedImageSource = provider.ImageSources[1];
            tool.ImageSourceProvider = provider;
            Assert.Same(provider.ImageSources[0], provider.SelectedImageSource);
        }

        [Fact]
        public void ProviderWithoutAnImageFailsTheRun()
        {
            EllalinImageSourceTool tool = new EllalinImageSourceTool();
            // The only source names a file that does not exist, so ImageFileSource.RawImage
            // returns null. The run must then end in Error with CogOperatorNoInputImageException
            // rather than any other error.
            tool.ImageSourceProvider = new ImageFileProvider(Path.Combine(Images.NewFolder(), "missing.bmp"));

            tool.Run();

            Assert.Equal(CogToolResultConstants.Error, tool.RunResult);
            Assert.IsType<CogOperatorNoInputImageException>(tool.RunException);
        }

        [Fact]
        public void EachRunReadsTheNextImageOfAMultiPageFile()
        {
            // A two-page file with levels 20 and 90: each run takes the next page and wraps back
            // to the first after the last.
            string path = Images.WriteTiff(20, 90);
            EllalinImageSourceTool tool = FileTool(path);
            int[] levels = new int[3];
            for (int run = 0; run < 3; run++)
            {
                tool.Run();
                levels[run] = tool.OutputImage.GetPixel(0, 0);
            }
            Assert.Equal(new[] { 20, 90, 20 }, levels);
        }

        [Fact]
        public void RecordsHoldHistogramsOfTheRegionAndTheRegion()
        {
            // The left two columns hold 10 and the right two hold 200. Centre (3, 2) with width 2
            // and height 4 spans x 2 to 4 and y 0 to 4, which covers the right two columns, so the
            // region histogram counts 8 pixels at 200 and none at 10.
            EllalinImageSourceTool tool = FileTool(Images.Write(4, 4, (x, y) => x < 2 ? 10 : 200));
            EllalinRectangle region = new EllalinRectangle();
            region.SetCenterWidthHeight(3, 2, 2, 4);
            tool.Region = region;
            tool.CurrentRecordEnable = EllalinImageSourceCurrentRecordConstants.All;
            tool.LastRunRecordEnable = EllalinImageSourceLastRunRecordConstants.All;
            tool.Run();

            ICogRecord current = tool.CreateCurrentRecord();
            int[] inside = (int[])current.SubRecords["Histogram"].Content;
            Assert.Equal(8, inside[200]);
            Assert.Equal(0, inside[10]);
            // The Region sub-record sits under InputImage and holds the tool's region object
            // itself.
            Assert.Same(region, current.SubRecords["InputImage"].SubRecords["Region"].Content);

            ICogRecord lastRun = tool.CreateLastRunRecord();
            // The last-run record holds the very OutputImage object, not an equal image.
            Assert.Same(tool.OutputImage, lastRun.SubRecords["OutputImage"].Content);
            Assert.True(lastRun.SubRecords.ContainsKey("Histogram"));

            // With the region removed and only InputImage enabled, neither the histogram nor the
            // Region sub-record is built.
            tool.Region = null;
            tool.CurrentRecordEnable = EllalinImageSourceCurrentRecordConstants.InputImage;
            current = tool.CreateCurrentRecord();
            Assert.False(current.SubRecords.ContainsKey("Histogram"));
            Assert.False(current.SubRecords["InputImage"].SubRecords.ContainsKey("Region"));
        }

        /// <summary>
        /// Runs once with BinaryFormatter and once with SoapFormatter. CogSerializer creates the
        /// formatter from the type and passes the options in the formatter's context.
        /// </summary>
        [Theory]
        [InlineData(typeof(BinaryFormatter))]
        [InlineData(typeof(SoapFormatter))]
        public void SavedToolLoadsAgain(Type formatter)
        {
            string image = Images.Write(3, 2, (x, y) => 40 * x);
            EllalinImageSourceTool tool = FileTool(image);
            tool.RunParams.ScalingParams.Mode = EllalinImageScaleOperation.Percent;
            tool.RunParams.ScalingParams.PercentModeHigh = 90;
            tool.RunParams.SourceParams.SelectedIndex = 1;
            EllalinRectangle region = new EllalinRectangle();
            region.SetCenterWidthHeight(1, 1, 2, 2);
            tool.Region = region;
            tool.CurrentRecordEnable = EllalinImageSourceCurrentRecordConstants.All;
            tool.ImageSourceProvider = new ImageFileProvider(image, image);
            string path = Path.Combine(Images.NewFolder(), "tool.vpp");
            CogSerializer.SaveObjectToFile(tool, path, formatter, CogSerializationOptionsConstants.All);

            // Every setting made above must survive the round trip, while the provider comes back
            // as null.
            EllalinImageSourceTool loaded = EllalinImageSourceTool.LoadTool(path);

            Assert.Equal(EllalinImageSourceModes.ImageFile, loaded.RunParams.SourceMode);
            Assert.Equal(EllalinImageScaleOperation.Percent, loaded.RunParams.ScalingParams.Mode);
            Assert.Equal(90, loaded.RunParams.ScalingParams.PercentModeHigh);
            Assert.Equal(1, loaded.RunParams.SourceParams.SelectedIndex);
            Assert.Equal(EllalinImageSourceCurrentRecordConstants.All, loaded.CurrentRecordEnable);
            Assert.Equal(region.X, ((EllalinRectangle)loaded.Region).X);
            Assert.Null(loaded.ImageSourceProvider);
            // Without a provider, the loaded tool still reads its file, giving 0, 40, 80 on both
            // rows.
            loaded.Run();
            Assert.Equal(new[] { 0, 40, 80, 0, 40, 80 }, Images.Levels(loaded.OutputImage));

            // A new provider given to the loaded tool follows the index once the index is changed
            // to 0.
            ImageFileProvider provider = new ImageFileProvider(image, image);
            loaded.ImageSourceProvider = provider;
            loaded.RunParams.SourceParams.SelectedIndex = 0;
            Assert.Same(provider.ImageSources[0], provider.SelectedImageSource);
        }

        [Fact]
        public void LoadToolRejectsBadFilesAndPaths()
        {
            string text = Path.Combine(Images.NewFolder(), "not-a-tool.vpp");
            File.WriteAllText(text, "not a saved tool");
            string group = Path.Combine(Images.NewFolder(), "group.vpp");
            CogSerializer.SaveObjectToFile(new EllalinToolGroup(), group, typeof(BinaryFormatter), CogSerializationOptionsConstants.All);

            // A text file, a saved tool group and a missing path all fail with
            // InvalidOperationException, and only the empty path gives ArgumentException.
            Assert.Throws<InvalidOperationException>(() => EllalinImageSourceTool.LoadTool(text));
            Assert.Throws<InvalidOperationException>(() => EllalinImageSourceTool.LoadTool(group));
            Assert.Throws<InvalidOperationException>(() => EllalinImageSourceTool.LoadTool(text + ".missing"));
            Assert.Throws<ArgumentException>(() => EllalinImageSourceTool.LoadTool(""));
        }

        [Fact]
        public void CopiesAreDeep()
        {
            EllalinImageSourceTool tool = FileTool(Images.Write(2, 2, (x, y) => 30));
            tool.Region = new EllalinRectangle();
            tool.Run();

            // ICloneable.Clone calls CogToolBase.Clone, which builds the copy through
            // Activator.CreateInstance with the copy constructor of EllalinImageSourceTool.
            EllalinImageSourceTool copy = (EllalinImageSourceTool)((ICloneable)tool).Clone();

            // Deep here means distinct objects with equal content: the output image, run
            // parameters, scaling parameters and region are all new, and the region keeps its
            // type.
            Assert.NotSame(tool.OutputImage, copy.OutputImage);
            Assert.Equal(Images.Levels(tool.OutputImage), Images.Levels(copy.OutputImage));
            Assert.NotSame(tool.RunParams, copy.RunParams);
            Assert.NotSame(tool.RunParams.ScalingParams, copy.RunParams.ScalingParams);
            Assert.IsType<EllalinRectangle>(copy.Region);
            Assert.NotSame(tool.Region, copy.Region);
            // The copy runs on its own and accepts.
            copy.Run();
            Assert.Equal(CogToolResultConstants.Accept, copy.RunResult);

            // A provider given to the copy follows the copy's index, so the copy keeps the link
            // between its parameters and a provider.
            ImageFileProvider provider = new ImageFileProvider(Images.Write(1, 1, (x, y) => 1), Images.Write(1, 1, (x, y) => 2));
            copy.ImageSourceProvider = provider;
            copy.RunParams.SourceParams.SelectedIndex = 1;
            Assert.Same(provider.ImageSources[1], provider.SelectedImageSource);
        }
    }
}
