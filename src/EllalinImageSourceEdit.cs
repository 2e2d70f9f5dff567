/*
 * Edits one EllalinImageSourceTool inside the VisionPro tool edit frame: setting Subject reads the
 * tool's image source provider and record flags into the controls, and control events write back
 * into the tool's RunParams, Region and record flags. UpdateGUI picks one of two layouts according
 * to whether the tool has a provider. Without one, only the image database file controls are
 * usable. With one, the provider's source list, scaling modes and region shape take over. Tool and
 * image files come from file dialogs that put the working directory back afterwards and may record
 * the chosen folder as the Image open path.
 */
using Cognex.VisionPro;
using Cognex.VisionPro.Display;
using Ellalin.Metrology.Common.Logging;

namespace Ellalin.Metrology.Vision.Cognex
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Forms;
    using global::Cognex.VisionPro.Exceptions;
    using global::Cognex.VisionPro.ImageFile;
    using Common.DirectoryMap;
	using Interfaces;

	/// <summary>
	/// Summary description for EllalinImageSourceEdit.
	/// </summary>
	public class EllalinImageSourceEdit : CogToolEditControlBaseV2
	{
        private static readonly ILog log = LogManager.GetLogger(typeof(EllalinImageSourceEdit));
		/// <summary>
		/// Copied from Subject.ImageSourceProvider each time Subject is set. Null selects the image
		/// database layout in UpdateGUI and non-null the provider layout.
		/// SelectedImageSourceChanged indexes its ImageSources by the combo box selection.
		/// </summary>
		IEllalinImageSourceProvider imageSourceProvider;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.RadioButton rbAcquireFromImageDatabase;
		private System.Windows.Forms.RadioButton rbAcquireFromMetroPro;
		private System.Windows.Forms.Label lbChosenMetroProImage;
		private System.Windows.Forms.ComboBox cbImageSourceSelect;
		private System.Windows.Forms.Label lbChosenImageDatabase;
		private System.Windows.Forms.Button btnChooseImageDatabase;
		private System.Windows.Forms.GroupBox gbAcquireFromImageDatabase;
		private System.Windows.Forms.GroupBox gbAcquireFromMetroPro;
		private System.Windows.Forms.TabPage tabPageRunParams;
		private System.Windows.Forms.TabPage tabPageRegion;
		private System.Windows.Forms.GroupBox gbImageScaleModes;
		private System.Windows.Forms.GroupBox gbPercent;
		private System.Windows.Forms.Label lbLowPercent;
		private System.Windows.Forms.Label lbHighPercent;
		private System.Windows.Forms.RadioButton rbPercent;
		private System.Windows.Forms.RadioButton rbPeakValley;
		private System.Windows.Forms.GroupBox gbFixed;
		private System.Windows.Forms.RadioButton rbFixed;
		private System.Windows.Forms.NumericUpDown nudLowPercent;
		private System.Windows.Forms.NumericUpDown nudHighPercent;
		private System.Windows.Forms.NumericUpDown nudLow;
		private System.Windows.Forms.NumericUpDown nudHigh;
		private System.Windows.Forms.Label lbLow;
		private System.Windows.Forms.Label lbHigh;
		private System.Windows.Forms.RadioButton rbEqualize;
		private System.Windows.Forms.TabPage tabPageGraphics;
		private System.Windows.Forms.GroupBox gbResults;
		private System.Windows.Forms.CheckBox cbShowLastHistogram;
		private System.Windows.Forms.CheckBox cbShowCurrentHistogram;
		private System.Windows.Forms.ComboBox cbRegionShape;
		private System.Windows.Forms.Label lbRegionShape;
		private System.Windows.Forms.OpenFileDialog ofdEllalinImageSourceTool;

		public EllalinImageSourceEdit()
		{
			InitializeComponent();
			// Hooked after InitializeComponent while the combo box is still empty, so the handler
			// first runs when ConfigureGUIForImageSourceProvider selects a loaded tool's source.
			cbImageSourceSelect.SelectedValueChanged += new EventHandler(cbImageSourceSelect_SelectedValueChanged);
			// Index 0 is the "<None = Use Entire Image>" entry. The change event it raises clears
			// the Region record flag only if a Subject already exists.
			cbRegionShape.SelectedIndex = 0;
			UpdateGUI();
		}

        /// <summary>
        /// Show a dialog to prompt the user for a filename to load a tool from
        /// </summary>
		public void OpenTool()
		{
			// Saved so the working directory can be put back after the dialog, whatever folder the
			// user browses to.
			string cwd = System.IO.Directory.GetCurrentDirectory();

            try
            {
                ofdEllalinImageSourceTool.InitialDirectory = PathManager.GetManager().GetInitialOpenPath("Image", -1);
            }
            catch (PathObjectException)
            {
            }

            // A cancelled dialog changes neither the open path nor Subject.
            if (ofdEllalinImageSourceTool.ShowDialog() == DialogResult.OK)
            {

                try
                {
                    // The folder the user browsed to becomes the primary "Image" open path. It is
                    // taken from the chosen file, since not every file dialog moves the working
                    // directory there. Path lookup failures are ignored so the dialog still works.
                    if (!PathManager.GetManager().IsPrimaryOpenPathStatic("Image"))
                    {
                        PathManager.GetManager().SetPrimaryOpenPath("Image", Path.GetDirectoryName(ofdEllalinImageSourceTool.FileName));
                    }
                }
                catch (PathObjectException)
                {
                }

                // Restored before LoadTool, so loading runs with the working directory from before
                // the dialog.
                System.IO.Directory.SetCurrentDirectory(cwd);
                LoadTool(ofdEllalinImageSourceTool.FileName);
            }
		}


        /// <summary>
        /// Load a Ellalin image source tool from disk
        /// </summary>
        /// <param name="path">fully qualified path + filename</param>
		public void LoadTool(string path)
		{
            EllalinImageSourceTool loadedTool = null;
            // Only InvalidOperationException becomes a message, and then Subject keeps the
            // previous tool. Any other load exception reaches the caller.
            try
            {
                loadedTool = EllalinImageSourceTool.LoadTool(path);
            }
            catch (InvalidOperationException)
            {
                MessageBox.Show("Unable to load tool.", "Error");
                return;
            }

            // Goes through the Subject setter, so the source list, scaling, region and histogram
            // controls are rebuilt for the loaded tool.
            Subject = loadedTool;
		}

		private void UpdateGUI()
		{
			//the mutable image source
			if (imageSourceProvider == null)
			{
				EnableImageDatabaseControls(true);
				EnableEllalinImageSourceControls(false);
				// The four scaling helpers act only on true, so passing false neither disables
				// controls nor changes the tool's mode.
				EnableScalingControls(false);
				EnableRegionControls(false);
				EnableImageSourceProviderGUIElements(false);
			}
			else // or one of the immutable image sources
			{
				EnableImageSourceProviderGUIElements(true);
				EnableImageDatabaseControls(false);
				EnableEllalinImageSourceControls(true);

				// Each helper sets Mode in turn, leaving Mode at Equalize and the percent and
				// fixed spin boxes holding the tool's limits. SetCurrentEnabledScaleControls then
				// writes the checked button's mode, e.g. Percent when rbPercent is checked.
				EnableScalingControls(true);
				EnableRegionControls(true);

                // Set current scaling mode on the control.
				SetCurrentEnabledScaleControls();

			}

		}

		/// <summary>
		/// Covers the Peak Valley, Equalize and Percent choices. rbFixed and the Fixed group are
		/// not touched here and keep their designer state, which is disabled.
		/// </summary>
		private void EnableImageSourceProviderGUIElements(bool enable)
		{
			rbEqualize.Enabled =		enable;
			rbPeakValley.Enabled =		enable;
			rbPercent.Enabled =			enable;
			lbLowPercent.Enabled =		enable;
			lbHighPercent.Enabled =		enable;
			gbPercent.Enabled =			enable;

			nudHighPercent.Enabled =	enable;
			nudLowPercent.Enabled =		enable;

			// The region shape controls are disabled whatever enable is.
			cbRegionShape.Enabled = false;
			lbRegionShape.Enabled = false;
		}

        /// <summary>
        /// Without a Subject, or with enable false, index 0 is selected. If that changes the index
        /// and a Subject exists, the handler clears the Region record flag but leaves
        /// Subject.Region on the tool.
        /// </summary>
        private void EnableRegionControls(bool enable)
        {
            // Setting SelectedIndex raises cbRegionShape_SelectedIndexChanged. Index 1 keeps an
            // existing rectangle and sets the Region record flag. Index 0 clears that flag. A
            // region that is not a EllalinRectangle leaves the selection unchanged.
            if (Subject != null && enable == true)
            {
                ICogRegion selectedRegion = Subject.Region;

                if (selectedRegion != null)
                {
                    if (selectedRegion is EllalinRectangle)
                    {
                        cbRegionShape.SelectedIndex = 1;
                        return;
                    }
                }
                else
                {
                    cbRegionShape.SelectedIndex = 0;
                    return;
                }
            }
            else
            {
                cbRegionShape.SelectedIndex = 0;
            }
            return;
        }

        /// <summary>
        /// Checks the MetroPro button as well as enabling it. It shares tpgSettings with the image
        /// database button, so checking one unchecks the other.
        /// </summary>
        private void EnableEllalinImageSourceControls(bool enable)
		{
			rbAcquireFromMetroPro.Enabled	= enable;
			cbImageSourceSelect.Enabled		= enable;
			rbAcquireFromMetroPro.Checked	= enable;
		}

		/// <summary>
		/// The label cleared here is the MetroPro description label, for either value of enable.
		/// SelectedImageSourceChanged therefore writes that text only after UpdateGUI.
		/// </summary>
		private void EnableImageDatabaseControls(bool enable)
		{
			rbAcquireFromImageDatabase.Enabled = enable;
			rbAcquireFromImageDatabase.Checked = enable;
			btnChooseImageDatabase.Enabled = enable;
			lbChosenMetroProImage.Text = string.Empty;
		}

		private void EnableScalingControls(bool enable)
		{
			EnablePeakValleyScaleControls(enable);
			EnablePercentScaleControls(enable);
			EnableFixedScaleControls(enable);
			EnableEqualizeScaleControls(enable);
		}

		private void EnableEqualizeScaleControls(bool enable)
		{
			if (enable == true)
				Subject.RunParams.ScalingParams.Mode = EllalinImageScaleOperation.Equalize;
		}

		/// <summary>
		/// All four scaling radio buttons sit directly in gbImageScaleModes, so at most one is
		/// checked and at most one of these calls writes Mode. If none is checked, Mode keeps its
		/// earlier value.
		/// </summary>
		private void SetCurrentEnabledScaleControls()
		{
			EnablePeakValleyScaleControls(rbPeakValley.Checked);
			EnablePercentScaleControls(rbPercent.Checked);
			EnableFixedScaleControls(rbFixed.Checked);
			EnableEqualizeScaleControls(rbEqualize.Checked);
		}

		/// <summary>
		/// nudHigh and nudLow keep the NumericUpDown default range of 0 to 100, and assigning a
		/// value outside it throws ArgumentOutOfRangeException. They have no ValueChanged handler,
		/// so edits to them are not written back.
		/// </summary>
		private void EnableFixedScaleControls(bool enable)
		{
			if (enable == true)
			{
				lbHigh.Enabled = enable;
				lbLow.Enabled = enable;
				nudHigh.Enabled = enable;
				nudLow.Enabled = enable;

				Subject.RunParams.ScalingParams.Mode = EllalinImageScaleOperation.Fixed;
				nudHigh.Value = (decimal)(Subject.RunParams.ScalingParams.FixedModeHigh);
				nudLow.Value = (decimal)(Subject.RunParams.ScalingParams.FixedModeLow);
			}
		}

		/// <summary>
		/// Setting the spin boxes raises their ValueChanged handlers when the value differs, and
		/// the handlers write the same number straight back. For example, PercentModeHigh 90.0
		/// shows as 90 and is stored again as 90.0.
		/// </summary>
		private void EnablePercentScaleControls(bool enable)
		{
			// set the image scaling operation
			if (enable == true)
			{

				lbLowPercent.Enabled = enable;
				lbHighPercent.Enabled = enable;
				nudHighPercent.Enabled = enable;
				nudLowPercent.Enabled = enable;


				Subject.RunParams.ScalingParams.Mode = EllalinImageScaleOperation.Percent;
				nudHighPercent.Value = (decimal)(Subject.RunParams.ScalingParams.PercentModeHigh);
				nudLowPercent.Value = (decimal)(Subject.RunParams.ScalingParams.PercentModeLow);
			}
		}

		private void EnablePeakValleyScaleControls(bool enable)
		{
			// set the image scaling operation
			if (enable == true)
			{
				Subject.RunParams.ScalingParams.Mode =
					EllalinImageScaleOperation.PeakValley;
			}
		}

		private void cbImageSourceSelect_SelectedValueChanged(object sender, EventArgs e)
		{
			SelectedImageSourceChanged();
		}

		/// <summary>
		/// The provider's selected source and the tool's stored index both take the combo box
		/// position, so the items must stay in ImageSources order. Picking index 2 selects
		/// ImageSources[2] and stores 2 in SourceParams.SelectedIndex.
		/// </summary>
		private void SelectedImageSourceChanged()
		{
			imageSourceProvider.SelectedImageSource = imageSourceProvider.ImageSources[cbImageSourceSelect.SelectedIndex];
			Subject.RunParams.SourceParams.SelectedIndex = cbImageSourceSelect.SelectedIndex;

			// Checks the button for the stored mode before UpdateGUI, so UpdateGUI's final step
			// reapplies that mode instead of leaving Equalize.
			UpdateGUIForSelectedImageSource();
			UpdateGUI();

			lbChosenMetroProImage.Text = imageSourceProvider.SelectedImageSource.Description;
		}

		/// <summary>
		/// None is shown as Peak Valley, so reapplying the controls turns None into PeakValley in
		/// the tool. The trailing call applies the mode even when the button was already checked
		/// and no CheckedChanged fired.
		/// </summary>
		private void UpdateGUIForSelectedImageSource()
		{
			if (Subject.RunParams.ScalingParams.Mode == EllalinImageScaleOperation.PeakValley ||
				Subject.RunParams.ScalingParams.Mode == EllalinImageScaleOperation.None)
			{
				rbPeakValley.Checked = true;
			}
			else if (Subject.RunParams.ScalingParams.Mode == EllalinImageScaleOperation.Percent)
			{
				rbPercent.Checked = true;
			}
			else if (Subject.RunParams.ScalingParams.Mode == EllalinImageScaleOperation.Fixed)
			{
				rbFixed.Checked = true;
			}
			else if (Subject.RunParams.ScalingParams.Mode == EllalinImageScaleOperation.Equalize)
			{
				rbEqualize.Checked = true;
			}
			SetCurrentEnabledScaleControls();
		}

		/// <summary>
		/// Hides the base Subject to return the tool type. The setter calls SetSubject first
		/// because both configure methods read the new tool through this getter. The provider pass
		/// runs before the histogram pass.
		/// </summary>
		public new EllalinImageSourceTool Subject
		{
			get
			{
				return (EllalinImageSourceTool)GetSubject();
			}
			set
			{
				SetSubject(value);
				ConfigureGUIForImageSourceProvider();
				ConfigureGUIForSubject();
			}
		}

		/// <summary>
		/// Setting Checked raises the histogram handlers, which set or clear the same flag that was
		/// just read, so the tool's flags end as they started.
		/// </summary>
		private void ConfigureGUIForSubject()
		{
			if (Subject != null)
			{
				// The check boxes show the tool's histogram flags.
				EllalinImageSourceCurrentRecordConstants currentConstants = Subject.CurrentRecordEnable;
				EllalinImageSourceLastRunRecordConstants resultConstants = Subject.LastRunRecordEnable;

				cbShowCurrentHistogram.Checked = (currentConstants & EllalinImageSourceCurrentRecordConstants.Histogram)
					== EllalinImageSourceCurrentRecordConstants.Histogram;
				cbShowLastHistogram.Checked = (resultConstants & EllalinImageSourceLastRunRecordConstants.Histogram)
						== EllalinImageSourceLastRunRecordConstants.Histogram;
			}
		}

		/// <summary>
		/// Adds nothing to the base behaviour; the controls are refreshed in the Subject setter.
		/// </summary>
		protected override void OnSubjectChanged(EventArgs e)
		{
			base.OnSubjectChanged (e);

		}

		/// <summary>
		/// When the stored index is in range, selecting it raises SelectedValueChanged, because
		/// Clear left no selection, and SelectedImageSourceChanged finishes the layout. With 3
		/// sources and a stored index of 5, the else branch lays out the controls with no source
		/// selected.
		/// </summary>
		private void ConfigureGUIForImageSourceProvider()
		{
			// configure the gui for image sources
			// I don't want to get the image source object
			// just the image source provider

			imageSourceProvider = Subject != null ? Subject.ImageSourceProvider : null;
			// Cleared even when there is no provider, so a tool without one never lists the
			// previous tool's sources.
			this.cbImageSourceSelect.Items.Clear();

			if (imageSourceProvider == null)
			{
				UpdateGUI();
				return;
			}

			foreach (IEllalinImageSource source in imageSourceProvider.ImageSources)
			{
				this.cbImageSourceSelect.Items.Add(source.Text);
			}
			// As in the tool, an index past the provider's sources selects none; the controls
			// are still set up for the provider.
			if (Subject.RunParams.SourceParams.SelectedIndex < cbImageSourceSelect.Items.Count)
				this.cbImageSourceSelect.SelectedIndex = Subject.RunParams.SourceParams.SelectedIndex;
			else
			{
				UpdateGUIForSelectedImageSource();
				UpdateGUI();
			}
		}

		/// <summary>
		/// Handles the working directory and open path as OpenTool does, with a new image database
		/// dialog for each click.
		/// </summary>
		private void btnChooseImageDatabase_Click(object sender, EventArgs e)
		{
			OpenFileDialog openImageDatabaseFileDialog = NewImageOpenFileDialog();

			string cwd = System.IO.Directory.GetCurrentDirectory();
            try
		    {
                openImageDatabaseFileDialog.InitialDirectory = PathManager.GetManager().GetInitialOpenPath("Image", -1);
            }
            catch (PathObjectException)
            {
            }

			if (DialogResult.OK == openImageDatabaseFileDialog.ShowDialog())
			{
                try
                {
			        // The chosen file's folder becomes the primary open path, as in OpenTool.
			        if (!PathManager.GetManager().IsPrimaryOpenPathStatic("Image"))
			        {
			            PathManager.GetManager().SetPrimaryOpenPath("Image", Path.GetDirectoryName(openImageDatabaseFileDialog.FileName));
			        }
			    }
			    catch (PathObjectException)
			    {
			    }

                System.IO.Directory.SetCurrentDirectory(cwd);
                OpenImageFile(openImageDatabaseFileDialog.FileName);
			}
		}

		private void OpenImageFile(string fileName)
		{
			CogImageFile imageFile = new CogImageFile();
			try
			{
				// Unknown extensions and open failures are reported to the user, and the tool
				// keeps its image file. ArgumentException is rethrown to the caller.
				imageFile.Open(fileName, CogImageFileModeConstants.Read);
			}
			catch(CogImageFileUnknownImageFileExtensionException ex) 
			{
				MessageBox.Show(ex.Message, "Error");
				return;
			}
			catch( CogFileOpenException ex) 
			{
				MessageBox.Show(ex.Message, "Error");
				return;
			}
			catch (ArgumentException)
			{
				throw;
			}

			// The image file operator is replaced only by a file that opened, and only when a
			// tool is loaded.
			if (Subject != null)
				Subject.RunParams.ImageFileTool.Operator = imageFile;
		}

		/// <summary>
		/// With the default FilterIndex of 1, the dialog starts on the .idb/.cdb entry. The last
		/// entry shows every file.
		/// </summary>
		private OpenFileDialog NewImageOpenFileDialog()
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Title = "Choose image database file...";
			openFileDialog.Filter = "Cognex Image Database Files (*.idb;*.cdb)|*.idb;*.cdb|Bitmap Files (*.bmp)|*.bmp|TIFF Files (*.tif)|*.tif|All Files (*.*)|*.*";
			return openFileDialog;
		}

		/// <summary>
		/// All four scaling buttons share SetScalingModeFocus. One switch raises CheckedChanged on
		/// both the old and the new button, so Mode is applied twice and follows whichever button
		/// is checked at each call.
		/// </summary>
		private void rbPeakValley_CheckedChanged(object sender, EventArgs e)
		{
			SetScalingModeFocus();
		}

		private void rbPercent_CheckedChanged(object sender, EventArgs e)
		{
			SetScalingModeFocus();
		}

		private void rbFixed_CheckedChanged(object sender, EventArgs e)
		{
			SetScalingModeFocus();
		}

		/// <summary>
		/// Same calls as SetCurrentEnabledScaleControls in another order. With at most one button
		/// checked, the order does not change the result.
		/// </summary>
		private void SetScalingModeFocus()
		{
			EnableFixedScaleControls(rbFixed.Checked);
			EnablePeakValleyScaleControls(rbPeakValley.Checked);
			EnablePercentScaleControls(rbPercent.Checked);
			EnableEqualizeScaleControls(rbEqualize.Checked);
		}

		/// <summary>
		/// Users can edit this only in the provider layout, where gbPercent is enabled and a
		/// Subject exists.
		/// </summary>
		private void nudHighPercent_ValueChanged(object sender, EventArgs e)
		{
			Subject.RunParams.ScalingParams.PercentModeHigh = (double)nudHighPercent.Value;
		}

		private void nudLowPercent_ValueChanged(object sender, EventArgs e)
		{
			Subject.RunParams.ScalingParams.PercentModeLow = (double)nudLowPercent.Value;
		}

		private void rbEqualize_CheckedChanged(object sender, EventArgs e)
		{
			SetScalingModeFocus();
		}

		/// <summary>
		/// Sets or clears only the Histogram bit. Unchecking turns Histogram|Region into Region,
		/// and rechecking restores Histogram|Region.
		/// </summary>
		private void cbShowCurrentHistogram_CheckedChanged(object sender, EventArgs e)
		{
			if (Subject != null)
			if (cbShowCurrentHistogram.Checked)
			{
				Subject.CurrentRecordEnable |=
					EllalinImageSourceCurrentRecordConstants.Histogram;
			}
			else
			{
				Subject.CurrentRecordEnable &=
					~EllalinImageSourceCurrentRecordConstants.Histogram;
			}
		}

		/// <summary>
		/// Without a Subject, a change here affects only the check box.
		/// </summary>
		private void cbShowLastHistogram_CheckedChanged(object sender, EventArgs e)
		{
			if (Subject != null)
			if (cbShowLastHistogram.Checked)
			{
				Subject.LastRunRecordEnable |=
					EllalinImageSourceLastRunRecordConstants.Histogram;
			}
			else
			{
				Subject.LastRunRecordEnable &=
					~EllalinImageSourceLastRunRecordConstants.Histogram;
			}
		}

		/// <summary>
		/// Rectangle keeps an existing EllalinRectangle, or else replaces Subject.Region (including
		/// a region of another type) with a new interactive rectangle, then sets the Region flag.
		/// Any other choice, including no selection, clears only the flag, so the rectangle stays
		/// on the tool for later reuse.
		/// </summary>
		private void cbRegionShape_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (Subject != null)
			{
				EllalinRectangle regionShape = Subject.Region as EllalinRectangle;
				string selectedItem = cbRegionShape.SelectedItem as string;
				double centerX, centerY, width, height;

				switch (selectedItem) 
				{
					case "Rectangle":
						if(regionShape == null)
						{
							centerX = centerY = width = height = 0.0;

							regionShape = new EllalinRectangle();
							regionShape.SelectedSpaceName = "#";

							// With an input image, centre and size come from it through the ref
							// outputs, which start at 0. Without one, a fixed centre and size are
							// used.
							if (Subject.InputImage != null)
							{
								CognexUtilities.GetNewRegionCenterWidthHeight(Subject.InputImage, ref centerX, ref centerY, ref width, ref height);
								regionShape.SetCenterWidthHeight(centerX, centerY, width, height);
							}
							else
							{
								regionShape.SetCenterWidthHeight(80, 60, 50, 50);
							}

							regionShape.Interactive = true;
							regionShape.GraphicDOFEnable =
								CogRectangleDOFConstants.Rotation|
								CogRectangleDOFConstants.Position|
								CogRectangleDOFConstants.Size;
							// Assigned only when newly built, so an existing rectangle keeps its
							// user-edited geometry.
							Subject.Region = regionShape;
						}
						Subject.CurrentRecordEnable |= EllalinImageSourceCurrentRecordConstants.Region;

						break;
					default: 
						Subject.CurrentRecordEnable &= ~EllalinImageSourceCurrentRecordConstants.Region;
						break; 
				}
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// This class never assigns components, so the check finds null and base.Dispose
			// disposes the child controls.
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(EllalinImageSourceEdit));
            this.rbAcquireFromImageDatabase = new System.Windows.Forms.RadioButton();
            this.rbAcquireFromMetroPro = new System.Windows.Forms.RadioButton();
            this.btnChooseImageDatabase = new System.Windows.Forms.Button();
            this.lbChosenImageDatabase = new System.Windows.Forms.Label();
            this.cbImageSourceSelect = new System.Windows.Forms.ComboBox();
            this.lbChosenMetroProImage = new System.Windows.Forms.Label();
            this.gbAcquireFromImageDatabase = new System.Windows.Forms.GroupBox();
            this.gbAcquireFromMetroPro = new System.Windows.Forms.GroupBox();
            this.tabPageRunParams = new System.Windows.Forms.TabPage();
            this.gbImageScaleModes = new System.Windows.Forms.GroupBox();
            this.rbEqualize = new System.Windows.Forms.RadioButton();
            this.rbPeakValley = new System.Windows.Forms.RadioButton();
            this.gbFixed = new System.Windows.Forms.GroupBox();
            this.nudLow = new System.Windows.Forms.NumericUpDown();
            this.nudHigh = new System.Windows.Forms.NumericUpDown();
            this.lbLow = new System.Windows.Forms.Label();
            this.lbHigh = new System.Windows.Forms.Label();
            this.gbPercent = new System.Windows.Forms.GroupBox();
            this.nudLowPercent = new System.Windows.Forms.NumericUpDown();
            this.nudHighPercent = new System.Windows.Forms.NumericUpDown();
            this.lbLowPercent = new System.Windows.Forms.Label();
            this.lbHighPercent = new System.Windows.Forms.Label();
            this.rbFixed = new System.Windows.Forms.RadioButton();
            this.rbPercent = new System.Windows.Forms.RadioButton();
            this.tabPageRegion = new System.Windows.Forms.TabPage();
            this.cbRegionShape = new System.Windows.Forms.ComboBox();
            this.lbRegionShape = new System.Windows.Forms.Label();
            this.tabPageGraphics = new System.Windows.Forms.TabPage();
            this.gbResults = new System.Windows.Forms.GroupBox();
            this.cbShowLastHistogram = new System.Windows.Forms.CheckBox();
            this.cbShowCurrentHistogram = new System.Windows.Forms.CheckBox();
            this.ofdEllalinImageSourceTool = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.sbpIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbpStatusCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbpStatusMessage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbpProcessingTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbpTotalTime)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tpgSettings.SuspendLayout();
            this.gbAcquireFromImageDatabase.SuspendLayout();
            this.gbAcquireFromMetroPro.SuspendLayout();
            this.tabPageRunParams.SuspendLayout();
            this.gbImageScaleModes.SuspendLayout();
            this.gbFixed.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHigh)).BeginInit();
            this.gbPercent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLowPercent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHighPercent)).BeginInit();
            this.tabPageRegion.SuspendLayout();
            this.tabPageGraphics.SuspendLayout();
            this.gbResults.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // sbrStatus
            // 
            this.sbrStatus.Location = new System.Drawing.Point(0, 390);
            this.sbrStatus.Size = new System.Drawing.Size(815, 17);
            // 
            // tbrButtons
            // 
            this.tbrButtons.Size = new System.Drawing.Size(815, 28);
            // 
            // sbpStatusMessage
            // 
            this.sbpStatusMessage.Width = 568;
            // 
            // imlButtons
            // 
            this.imlButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlButtons.ImageStream")));
            this.imlButtons.Images.SetKeyName(0, "");
            this.imlButtons.Images.SetKeyName(1, "");
            this.imlButtons.Images.SetKeyName(2, "");
            this.imlButtons.Images.SetKeyName(3, "");
            this.imlButtons.Images.SetKeyName(4, "");
            this.imlButtons.Images.SetKeyName(5, "");
            this.imlButtons.Images.SetKeyName(6, "");
            this.imlButtons.Images.SetKeyName(7, "");
            this.imlButtons.Images.SetKeyName(8, "");
            this.imlButtons.Images.SetKeyName(9, "");
            this.imlButtons.Images.SetKeyName(10, "");
            // 
            // tbbSave
            // 
            this.tbbSave.Enabled = true;
            // 
            // tbbSaveAs
            // 
            this.tbbSaveAs.Enabled = true;
            // 
            // sbpProcessingTime
            // 
            this.sbpProcessingTime.Text = "";
            // 
            // sbpTotalTime
            // 
            this.sbpTotalTime.Text = "";
            // 
            // mCogRecordsDisplay
            // 
            this.mCogRecordsDisplay.Size = new System.Drawing.Size(326, 362);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageRunParams);
            this.tabControl.Controls.Add(this.tabPageRegion);
            this.tabControl.Controls.Add(this.tabPageGraphics);
            this.tabControl.Size = new System.Drawing.Size(489, 362);
            this.tabControl.Controls.SetChildIndex(this.tabPageGraphics, 0);
            this.tabControl.Controls.SetChildIndex(this.tabPageRegion, 0);
            this.tabControl.Controls.SetChildIndex(this.tabPageRunParams, 0);
            this.tabControl.Controls.SetChildIndex(this.tpgSettings, 0);
            // 
            // tpgSettings
            // 
            this.tpgSettings.Controls.Add(this.cbImageSourceSelect);
            this.tpgSettings.Controls.Add(this.btnChooseImageDatabase);
            this.tpgSettings.Controls.Add(this.rbAcquireFromMetroPro);
            this.tpgSettings.Controls.Add(this.rbAcquireFromImageDatabase);
            this.tpgSettings.Controls.Add(this.gbAcquireFromImageDatabase);
            this.tpgSettings.Controls.Add(this.gbAcquireFromMetroPro);
            this.tpgSettings.Size = new System.Drawing.Size(481, 336);
            this.tpgSettings.Text = "Source";
            this.tpgSettings.UseVisualStyleBackColor = true;
            // 
            // lblControlState
            // 
            this.lblControlState.Location = new System.Drawing.Point(8, 487);
            // 
            // rbAcquireFromImageDatabase
            // 
            this.rbAcquireFromImageDatabase.AutoSize = true;
            this.rbAcquireFromImageDatabase.Location = new System.Drawing.Point(41, 24);
            this.rbAcquireFromImageDatabase.Name = "rbAcquireFromImageDatabase";
            this.rbAcquireFromImageDatabase.Size = new System.Drawing.Size(162, 17);
            this.rbAcquireFromImageDatabase.TabIndex = 0;
            this.rbAcquireFromImageDatabase.Text = "Acquire from image database";
            this.rbAcquireFromImageDatabase.UseVisualStyleBackColor = true;
            // 
            // rbAcquireFromMetroPro
            // 
            this.rbAcquireFromMetroPro.AutoSize = true;
            this.rbAcquireFromMetroPro.Checked = true;
            this.rbAcquireFromMetroPro.Location = new System.Drawing.Point(41, 153);
            this.rbAcquireFromMetroPro.Name = "rbAcquireFromMetroPro";
            this.rbAcquireFromMetroPro.Size = new System.Drawing.Size(130, 17);
            this.rbAcquireFromMetroPro.TabIndex = 1;
            this.rbAcquireFromMetroPro.TabStop = true;
            this.rbAcquireFromMetroPro.Text = "Acquire from MetroPro";
            this.rbAcquireFromMetroPro.UseVisualStyleBackColor = true;
            // 
            // btnChooseImageDatabase
            // 
            this.btnChooseImageDatabase.Location = new System.Drawing.Point(41, 47);
            this.btnChooseImageDatabase.Name = "btnChooseImageDatabase";
            this.btnChooseImageDatabase.Size = new System.Drawing.Size(82, 23);
            this.btnChooseImageDatabase.TabIndex = 2;
            this.btnChooseImageDatabase.Text = "Choose File...";
            this.btnChooseImageDatabase.UseVisualStyleBackColor = true;
            this.btnChooseImageDatabase.Click += new System.EventHandler(this.btnChooseImageDatabase_Click);
            // 
            // lbChosenImageDatabase
            // 
            this.lbChosenImageDatabase.AutoSize = true;
            this.lbChosenImageDatabase.Location = new System.Drawing.Point(118, 49);
            this.lbChosenImageDatabase.Name = "lbChosenImageDatabase";
            this.lbChosenImageDatabase.Size = new System.Drawing.Size(0, 13);
            this.lbChosenImageDatabase.TabIndex = 3;
            // 
            // cbImageSourceSelect
            // 
            this.cbImageSourceSelect.FormattingEnabled = true;
            this.cbImageSourceSelect.Location = new System.Drawing.Point(41, 176);
            this.cbImageSourceSelect.Name = "cbImageSourceSelect";
            this.cbImageSourceSelect.Size = new System.Drawing.Size(121, 21);
            this.cbImageSourceSelect.TabIndex = 4;
            // 
            // lbChosenMetroProImage
            // 
            this.lbChosenMetroProImage.AutoSize = true;
            this.lbChosenMetroProImage.Location = new System.Drawing.Point(164, 48);
            this.lbChosenMetroProImage.Name = "lbChosenMetroProImage";
            this.lbChosenMetroProImage.Size = new System.Drawing.Size(0, 13);
            this.lbChosenMetroProImage.TabIndex = 5;
            // 
            // gbAcquireFromImageDatabase
            // 
            this.gbAcquireFromImageDatabase.Controls.Add(this.lbChosenImageDatabase);
            this.gbAcquireFromImageDatabase.Location = new System.Drawing.Point(18, 3);
            this.gbAcquireFromImageDatabase.Name = "gbAcquireFromImageDatabase";
            this.gbAcquireFromImageDatabase.Size = new System.Drawing.Size(444, 112);
            this.gbAcquireFromImageDatabase.TabIndex = 6;
            this.gbAcquireFromImageDatabase.TabStop = false;
            // 
            // gbAcquireFromMetroPro
            // 
            this.gbAcquireFromMetroPro.Controls.Add(this.lbChosenMetroProImage);
            this.gbAcquireFromMetroPro.Location = new System.Drawing.Point(18, 131);
            this.gbAcquireFromMetroPro.Name = "gbAcquireFromMetroPro";
            this.gbAcquireFromMetroPro.Size = new System.Drawing.Size(444, 167);
            this.gbAcquireFromMetroPro.TabIndex = 7;
            this.gbAcquireFromMetroPro.TabStop = false;
            // 
            // tabPageRunParams
            // 
            this.tabPageRunParams.Controls.Add(this.gbImageScaleModes);
            this.tabPageRunParams.Location = new System.Drawing.Point(4, 22);
            this.tabPageRunParams.Name = "tabPageRunParams";
            this.tabPageRunParams.Size = new System.Drawing.Size(481, 336);
            this.tabPageRunParams.TabIndex = 1;
            this.tabPageRunParams.Text = "Settings";
            this.tabPageRunParams.UseVisualStyleBackColor = true;
            // 
            // gbImageScaleModes
            // 
            this.gbImageScaleModes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbImageScaleModes.Controls.Add(this.rbEqualize);
            this.gbImageScaleModes.Controls.Add(this.rbPeakValley);
            this.gbImageScaleModes.Controls.Add(this.gbFixed);
            this.gbImageScaleModes.Controls.Add(this.gbPercent);
            this.gbImageScaleModes.Controls.Add(this.rbFixed);
            this.gbImageScaleModes.Controls.Add(this.rbPercent);
            this.gbImageScaleModes.Location = new System.Drawing.Point(13, 3);
            this.gbImageScaleModes.Name = "gbImageScaleModes";
            this.gbImageScaleModes.Size = new System.Drawing.Size(452, 331);
            this.gbImageScaleModes.TabIndex = 0;
            this.gbImageScaleModes.TabStop = false;
            this.gbImageScaleModes.Text = "Scaling";
            // 
            // rbEqualize
            // 
            this.rbEqualize.AutoSize = true;
            this.rbEqualize.Location = new System.Drawing.Point(37, 54);
            this.rbEqualize.Name = "rbEqualize";
            this.rbEqualize.Size = new System.Drawing.Size(65, 17);
            this.rbEqualize.TabIndex = 3;
            this.rbEqualize.TabStop = true;
            this.rbEqualize.Text = "Equalize";
            this.rbEqualize.UseVisualStyleBackColor = true;
            this.rbEqualize.CheckedChanged += new System.EventHandler(this.rbEqualize_CheckedChanged);
            // 
            // rbPeakValley
            // 
            this.rbPeakValley.AutoSize = true;
            this.rbPeakValley.Checked = true;
            this.rbPeakValley.Location = new System.Drawing.Point(37, 30);
            this.rbPeakValley.Name = "rbPeakValley";
            this.rbPeakValley.Size = new System.Drawing.Size(81, 17);
            this.rbPeakValley.TabIndex = 0;
            this.rbPeakValley.TabStop = true;
            this.rbPeakValley.Text = "Peak Valley";
            this.rbPeakValley.UseVisualStyleBackColor = true;
            this.rbPeakValley.CheckedChanged += new System.EventHandler(this.rbPeakValley_CheckedChanged);
            // 
            // gbFixed
            // 
            this.gbFixed.Controls.Add(this.nudLow);
            this.gbFixed.Controls.Add(this.nudHigh);
            this.gbFixed.Controls.Add(this.lbLow);
            this.gbFixed.Controls.Add(this.lbHigh);
            this.gbFixed.Enabled = false;
            this.gbFixed.Location = new System.Drawing.Point(37, 210);
            this.gbFixed.Name = "gbFixed";
            this.gbFixed.Size = new System.Drawing.Size(251, 81);
            this.gbFixed.TabIndex = 2;
            this.gbFixed.TabStop = false;
            this.gbFixed.Text = "Fixed";
            // 
            // nudLow
            // 
            this.nudLow.Location = new System.Drawing.Point(95, 50);
            this.nudLow.Name = "nudLow";
            this.nudLow.Size = new System.Drawing.Size(120, 20);
            this.nudLow.TabIndex = 8;
            // 
            // nudHigh
            // 
            this.nudHigh.Location = new System.Drawing.Point(95, 19);
            this.nudHigh.Name = "nudHigh";
            this.nudHigh.Size = new System.Drawing.Size(120, 20);
            this.nudHigh.TabIndex = 7;
            // 
            // lbLow
            // 
            this.lbLow.AutoSize = true;
            this.lbLow.Location = new System.Drawing.Point(20, 52);
            this.lbLow.Name = "lbLow";
            this.lbLow.Size = new System.Drawing.Size(27, 13);
            this.lbLow.TabIndex = 6;
            this.lbLow.Text = "Low";
            this.lbLow.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbHigh
            // 
            this.lbHigh.AutoSize = true;
            this.lbHigh.Location = new System.Drawing.Point(17, 21);
            this.lbHigh.Name = "lbHigh";
            this.lbHigh.Size = new System.Drawing.Size(32, 13);
            this.lbHigh.TabIndex = 5;
            this.lbHigh.Text = "High ";
            this.lbHigh.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gbPercent
            // 
            this.gbPercent.Controls.Add(this.nudLowPercent);
            this.gbPercent.Controls.Add(this.nudHighPercent);
            this.gbPercent.Controls.Add(this.lbLowPercent);
            this.gbPercent.Controls.Add(this.lbHighPercent);
            this.gbPercent.Location = new System.Drawing.Point(37, 102);
            this.gbPercent.Name = "gbPercent";
            this.gbPercent.Size = new System.Drawing.Size(251, 77);
            this.gbPercent.TabIndex = 1;
            this.gbPercent.TabStop = false;
            this.gbPercent.Text = "Percent";
            // 
            // nudLowPercent
            // 
            this.nudLowPercent.Location = new System.Drawing.Point(90, 45);
            this.nudLowPercent.Name = "nudLowPercent";
            this.nudLowPercent.Size = new System.Drawing.Size(44, 20);
            this.nudLowPercent.TabIndex = 4;
            this.nudLowPercent.ValueChanged += new System.EventHandler(this.nudLowPercent_ValueChanged);
            // 
            // nudHighPercent
            // 
            this.nudHighPercent.Location = new System.Drawing.Point(90, 14);
            this.nudHighPercent.Name = "nudHighPercent";
            this.nudHighPercent.Size = new System.Drawing.Size(44, 20);
            this.nudHighPercent.TabIndex = 3;
            this.nudHighPercent.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.nudHighPercent.ValueChanged += new System.EventHandler(this.nudHighPercent_ValueChanged);
            // 
            // lbLowPercent
            // 
            this.lbLowPercent.AutoSize = true;
            this.lbLowPercent.Location = new System.Drawing.Point(15, 47);
            this.lbLowPercent.Name = "lbLowPercent";
            this.lbLowPercent.Size = new System.Drawing.Size(67, 13);
            this.lbLowPercent.TabIndex = 2;
            this.lbLowPercent.Text = "Low Percent";
            this.lbLowPercent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbHighPercent
            // 
            this.lbHighPercent.AutoSize = true;
            this.lbHighPercent.Location = new System.Drawing.Point(12, 16);
            this.lbHighPercent.Name = "lbHighPercent";
            this.lbHighPercent.Size = new System.Drawing.Size(69, 13);
            this.lbHighPercent.TabIndex = 1;
            this.lbHighPercent.Text = "High Percent";
            this.lbHighPercent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // rbFixed
            // 
            this.rbFixed.AutoSize = true;
            this.rbFixed.Enabled = false;
            this.rbFixed.Location = new System.Drawing.Point(37, 186);
            this.rbFixed.Name = "rbFixed";
            this.rbFixed.Size = new System.Drawing.Size(50, 17);
            this.rbFixed.TabIndex = 0;
            this.rbFixed.TabStop = true;
            this.rbFixed.Text = "Fixed";
            this.rbFixed.UseVisualStyleBackColor = true;
            this.rbFixed.CheckedChanged += new System.EventHandler(this.rbFixed_CheckedChanged);
            // 
            // rbPercent
            // 
            this.rbPercent.AutoSize = true;
            this.rbPercent.Location = new System.Drawing.Point(37, 78);
            this.rbPercent.Name = "rbPercent";
            this.rbPercent.Size = new System.Drawing.Size(62, 17);
            this.rbPercent.TabIndex = 0;
            this.rbPercent.TabStop = true;
            this.rbPercent.Text = "Percent";
            this.rbPercent.UseVisualStyleBackColor = true;
            this.rbPercent.CheckedChanged += new System.EventHandler(this.rbPercent_CheckedChanged);
            // 
            // tabPageRegion
            // 
            this.tabPageRegion.Controls.Add(this.cbRegionShape);
            this.tabPageRegion.Controls.Add(this.lbRegionShape);
            this.tabPageRegion.Location = new System.Drawing.Point(4, 22);
            this.tabPageRegion.Name = "tabPageRegion";
            this.tabPageRegion.Size = new System.Drawing.Size(481, 336);
            this.tabPageRegion.TabIndex = 2;
            this.tabPageRegion.Text = "Region";
            this.tabPageRegion.UseVisualStyleBackColor = true;
            // 
            // cbRegionShape
            // 
            this.cbRegionShape.FormattingEnabled = true;
            this.cbRegionShape.Items.AddRange(new object[] {
            "<None = Use Entire Image>",
            "Rectangle"});
            this.cbRegionShape.Location = new System.Drawing.Point(24, 34);
            this.cbRegionShape.Name = "cbRegionShape";
            this.cbRegionShape.Size = new System.Drawing.Size(194, 21);
            this.cbRegionShape.TabIndex = 1;
            this.cbRegionShape.SelectedIndexChanged += new System.EventHandler(this.cbRegionShape_SelectedIndexChanged);
            // 
            // lbRegionShape
            // 
            this.lbRegionShape.AutoSize = true;
            this.lbRegionShape.Location = new System.Drawing.Point(21, 17);
            this.lbRegionShape.Name = "lbRegionShape";
            this.lbRegionShape.Size = new System.Drawing.Size(78, 13);
            this.lbRegionShape.TabIndex = 0;
            this.lbRegionShape.Text = "Region Shape:";
            // 
            // tabPageGraphics
            // 
            this.tabPageGraphics.Controls.Add(this.gbResults);
            this.tabPageGraphics.Location = new System.Drawing.Point(4, 22);
            this.tabPageGraphics.Name = "tabPageGraphics";
            this.tabPageGraphics.Size = new System.Drawing.Size(481, 336);
            this.tabPageGraphics.TabIndex = 3;
            this.tabPageGraphics.Text = "Graphics";
            this.tabPageGraphics.UseVisualStyleBackColor = true;
            // 
            // gbResults
            // 
            this.gbResults.Controls.Add(this.cbShowLastHistogram);
            this.gbResults.Controls.Add(this.cbShowCurrentHistogram);
            this.gbResults.Location = new System.Drawing.Point(21, 21);
            this.gbResults.Name = "gbResults";
            this.gbResults.Size = new System.Drawing.Size(440, 299);
            this.gbResults.TabIndex = 0;
            this.gbResults.TabStop = false;
            this.gbResults.Text = "Results";
            // 
            // cbShowLastHistogram
            // 
            this.cbShowLastHistogram.AutoSize = true;
            this.cbShowLastHistogram.Location = new System.Drawing.Point(28, 71);
            this.cbShowLastHistogram.Name = "cbShowLastHistogram";
            this.cbShowLastHistogram.Size = new System.Drawing.Size(138, 17);
            this.cbShowLastHistogram.TabIndex = 1;
            this.cbShowLastHistogram.Text = "Show Output Histogram";
            this.cbShowLastHistogram.UseVisualStyleBackColor = true;
            this.cbShowLastHistogram.CheckedChanged += new System.EventHandler(this.cbShowLastHistogram_CheckedChanged);
            // 
            // cbShowCurrentHistogram
            // 
            this.cbShowCurrentHistogram.AutoSize = true;
            this.cbShowCurrentHistogram.Location = new System.Drawing.Point(28, 37);
            this.cbShowCurrentHistogram.Name = "cbShowCurrentHistogram";
            this.cbShowCurrentHistogram.Size = new System.Drawing.Size(130, 17);
            this.cbShowCurrentHistogram.TabIndex = 0;
            this.cbShowCurrentHistogram.Text = "Show Input Histogram";
            this.cbShowCurrentHistogram.UseVisualStyleBackColor = true;
            this.cbShowCurrentHistogram.CheckedChanged += new System.EventHandler(this.cbShowCurrentHistogram_CheckedChanged);
            // 
            // ofdEllalinImageSourceTool
            // 
            this.ofdEllalinImageSourceTool.Filter = "VisionPro Persistence Filess (*.vpp)|*.vpp";
            this.ofdEllalinImageSourceTool.Title = "Open";
            // 
            // EllalinImageSourceEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "EllalinImageSourceEdit";
            this.Size = new System.Drawing.Size(815, 407);
            ((System.ComponentModel.ISupportInitialize)(this.sbpIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbpStatusCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbpStatusMessage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbpProcessingTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbpTotalTime)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tpgSettings.ResumeLayout(false);
            this.tpgSettings.PerformLayout();
            this.gbAcquireFromImageDatabase.ResumeLayout(false);
            this.gbAcquireFromImageDatabase.PerformLayout();
            this.gbAcquireFromMetroPro.ResumeLayout(false);
            this.gbAcquireFromMetroPro.PerformLayout();
            this.tabPageRunParams.ResumeLayout(false);
            this.gbImageScaleModes.ResumeLayout(false);
            this.gbImageScaleModes.PerformLayout();
            this.gbFixed.ResumeLayout(false);
            this.gbFixed.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHigh)).EndInit();
            this.gbPercent.ResumeLayout(false);
            this.gbPercent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLowPercent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHighPercent)).EndInit();
            this.tabPageRegion.ResumeLayout(false);
            this.tabPageRegion.PerformLayout();
            this.tabPageGraphics.ResumeLayout(false);
            this.gbResults.ResumeLayout(false);
            this.gbResults.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
