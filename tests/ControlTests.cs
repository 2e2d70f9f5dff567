/*
 * Drives the Windows Forms editors for the image source tool and the tool group, the plain edit
 * control base and the path manager, reaching into their private fields and handlers by
 * reflection. Each editor is placed on a shown Form so that its window handles exist and its
 * controls react to property changes as they would on screen. The using block disposes that form
 * and, with it, the editor it holds. Toolbar buttons are pressed by finding a button by its Tag
 * and invoking the private tbrButtons_ButtonClick handler with the arguments a click would carry.
 * Tool groups are written to disk with CogSerializer and a BinaryFormatter, so the editors load
 * real files.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Cognex.VisionPro;
using Ellalin.Metrology.Common.DirectoryMap;
using Ellalin.Metrology.Vision.Cognex;
using Ellalin.Metrology.Vision.Interfaces;
using Instrument;
using Xunit;

namespace Tests
{
    public class ControlTests
    {
        /// <summary>
        /// Walks from the control's own type up through its base types, because GetField with
        /// NonPublic finds a private field only on the type that declares it. A name that no type
        /// in the chain declares throws MissingFieldException, and a wrong T fails at the cast with
        /// InvalidCastException.
        /// </summary>
        static T Field<T>(object control, string name)
        {
            for (Type type = control.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return (T)field.GetValue(control);
            }
            throw new MissingFieldException(name);
        }

        /// <summary>
        /// Every button whose Tag equals the given string gets the event, so two buttons sharing a
        /// tag would both fire. A button whose Tag is null or not a string never matches, because
        /// string.Equals(object) is false for those.
        /// </summary>
        static void Click(CogToolEditControlBaseV2 control, string tag)
        {
            ToolBar toolBar = Field<ToolBar>(control, "tbrButtons");
            foreach (ToolBarButton button in toolBar.Buttons)
            {
                if (tag.Equals(button.Tag))
                    control.GetType().GetMethod("tbrButtons_ButtonClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(control, new object[] { toolBar, new ToolBarButtonClickEventArgs(button) });
            }
        }

        /// <summary>
        /// Showing the form creates the window handles of the form and of the control added to it.
        /// The caller disposes the returned form, and that also disposes the control.
        /// </summary>
        static Form Show(Control control)
        {
            Form form = new Form();
            form.Controls.Add(control);
            form.Show();
            return form;
        }

        /// <summary>
        /// Writes a newly constructed EllalinToolGroup with all serialization options and returns
        /// its path. Saving again under the same name replaces the file, which the cache test
        /// relies on to make a changed file.
        /// </summary>
        static string SaveGroup(string folder, string name)
        {
            string path = Path.Combine(folder, name);
            CogSerializer.SaveObjectToFile(new EllalinToolGroup(), path, typeof(BinaryFormatter), CogSerializationOptionsConstants.All);
            return path;
        }

        [Fact]
        public void ImageSourceEditListsAndSelectsTheProvidersSources()
        {
            string first = Images.Write(2, 2, (x, y) => 10), second = Images.Write(2, 2, (x, y) => 20);
            ImageFileProvider provider = new ImageFileProvider(first, second);
            EllalinImageSourceTool tool = new EllalinImageSourceTool();
            tool.ImageSourceProvider = provider;
            EllalinImageSourceEdit edit = new EllalinImageSourceEdit();
            using (Show(edit))
            {
                TabControl tabs = Field<TabControl>(edit, "tabControl");
                string[] tabTexts = new string[tabs.TabPages.Count];
                for (int i = 0; i < tabTexts.Length; i++)
                    tabTexts[i] = tabs.TabPages[i].Text;
                // The tab order is checked before any subject is set, so it cannot depend on a
                // tool.
                Assert.Equal(new[] { "Source", "Settings", "Region", "Graphics" }, tabTexts);

                edit.Subject = tool;
                ComboBox sources = Field<ComboBox>(edit, "cbImageSourceSelect");
                // The list shows ImageFileSource.Text, which is only the file name. Both files
                // carry the name image.bmp, so the two entries show the same text.
                Assert.Equal(new object[] { "image.bmp", "image.bmp" }, new[] { sources.Items[0], sources.Items[1] });
                // Choosing the second entry must reach both the provider's SelectedImageSource and
                // the tool's SourceParams.SelectedIndex.
                sources.SelectedIndex = 1;

                Assert.Same(provider.ImageSources[1], provider.SelectedImageSource);
                Assert.Equal(1, tool.RunParams.SourceParams.SelectedIndex);
                // The label shows the full path, the same string as the chosen source's
                // Description.
                Assert.Equal(second, Field<Label>(edit, "lbChosenMetroProImage").Text);
                // Running from the toolbar must leave Accept both in the tool's RunResult and in
                // the status bar panel text.
                Click(edit, "Run");
                Assert.Equal(CogToolResultConstants.Accept, tool.RunResult);
                Assert.Equal("Accept", Field<StatusBarPanel>(edit, "sbpStatusCode").Text);

                // Clearing the subject and then setting a tool that has no provider must empty the
                // list and enable the button for choosing an image database.
                edit.Subject = null;
                edit.Subject = new EllalinImageSourceTool();
                Assert.Empty(sources.Items);
                Assert.True(Field<Button>(edit, "btnChooseImageDatabase").Enabled);

                // The stored index, 2, lies past the two sources. Set as the subject, the tool
                // must not fail: the list shows both entries, selects none (SelectedIndex -1) and
                // stays enabled.
                EllalinImageSourceTool pastTheSources = new EllalinImageSourceTool();
                pastTheSources.RunParams.SourceParams.SelectedIndex = 2;
                pastTheSources.ImageSourceProvider = provider;
                edit.Subject = pastTheSources;
                Assert.Equal(2, sources.Items.Count);
                Assert.Equal(-1, sources.SelectedIndex);
                Assert.True(sources.Enabled);
            }
        }

        [Fact]
        public void ImageSourceEditWritesScalingRegionAndRecordSettings()
        {
            EllalinImageSourceTool tool = new EllalinImageSourceTool();
            // With a rectangle as its region, the tool is shown at shape index 1, and its
            // CurrentRecordEnable has the Region bit set.
            tool.Region = new EllalinRectangle();
            tool.ImageSourceProvider = new ImageFileProvider(Images.Write(1, 1, (x, y) => 0));
            EllalinImageSourceEdit edit = new EllalinImageSourceEdit();
            using (Show(edit))
            {
                edit.Subject = tool;
                // The test keeps this reference, so the editor must write into this same parameter
                // object rather than replace it with a new one.
                EllalinImageScalingParameters scaling = tool.RunParams.ScalingParams;
                Assert.Equal(EllalinImageScaleOperation.PeakValley, scaling.Mode);
                Assert.Equal(1, Field<ComboBox>(edit, "cbRegionShape").SelectedIndex);
                Assert.True((tool.CurrentRecordEnable & EllalinImageSourceCurrentRecordConstants.Region) != 0);

                // Checking rbPercent switches the mode. The spinner values go straight into
                // PercentModeHigh and PercentModeLow as whole percents.
                Field<RadioButton>(edit, "rbPercent").Checked = true;
                Field<NumericUpDown>(edit, "nudHighPercent").Value = 80;
                Field<NumericUpDown>(edit, "nudLowPercent").Value = 5;
                Assert.Equal(EllalinImageScaleOperation.Percent, scaling.Mode);
                Assert.Equal(80, scaling.PercentModeHigh);
                Assert.Equal(5, scaling.PercentModeLow);
                Field<RadioButton>(edit, "rbEqualize").Checked = true;
                Assert.Equal(EllalinImageScaleOperation.Equalize, scaling.Mode);

                // Each box drives its own flag: the current box sets the Histogram bit of
                // CurrentRecordEnable, and the last-run box sets the one in LastRunRecordEnable.
                CheckBox current = Field<CheckBox>(edit, "cbShowCurrentHistogram"), last = Field<CheckBox>(edit, "cbShowLastHistogram");
                current.Checked = last.Checked = true;
                Assert.True((tool.CurrentRecordEnable & EllalinImageSourceCurrentRecordConstants.Histogram) != 0);
                Assert.True((tool.LastRunRecordEnable & EllalinImageSourceLastRunRecordConstants.Histogram) != 0);
                // Unchecking both boxes clears only the histogram bits. The current flags fall
                // back to InputImage, with the Region bit still set for the rectangle, and the
                // last-run flags fall back to OutputImage.
                current.Checked = last.Checked = false;
                Assert.Equal(EllalinImageSourceCurrentRecordConstants.InputImage | EllalinImageSourceCurrentRecordConstants.Region, tool.CurrentRecordEnable);
                Assert.Equal(EllalinImageSourceLastRunRecordConstants.OutputImage, tool.LastRunRecordEnable);
            }
        }

        [Fact]
        public void ImageSourceEditReadsAChosenFileAndLoadsASavedTool()
        {
            EllalinImageSourceTool tool = new EllalinImageSourceTool();
            tool.ImageSourceProvider = null;
            EllalinImageSourceEdit edit = new EllalinImageSourceEdit();
            using (Show(edit))
            {
                // OpenImageFile is private and takes a file path. The first call comes before any
                // subject is set and must not throw; had it thrown, Invoke would have raised
                // TargetInvocationException.
                MethodInfo openImageFile = typeof(EllalinImageSourceEdit).GetMethod("OpenImageFile", BindingFlags.Instance | BindingFlags.NonPublic);
                string image = Images.Write(2, 1, (x, y) => 77);
                openImageFile.Invoke(edit, new object[] { image });
                edit.Subject = tool;
                // Called with a subject set, OpenImageFile hands the file to the tool, which has
                // no provider, and the toolbar run then accepts.
                openImageFile.Invoke(edit, new object[] { image });
                Click(edit, "Run");
                Assert.Equal(CogToolResultConstants.Accept, tool.RunResult);

                string path = Path.Combine(Images.NewFolder(), "tool.vpp");
                // All record flags are set before saving. After LoadTool, the current-histogram
                // box can therefore only be checked if the editor took its state from the loaded
                // tool.
                tool.CurrentRecordEnable = EllalinImageSourceCurrentRecordConstants.All;
                CogSerializer.SaveObjectToFile(tool, path, typeof(BinaryFormatter), CogSerializationOptionsConstants.All);
                // LoadTool replaces the subject with a new instance read from the file rather than
                // keeping the tool that was saved.
                edit.LoadTool(path);
                Assert.NotSame(tool, edit.Subject);
                Assert.Equal(EllalinImageSourceCurrentRecordConstants.All, edit.Subject.CurrentRecordEnable);
                Assert.True(Field<CheckBox>(edit, "cbShowCurrentHistogram").Checked);
            }
        }

        [Fact]
        public void ToolGroupEditLoadsSavesResetsAndHelps()
        {
            string folder = Images.NewFolder();
            string path = SaveGroup(folder, "group.vpp");
            EllalinToolGroupEdit edit = new EllalinToolGroupEdit();
            using (Show(edit))
            {
                // The ToolBar and StatusBar properties expose the very controls held in tbrButtons
                // and sbrStatus.
                Assert.Same(Field<ToolBar>(edit, "tbrButtons"), edit.ToolBar);
                Assert.Same(Field<StatusBar>(edit, "sbrStatus"), edit.StatusBar);

                // After a load, the group's Name holds the full path, while Filename reports only
                // the file name.
                edit.LoadEllalinToolGroup(path);
                Assert.Equal(path, edit.Subject.Name);
                Assert.Equal("group.vpp", edit.Filename);
                // A path that does not exist fails with InvalidOperationException when the second
                // argument is false.
                Assert.Throws<InvalidOperationException>(() => edit.LoadEllalinToolGroup(path + ".missing", false));

                string saved = Path.Combine(folder, "saved.vpp");
                ((CogToolEditControlBaseV2)edit).Filename = saved;
                Assert.Equal("saved.vpp", edit.Filename);
                edit.SaveEllalinToolGroup();
                // The saved file loads as a group with exactly one image source tool.
                Assert.Single(EllalinToolGroup.LoadTool(saved).ImageSourceTools);

                EllalinToolGroup before = edit.Subject;
                // Reset puts a new EllalinToolGroup instance in place of the one that was loaded.
                Click(edit, "Reset");
                Assert.NotSame(before, edit.Subject);
                Assert.IsType<EllalinToolGroup>(edit.Subject);

                // With no help installed, ShowHelp reports that fact in the status message panel
                // instead of opening anything.
                edit.ShowHelp();
                Assert.Equal("No help is installed.", Field<StatusBarPanel>(edit, "sbpStatusMessage").Text);
            }
        }

        [Fact]
        public void ToolGroupCacheKeepsUnchangedFilesAndHoldsSeven()
        {
            string folder = Images.NewFolder();
            string path = SaveGroup(folder, "0.vpp");
            EllalinToolGroupEdit edit = new EllalinToolGroupEdit();
            // Caching is switched on before anything is loaded.
            edit.EnableToolGroupCaching = true;

            edit.LoadEllalinToolGroup(path);
            EllalinToolGroup first = edit.Subject;
            // A second load of the same unchanged file gives back the cached object itself.
            edit.LoadEllalinToolGroup(path);
            Assert.Same(first, edit.Subject);

            // The pause lets the rewritten file get a later write time, so that rewriting 0.vpp
            // counts as a change and the next load yields a new object.
            System.Threading.Thread.Sleep(50);
            SaveGroup(folder, "0.vpp");
            edit.LoadEllalinToolGroup(path);
            Assert.NotSame(first, edit.Subject);

            // Files 1 to 6 join 0.vpp, making seven distinct files, and the cache still reports
            // that it is not full.
            for (int i = 1; i < 7; i++)
                edit.LoadEllalinToolGroup(SaveGroup(folder, i + ".vpp"));
            Assert.False(edit.IsToolGroupCachingMax);
            EllalinToolGroup reloaded = edit.Subject;
            // The eighth distinct file, 7.vpp, is the one after which IsToolGroupCachingMax turns
            // true.
            edit.LoadEllalinToolGroup(SaveGroup(folder, "7.vpp"));
            Assert.True(edit.IsToolGroupCachingMax);
            // Loading 0.vpp once the cache is full gives an object other than the group held for
            // 6.vpp just before.
            edit.LoadEllalinToolGroup(path);
            Assert.NotSame(reloaded, edit.Subject);
        }

        [Fact]
        public void EditControlBaseOpensWithTheStandardChrome()
        {
            EllalinToolEditControlBase edit = new EllalinToolEditControlBase();
            using (Show(edit))
            {
                // These counts pin down the base control's standard chrome: any button, button
                // image or status panel added to or removed from it fails here.
                Assert.Equal(6, Field<ToolBar>(edit, "tbrButtons").Buttons.Count);
                Assert.Equal(11, Field<ImageList>(edit, "imlButtons").Images.Count);
                Assert.Equal(5, Field<StatusBar>(edit, "sbrStatus").Panels.Count);
                Assert.True(Field<TabControl>(edit, "tabControl").TabPages.Contains(Field<TabPage>(edit, "tpgSettings")));
            }
        }

        [Fact]
        public void PathManagerKeepsTheLastFolderUnlessConfigured()
        {
            PathManager manager = PathManager.GetManager();
            // A kind that was never set has no initial path, so asking for it throws
            // PathObjectException, and it does not count as static.
            Assert.Throws<PathObjectException>(() => manager.GetInitialOpenPath("Unused kind", -1));
            Assert.False(manager.IsPrimaryOpenPathStatic("Unused kind"));

            // For a kind that is not static, each set replaces the previous folder, so the initial
            // path is the last one set.
            manager.SetPrimaryOpenPath("Image", "/first");
            manager.SetPrimaryOpenPath("Image", "/second");
            Assert.Equal("/second", manager.GetInitialOpenPath("Image", -1));

            // A static kind keeps the path /configured, whatever is set for it later.
            Assert.True(manager.IsPrimaryOpenPathStatic("Fixed kind"));
            manager.SetPrimaryOpenPath("Fixed kind", "/elsewhere");
            Assert.Equal("/configured", manager.GetInitialOpenPath("Fixed kind", -1));
        }
    }
}
