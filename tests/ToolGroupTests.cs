/*
 * Exercises EllalinToolGroup: the single image source tool in a new group, which tool changes
 * raise events, how output and input terminals become result and input keys, how run results reach
 * records and terminal values, and whether clones and saved files keep their tools and event
 * wiring. Most tests start from RunGroup, which runs a group on a 2x2 image of level 60 with one
 * output terminal, and they use Images for the files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using Cognex.VisionPro;
using Cognex.VisionPro.ImageProcessing;
using Cognex.VisionPro.Implementation.Internal;
using Ellalin.Metrology.Vision.Cognex;
using Xunit;

namespace Tests
{
    public class ToolGroupTests
    {
        const string OutputPath = "Tools[0].OutputImage";

        /// <summary>
        /// The output terminal is named Image while ResultKeys hold the path, so the tests can tell
        /// that keys come from paths, not names.
        /// </summary>
        static EllalinToolGroup RunGroup()
        {
            EllalinToolGroup group = new EllalinToolGroup();
            Images.ReadFrom(group.ImageSourceTools[0], Images.Write(2, 2, (x, y) => 60));
            CogToolTerminals.SetToolOutputTerminals(group, new[] { CogToolTerminals.FormatTerminal(OutputPath, "Image") });
            group.Run();
            return group;
        }

        [Fact]
        public void NewGroupHoldsOneImageSourceToolWithItsOutputTerminal()
        {
            EllalinToolGroup group = new EllalinToolGroup();

            EllalinImageSourceTool tool = Assert.Single(group.ImageSourceTools);
            Assert.Same(group.Tools[0], tool);
            Assert.Equal("OutputImage", CogToolTerminals.GetTerminalPath(Assert.Single(CogToolTerminals.GetToolOutputTerminals(tool))));
        }

        [Fact]
        public void OnlyImageSourceToolsRaiseToolAddedAndToolRemoved()
        {
            EllalinToolGroup group = new EllalinToolGroup();
            List<string> events = new List<string>();
            group.ToolAdded += (sender, e) => events.Add("added " + e.Index);
            group.ToolRemoved += (sender, e) => events.Add("removed " + e.Index);
            EllalinImageSourceTool second = new EllalinImageSourceTool();

            group.Tools.Add(new CogHistogramTool());
            group.Tools.Add(second);
            group.Tools.Remove(second);
            // The group starts with its image source tool at index 0, so the histogram tool lands
            // at 1 and the second source tool at 2. Only that source tool's add and remove are
            // recorded, and removing the histogram tool raises nothing.
            group.Tools.Remove(group.Tools[1]);

            Assert.Equal(new[] { "added 2", "removed 2" }, events);
            Assert.Single(group.ImageSourceTools);
        }

        [Fact]
        public void TerminalsDriveResultAndInputKeys()
        {
            EllalinToolGroup group = new EllalinToolGroup();
            List<string> events = new List<string>();
            group.ResultAdded += (sender, e) => events.Add("result+ " + e.Value);
            group.ResultRemoved += (sender, e) => events.Add("result- " + e.Value);
            group.InputAdded += (sender, e) => events.Add("input+ " + e.Value);
            group.InputRemoved += (sender, e) => events.Add("input- " + e.Value);

            CogToolTerminals.SetToolOutputTerminals(group, Terminals(OutputPath, "Tools[0].InputImage"));
            Assert.Equal(new[] { OutputPath, "Tools[0].InputImage" }, ToArray(group.ResultKeys));
            CogToolTerminals.SetToolInputTerminals(group, Terminals("Tools[0].Region"));
            Assert.Equal(new[] { "Tools[0].Region" }, ToArray(group.InputKeys));
            // A new list that keeps OutputPath raises result+ for the added path before result-
            // for the dropped one, and nothing for the kept one, as the expected events show.
            CogToolTerminals.SetToolOutputTerminals(group, Terminals(OutputPath, "Tools[0].Name"));
            CogToolTerminals.SetToolInputTerminals(group, Terminals("Tools[0].Name"));
            Assert.Equal(new[] { OutputPath, "Tools[0].Name" }, ToArray(group.ResultKeys));
            Assert.Equal(new[] { "Tools[0].Name" }, ToArray(group.InputKeys));
            // Empty arrays clear both lists; the outputs are removed in their listed order.
            CogToolTerminals.SetToolOutputTerminals(group, new string[0]);
            CogToolTerminals.SetToolInputTerminals(group, new string[0]);

            Assert.Empty(group.ResultKeys);
            Assert.Empty(group.InputKeys);
            Assert.Equal(new[] { "result+ " + OutputPath, "result+ Tools[0].InputImage", "input+ Tools[0].Region",
                "result+ Tools[0].Name", "result- Tools[0].InputImage", "input+ Tools[0].Name", "input- Tools[0].Region",
                "result- " + OutputPath, "result- Tools[0].Name", "input- Tools[0].Name" }, events);
        }

        static string[] Terminals(params string[] paths)
        {
            // Uses each path as its own terminal name.
            return Array.ConvertAll(paths, path => CogToolTerminals.FormatTerminal(path, path));
        }

        static string[] ToArray(System.Collections.Specialized.StringCollection keys)
        {
            string[] array = new string[keys.Count];
            keys.CopyTo(array, 0);
            return array;
        }

        [Fact]
        public void RecordsAndTerminalValuesCarryTheResults()
        {
            EllalinToolGroup group = RunGroup();
            CogImage8Grey output = group.ImageSourceTools[0].OutputImage;

            Assert.Equal(CogToolResultConstants.Accept, group.RunResult);
            // The records and the terminal value all return the very image instance the tool
            // produced, keyed by the terminal path.
            Assert.Same(output, group.CreateLastRunRecord().SubRecords[OutputPath].Content);
            Assert.Same(output, group.CreateResultsRecord().SubRecords[OutputPath].Content);
            object value = null;
            EllalinToolGroup.GetOutputTerminalValue(group, OutputPath, ref value);
            Assert.Same(output, value);
        }

        [Fact]
        public void GetOutputTerminalValueRejectsBadPathsAndValues()
        {
            EllalinToolGroup group = RunGroup();
            group.ImageSourceTools[0].Region = new EllalinRectangle();
            object value = null;

            // A member the tool lacks and an empty path are argument errors, while a valid path on
            // a fresh, never-run group throws InvalidOperationException instead.
            Assert.Throws<ArgumentException>(() => EllalinToolGroup.GetOutputTerminalValue(group, "Tools[0].NoSuchMember", ref value));
            Assert.Throws<ArgumentException>(() => EllalinToolGroup.GetOutputTerminalValue(group, "", ref value));
            Assert.Throws<InvalidOperationException>(() => EllalinToolGroup.GetOutputTerminalValue(new EllalinToolGroup(), "Tools[0].Region", ref value));
            // Region is not among the group's output terminals, yet the path still resolves, so
            // lookup follows the path rather than the terminal list.
            EllalinToolGroup.GetOutputTerminalValue(group, "Tools[0].Region", ref value);
            Assert.Same(group.ImageSourceTools[0].Region, value);
            Assert.Throws<InvalidOperationException>(() => EllalinToolGroup.GetOutputTerminalValue(new EllalinToolGroup(), OutputPath, ref value));
        }

        [Fact]
        public void CopiedGroupHoldsCopiesOfItsToolsAndRaisesEachEventOnce()
        {
            EllalinToolGroup group = RunGroup();

            // The clone's handler fires exactly once for one added tool. Its tool is a different
            // instance with the same pixels, and its result keys are copied.
            EllalinToolGroup copy = (EllalinToolGroup)((ICloneable)group).Clone();
            int added = 0;
            copy.ToolAdded += (sender, e) => added++;
            copy.Tools.Add(new EllalinImageSourceTool());

            Assert.Equal(1, added);
            Assert.NotSame(group.ImageSourceTools[0], copy.ImageSourceTools[0]);
            Assert.Equal(Images.Levels(group.ImageSourceTools[0].OutputImage), Images.Levels(copy.ImageSourceTools[0].OutputImage));
            Assert.Equal(new[] { OutputPath }, ToArray(copy.ResultKeys));
        }

        [Theory]
        [InlineData(typeof(BinaryFormatter))]
        [InlineData(typeof(SoapFormatter))]
        public void SavedGroupLoadsAgainWithItsEventsBound(Type formatter)
        {
            EllalinToolGroup group = RunGroup();
            string path = Path.Combine(Images.NewFolder(), "group.vpp");
            // Runs once for each formatter, so files from both BinaryFormatter and SoapFormatter
            // must load through LoadTool.
            CogSerializer.SaveObjectToFile(group, path, formatter, CogSerializationOptionsConstants.Minimum);

            EllalinToolGroup loaded = EllalinToolGroup.LoadTool(path);
            List<string> events = new List<string>();
            loaded.ToolAdded += (sender, e) => events.Add("tool");
            loaded.ResultAdded += (sender, e) => events.Add(e.Value);
            loaded.Tools.Add(new EllalinImageSourceTool());
            // OutputPath was already a key, so only the new Tools[1] path raises ResultAdded.
            CogToolTerminals.SetToolOutputTerminals(loaded, new[] {
                CogToolTerminals.FormatTerminal(OutputPath, "Image"), CogToolTerminals.FormatTerminal("Tools[1].OutputImage", "Second") });

            Assert.Equal(2, loaded.ImageSourceTools.Count);
            Assert.Equal(new[] { "tool", "Tools[1].OutputImage" }, events);
            // The added tool was given no file; the group's result is Error while the first tool's
            // own result stays Accept.
            loaded.Run();
            Assert.Equal(CogToolResultConstants.Error, loaded.RunResult);
            Assert.Equal(CogToolResultConstants.Accept, loaded.ImageSourceTools[0].RunResult);
            // A path with no file is reported as exactly InvalidOperationException, not as a
            // file-system exception.
            Assert.Throws<InvalidOperationException>(() => EllalinToolGroup.LoadTool(path + ".missing"));
        }

        [Fact]
        public void NoLicensedFeatureWhileTheLicenceServerRefuses()
        {
            // Instance is read through a static property, and under the tests every licence flag
            // is expected to be false.
            LicensedFeatures features = LicensedFeatures.Instance;

            Assert.False(features.IsAnyFeatureLicensed);
            Assert.False(features.IsPMAlignLicensed);
            Assert.False(features.IsToolGroupLicensed);
            Assert.False(features.IsToolGroupEditLicensed);
        }
    }
}
