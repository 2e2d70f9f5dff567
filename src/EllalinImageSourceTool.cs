/*
 * A VisionPro tool that obtains an 8-bit grey image, either by running an embedded image file tool
 * or from the image source selected in an attached provider, and publishes it as the output image.
 * InternalRun picks the path from RunParams.SourceMode. The provider path also scales the image
 * with this tool's scaling parameters and Region. Run records always hold the input or output
 * image, with a histogram and region added according to the record-enable flags. The provider is
 * not serialized or cloned, so a loaded or cloned tool needs a provider assigned again before
 * provider mode can run. Choosing an index in SourceParams forwards that choice to the provider.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Runtime.Serialization;
using Cognex.VisionPro;
using Cognex.VisionPro.Exceptions;
using Cognex.VisionPro.ImageFile;
using Cognex.VisionPro.ImageProcessing;
using Cognex.VisionPro.Implementation;
using Ellalin.Metrology.Vision.Interfaces;

namespace Ellalin.Metrology.Vision.Cognex
{
	/// <summary>
	/// Specifies which records the <see cref="EllalinImageSourceTool"/> generates for the current run record.
	/// </summary>
	[Flags]
	public enum EllalinImageSourceCurrentRecordConstants
	{
		/// <summary>
		/// No records will be cached.
		/// </summary>
		None = 0,

		/// <summary>
		/// Automatically, the tool will cache an input preview image for display in the GUI. Additionally, this constant allows the input image to be cached.
		/// </summary>
		InputImage = 0x2,

		/// <summary>
		/// Automatically, the tool will cache an input histogram for display in the GUI. Additionally, this constant allows the current region to be cached.
		/// </summary>
		Histogram = 4,

		/// <summary>
		/// This constant allows the current region to be cached.
		/// </summary>
		Region = 0x8,

		/// <summary>
		/// Cache all records.
		/// </summary>
		All = InputImage | Histogram | Region
	}

	/// <summary>
	/// Specifies which records the <see cref="EllalinImageSourceTool"/> generates for the last run record.
	/// </summary>
	[Flags]
	public enum EllalinImageSourceLastRunRecordConstants
	{
		/// <summary>
		/// No records will be cached.
		/// </summary>
		None = 0,

		/// <summary>
		/// Automatically, the tool will cache an output image for display in the GUI.
		/// </summary>
		OutputImage = 0x1,

		/// <summary>
		/// Automatically, the tool will cache a histogram for display in the GUI. 
		/// </summary>
		Histogram = 4,
		
		/// <summary>
		/// Cache all records.
		/// </summary>
		All = OutputImage | Histogram
	}

	/// <summary>
	/// EllalinImageSourceTool is a tool for allowing the user to pick from multiple image source types for analysis.
	/// It previously supported just a single image type (ImageFileTool), but as source types increase, multiple types
	/// is becoming necessary.
	/// </summary>
	// Output image shown in control 0 by default
	[global::Cognex.VisionPro.Implementation.CogDefaultToolOutputTerminalAttribute(0, "OutputImage", "OutputImage")]
	[Serializable()]
	[Editor(typeof(EllalinImageSourceEdit), typeof(System.Windows.Forms.Control))]
	public class EllalinImageSourceTool : CogToolBase
	{
		#region Members
		/// <summary>
		/// Base for the public state flags: each Sf constant is this value shifted one more bit,
		/// giving 32, 64, 128, 256 and 512, with SfNextSf at 1024 for derived classes; the private
		/// record-request flags use bits 1 and 2.
		/// </summary>
		private const long Sf0 = 32;
		/// <summary>
		/// State flag requesting a new current record
		/// </summary>
		private const long CurrentRecordChanged = 1;
		/// <summary>
		/// State flag requesting a new last run record
		/// </summary>
		private const long LastRunRecordChanged = 2;
		/// <summary>
		/// Output state flag indicating the InputImage state
		/// </summary>
		public const long SfInputImage = Sf0;
		/// <summary>
		/// Output state flag indicating the OutputImage state
		/// </summary>
		public const long SfOutputImage = Sf0 << 1;
		/// <summary>
		/// Output state flag indicating a change to the CurrentRecordEnable property
		/// </summary>
		public const long SfCurrentRecordEnable = Sf0 << 2;
		/// <summary>
		/// Output state flag indicating a change to the LastRunRecordEnable property
		/// </summary>
		public const long SfLastRunRecordEnable = Sf0 << 3;
		/// <summary>
		/// Output state flag indicating a change to the Region property
		/// </summary>
		public const long SfRegion = Sf0 << 4;
		/// <summary>
		/// Next available output state flag for derived classes
		/// </summary>
		public const long SfNextSf = Sf0 << 5;

		/// <summary>
		/// Specify the event handler for the ImageSourceProviderChanged event.
		/// </summary>
		public event EventHandler<EllalinImageSourceToolEventArgs> ImageSourceProviderChanged;

		/// <summary>
		/// Created once by AttachToEvents and reused, so the same delegate instance is added to and
		/// removed from SourceParams.SelectedIndexChanged.
		/// </summary>
		private EventHandler selectedImageSourceChangedHandler;

		#region Serialized Members

		// The input image should not be serialized because, regardless of the option set,
		// we don't want to save options, and thus end up wasting file space by
		// redundantly saving the input image.  It is passed to the tool during
		// run time.  We want to be able to save the output image, because
		// it would be overwritten during run time anyway and it is not
		// passed to the tool during run time.
		[CogSerializationOptions(CogSerializationOptionsConstants.InputImages)]
		private CogImage8Grey inputImage;

		/// <summary>
		/// Saved only when the serialization options include output images; in the copy constructor
		/// it may end up as the same instance as inputImage.
		/// </summary>
		[CogSerializationOptions(CogSerializationOptionsConstants.OutputImages)]
		private CogImage8Grey outputImage;

		/// <summary>
		/// Excluded from serialization, so it is null after loading; the deserialization
		/// constructor moves provider mode back to image file mode for that reason.
		/// </summary>
		[NonSerialized]
		private IEllalinImageSourceProvider imageSourceProvider;

		/// <summary>
		/// Holds SourceMode, SourceParams, ScalingParams and the image file tool; after
		/// construction it is replaced only through RunParams, so the selection handler moves with
		/// it.
		/// </summary>
		private EllalinImageSource imageSource;

		/// <summary>
		/// Created on the first histogram request and then reused for both current and last run
		/// records.
		/// </summary>
		private CogHistogramTool histogramTool;

		/// <summary>
		/// Shared by the current-record region graphic, the histogram and, in provider mode, the
		/// scaling of the output image.
		/// </summary>
		private ICogRegion region;
		
		#endregion // end Serialized Members
		#endregion // end Members

		#region Constructors
		/// <summary>
		/// Construct a new EllalinImageSourceTool with default values.
		/// </summary>
		public EllalinImageSourceTool()
			: base()
		{
			// Defaults put only the input image in the current record and only the output image in
			// the last run record; AttachToEvents must follow creating imageSource since it
			// subscribes to its SourceParams.
			imageSource = new EllalinImageSource();
			CurrentRecordEnable_ = (int)EllalinImageSourceCurrentRecordConstants.InputImage;
			LastRunRecordEnable_ = (int)EllalinImageSourceLastRunRecordConstants.OutputImage;
			AttachToEvents();
		}

		/// <summary>
		/// Load a previously saved EllalinImageSourceTool object from the specified file.
		/// </summary>
		/// <param name="path">Path name of the saved EllalinImageSourceTool object to load.</param>
		/// <returns>The loaded EllalinImageSourceTool object.</returns>
		public static EllalinImageSourceTool LoadTool(string path)
		{
			// A null or empty path is rejected before any file access.
			if (string.IsNullOrEmpty(path))
				throw new System.ArgumentException("path");

			EllalinImageSourceTool retVal = null;
			try
			{
				// The binary formatter is tried first; a SerializationException falls through to a
				// SOAP attempt, while any other failure, or a failed SOAP attempt, is wrapped in
				// InvalidOperationException with the original as inner exception.
				retVal = (EllalinImageSourceTool)CogSerializer.LoadObjectFromFile(path, typeof(System.Runtime.Serialization.Formatters.Binary.BinaryFormatter), CogSerializationOptionsConstants.All);
			}
			catch (SerializationException)
			{
				// Load tool file (.ZIMGSRCT file) failed as a binary stream; 
				// try as a SOAP stream.
				try
				{
					retVal = (EllalinImageSourceTool)CogSerializer.LoadObjectFromFile(path, typeof(System.Runtime.Serialization.Formatters.Soap.SoapFormatter), CogSerializationOptionsConstants.All);
				}
				catch (Exception e)
				{
					throw new System.InvalidOperationException("Could not load EllalinImageSourceTool", e);
				}
			}
			catch (Exception e)
			{
				throw new System.InvalidOperationException("Could not load EllalinImageSourceTool", e);
			}
			return retVal;
		}

		private void AttachToEvents()
		{
			if (selectedImageSourceChangedHandler == null)
			{
				selectedImageSourceChangedHandler = new EventHandler(SourceParams_SelectedIndexChanged);
			}
			imageSource.SourceParams.SelectedIndexChanged += selectedImageSourceChangedHandler;
		}

		private void DetachFromEvents()
		{
			// Must run before imageSource is replaced, otherwise the old SourceParams would keep
			// calling SourceParams_SelectedIndexChanged on this tool.
			imageSource.SourceParams.SelectedIndexChanged -= selectedImageSourceChangedHandler;
		}

		private void SourceParams_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Without a provider the selection is only stored in SourceParams; with one, an index
			// at or beyond ImageSources.Count is ignored, so index 3 with three sources leaves the
			// provider's selection unchanged.
			if (imageSourceProvider != null)
			{
				if (imageSource.SourceParams.SelectedIndex < imageSourceProvider.ImageSources.Count)
				{
					imageSourceProvider.SelectedImageSource = imageSourceProvider.ImageSources[imageSource.SourceParams.SelectedIndex];
				}
			}
		}

		/// <summary>
		/// Construct a new EllalinImageSourceTool from an existing EllalinImageSourceTool.
		/// </summary>
		/// <param name="other">EllalinImageSourceTool to use to construct new EllalinImageSourceTool.</param>
		public EllalinImageSourceTool(EllalinImageSourceTool other)
			: base(other)
		{
			//Input image
			if (other.inputImage != null)
			{
				// Images are copied, so the clone and the original can run independently.
				inputImage = other.inputImage.Copy();
			}

			//Output image
			if (other.outputImage != null)
			{
				// If the original shared one instance for input and output, the clone shares its
				// single copy too instead of holding two copies.
				if (ReferenceEquals(other.inputImage, other.outputImage))
				{
					//If output image and input image point to the same
					//instance, leave it that way.
					outputImage = inputImage;
				}
				else
				{
					outputImage = other.outputImage.Copy();
				}
			}

			//Image source
			if (other.imageSource != null)
			{
				imageSource = new EllalinImageSource(other.imageSource);
			}

			//Region
			if (other.region != null)
			{
				// The cast to ICloneable throws for a region type that does not implement it.
				region = (ICogRegion)((ICloneable)other.region).Clone();
			}
			// The provider and histogram tool are not carried over, so the clone starts without a
			// provider; the subscription goes to the clone's own imageSource.
			AttachToEvents();
		}

		/// <summary>
		/// Construct a new EllalinImageSourceTool from serialized data.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public EllalinImageSourceTool(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// The provider field is not serialized and is null here, so provider mode falls back
			// to image file mode; assigning ImageSourceProvider later switches it back.
			if (imageSource.SourceMode == EllalinImageSourceModes.ImageSourceProvider)
			{
				imageSource.SourceMode = EllalinImageSourceModes.ImageFile;
			}

			// Need to re-hook up the ImageFileTool.  Don't serialize full tool, since
			// it takes up file space, and is duplicative the of imageFile tool info that is serialized.
			if (RunParams.ImageFileTool == null)
			{
				// InternalRunImageFile calls Run on this tool, so a missing one is recreated
				// empty.
				RunParams.ImageFileTool = new CogImageFileTool();
			}
			AttachToEvents();
		}
		#endregion // end Constructors


		#region Properties
		/// <summary>
		/// Preliminary input image used to setup the ImageSourceProvider
		/// </summary>
		internal CogImage8Grey InputImage
		{
			get { return inputImage; }
			set
			{
				// Reference comparison: assigning the same instance again raises no change event,
				// while a different instance requests a new current record with SfInputImage.
				if (!ReferenceEquals(inputImage, value))
				{
					inputImage = value;
					OnChanged(CurrentRecordChanged | SfInputImage);
				}
			}
		}

		/// <summary>
		/// Image produced as a result of the ImageSourceProvider
		/// </summary>
		public CogImage8Grey OutputImage
		{
			get { return outputImage; }
		}

		/// <summary>
		/// Provider for various image sources.  Drives the selection of image sources for runtime purposes.
		/// Not serializable, since the provider holds a reference up the chain to the top toolblock, and
		/// we don't want to serialize the toolblock from here on down.
		/// </summary>
		public IEllalinImageSourceProvider ImageSourceProvider
		{
			get { return imageSourceProvider; }
			set 
			{ 
				imageSourceProvider = value; 
				// Clearing the provider forces image file mode; assigning one switches to provider
				// mode and reselects the source stored in SourceParams when it lies in 0 to
				// Count-1, for example index 1 of three sources selects the second.
				if (imageSourceProvider == null)
				{
					imageSource.SourceMode = EllalinImageSourceModes.ImageFile;
				}
				else
				{
					// reconnect to the original index
					int sourceIndex = imageSource.SourceParams.SelectedIndex;
					imageSource.SourceMode = EllalinImageSourceModes.ImageSourceProvider;
					if (sourceIndex >= 0)
					{
						if(sourceIndex < imageSourceProvider.ImageSources.Count)
						{
							ImageSourceProvider.SelectedImageSource = imageSourceProvider.ImageSources[sourceIndex];
						}
					}
				}
				
				// Notify the framework that the ImageSourceProvider has changed.  We don't want to get
				// the UI involved in a toolblock's problems, and since this type of tool triggers the
				// sending of a new toolblock, the UI doesn't really need this information anyway.
				OnImageSourceProviderChanged(new EllalinImageSourceToolEventArgs());
			}
		}

		/// <summary>
		/// Persistent parameters for the image source.
		/// </summary>
		public EllalinImageSource RunParams
		{
			get { return imageSource; }
			set 
			{
				// Unsubscribe from the old source's SourceParams before swapping and subscribe to
				// the new one after, so only the current source drives the provider selection.
				DetachFromEvents();
				imageSource = value;
				AttachToEvents();
			}
		}

		/// <summary>
		/// Specifies whether or not to enable add the input image to the current record.
		/// The property can be set to an OR'ed combination of the
		/// <see cref="EllalinImageSourceCurrentRecordConstants"/>.
		/// </summary>
		public EllalinImageSourceCurrentRecordConstants CurrentRecordEnable
		{
			get { return (EllalinImageSourceCurrentRecordConstants)CurrentRecordEnable_; }
			set
			{
				// The flags are kept in CurrentRecordEnable_ as an int and read back by casting;
				// every assignment, even of an unchanged value, requests a new current record.
				CurrentRecordEnable_ = (int)value;
				OnChanged(new CogChangedEventArgs(CurrentRecordChanged | EllalinImageSourceTool.SfCurrentRecordEnable));
			}
		}

		/// <summary>
		/// Specifies whether or not to add the output image to the last run record.
		/// The property can be set to an OR'ed combination of the
		/// <see cref="EllalinImageSourceLastRunRecordConstants"/>.
		/// </summary>
		public EllalinImageSourceLastRunRecordConstants LastRunRecordEnable
		{
			get { return (EllalinImageSourceLastRunRecordConstants)LastRunRecordEnable_; }
			set
			{
				LastRunRecordEnable_ = (int)value;
				OnChanged(new CogChangedEventArgs(LastRunRecordChanged | EllalinImageSourceTool.SfLastRunRecordEnable));
			}
		}

		/// <summary>
		/// Specifies the region of interest used for the histogram and the scaling of the image.
		/// </summary>
		public ICogRegion Region
		{
			get { return region; }
			set
			{
				region = value;
				// Only a new current record is requested; the last run record and output image
				// keep the previous region until the next run.
				OnChanged(new CogChangedEventArgs(CurrentRecordChanged | EllalinImageSourceTool.SfRegion));
			}
		}

		#endregion // End Properties

		#region Private functions

		private void CreateHistogramTool()
		{
			if (histogramTool == null)
			{
				histogramTool = new CogHistogramTool();
			}
		}
		/// <summary>
		/// Raises the <see cref="E:ImageSourceProviderChanged" /> event.
		/// </summary>
		/// <param name="e">The <see cref="EllalinImageSourceToolEventArgs"/> instance containing the event data.</param>
		protected virtual void OnImageSourceProviderChanged(EllalinImageSourceToolEventArgs e)
		{
			if (ImageSourceProviderChanged != null)
			{
				ImageSourceProviderChanged(this, e);
			}
		}

		#endregion // End Private functions

		#region Public functions

		#region ICloneable Members

		/// <summary>
		/// Returns a copy of this.
		/// </summary>
		/// <returns>Copy</returns>
		/// <remarks>Returns a deep copy of this tool</remarks>
		protected override object Clone()
		{
			return new EllalinImageSourceTool(this);
		}
		#endregion

		#region Run Record Generation
		/// <summary>
		/// Creates the Current Input record. The types of SubRecords of the CurrentRecord are defined by the
		/// CurrentRecordEnable.
		/// </summary>
		/// <param name="newRecord"></param>
		/// <param name="currentRecordEnable"></param>
		protected override void InternalCreateCurrentRecord(ICogRecord newRecord, int currentRecordEnable)
		{
			// The input image record is added whatever the flags are, and holds null before the
			// first run.
			newRecord.SubRecords.Add(new CogRecord(
				"InputImage",
				typeof(CogImage8Grey), 
				CogRecordUsageConstants.Diagnostic, 
				false, 
				inputImage, 
				"InputImage"));

			// Optional records follow the CurrentRecordEnable property.
			AddOptionalRecordsToCurrentRecord(newRecord, this.CurrentRecordEnable);
		}

		private void AddOptionalRecordsToCurrentRecord(ICogRecord newRecord, EllalinImageSourceCurrentRecordConstants currentRecordEnable)
		{
			// Histogram bit (4): runs the histogram tool on the input image over Region and adds
			// its Histogram subrecord; with the default InputImage-only setting (2), 2 & 4 is 0,
			// so nothing is added.
			if ((currentRecordEnable & EllalinImageSourceCurrentRecordConstants.Histogram) > 0)
			{
				ICogRecord histRecord = GetHistogramRecordFromHistogramTool(inputImage);
				if (histRecord != null)
				{
					newRecord.SubRecords.Add(histRecord);
				}
			}

			// Region bit (8): the region graphic is nested under the InputImage subrecord so it is
			// drawn over that image; for example InputImage | Region is 10, and 10 & 8 is 8.
			if ((currentRecordEnable & EllalinImageSourceCurrentRecordConstants.Region) > 0)
			{
				ICogRecord regionTo = CognexUtilities.TraverseSubRecords(newRecord, "InputImage");
				if (regionTo != null)
				{
					regionTo.SubRecords.Add(new CogRecord(
						"Region", 
						typeof(ICogGraphicInteractive), 
						CogRecordUsageConstants.Result, 
						false, 
						region, 
					"Region"));
				}
			}
		}

		private ICogRecord GetHistogramRecordFromHistogramTool(ICogImage image)
		{
			// The histogram reflects the image passed in and the current Region; callers skip the
			// result when no Histogram subrecord is returned.
			CreateHistogramTool();
			histogramTool.InputImage = image;
			histogramTool.Region = region;
			histogramTool.Run();
			ICogRecord histogramRecord = histogramTool.CreateLastRunRecord();
			return CognexUtilities.TraverseSubRecords(histogramRecord, "Histogram");
		}

		/// <summary>
		/// Creates the Last Run Output Record. The types of SubRecords of the LastRunRecord are defined by the
		/// LastRunRecordEnable.
		/// </summary>
		/// <param name="newRecord"></param>
		/// <param name="lastRunRecordEnable"></param>
		/// <param name="lastRunRecordDiagEnable"></param>
		protected override void InternalCreateLastRunRecord(ICogRecord newRecord, int lastRunRecordEnable, int lastRunRecordDiagEnable)
		{
			// The output image record is always added, flagged as both result and diagnostic, and
			// holds null until a successful run.
			newRecord.SubRecords.Add(new CogRecord(
				"OutputImage",
				typeof(CogImage8Grey), 
				CogRecordUsageConstants.Result | CogRecordUsageConstants.Diagnostic, 
				false, 
				outputImage, 
				"OutputImage"));

			AddOptionalRecordsToLastRunRecord(newRecord, this.LastRunRecordEnable);
		}

		private void AddOptionalRecordsToLastRunRecord(ICogRecord newRecord, EllalinImageSourceLastRunRecordConstants lastRunRecordEnable)
		{
			// The default LastRunRecordEnable is OutputImage (1), and 1 & 4 is 0, so no histogram
			// is computed unless the Histogram bit is set.
			if ((lastRunRecordEnable & EllalinImageSourceLastRunRecordConstants.Histogram) > 0)
			{
				ICogRecord histRecord = GetHistogramRecordFromHistogramTool(outputImage);
				if (histRecord != null)
				{
					newRecord.SubRecords.Add(histRecord);
				}
			}
		}
		#endregion // end Run Record Generation

		#region Runtime

		/// <summary>
		/// Overrides the CogToolBase InternalRun function.
		/// </summary>
		/// <param name="message"></param>
		/// <returns></returns>
		protected override CogToolResultConstants InternalRun(ref string message)
		{
			// Both run branches return true or throw, so Error is returned only when SourceMode is
			// none of the handled modes.
			bool foundImage = false;

			// NoInputImage mode fails the run with an exception rather than an Error result.
			if (imageSource.SourceMode == EllalinImageSourceModes.NoInputImage)
			{
				throw new CogOperatorNoInputImageException();
			}

			// Using the mode that was set, go get the actual input image
			if (imageSource.SourceMode == EllalinImageSourceModes.ImageSourceProvider)
			{
				foundImage = InternalRunImageSourceProvider();
			}
			else if (imageSource.SourceMode == EllalinImageSourceModes.ImageFile)
			{
				foundImage = InternalRunImageFile();
			}

			#region Result handling

			if (foundImage)
			{
				// The InputImage setter has already requested a new current record; this requests
				// the last run record for the new output.
				OnChanged(LastRunRecordChanged | EllalinImageSourceTool.SfOutputImage);
				return CogToolResultConstants.Accept;
			}
			else
			{
				return CogToolResultConstants.Error;
			}

			#endregion
		}

		/// <summary>
		/// Runs the embedded image file tool and takes its output as the input image; the cast
		/// throws InvalidCastException if that output is not an 8-bit grey image, and a null output
		/// throws CogOperatorNoInputImageException.
		/// </summary>
		private bool InternalRunImageFile()
		{
			// Get the image from the image file tool
			imageSource.ImageFileTool.Run();
			// We should have an image result now
			InputImage = (CogImage8Grey)imageSource.ImageFileTool.OutputImage;
			if (inputImage == null)
			{
				throw new CogOperatorNoInputImageException();
			}
			// The output is a separate copy, so later changes to one image do not reach the other.
			outputImage = inputImage.Copy();
			return true;
		}

		private bool InternalRunImageSourceProvider()
		{
			// The provider null check comes first, so the raw image is queried only when a
			// provider exists; a raw image that is missing or not allocated fails the run.
			if (ImageSourceProvider == null || imageSourceProvider.SelectedImageSource.RawImage() == null || imageSourceProvider.SelectedImageSource.RawImage().Allocated == false)
			{
				throw new CogOperatorNoInputImageException();
			}
			ImageSourceProvider.SelectedImageSource.ScalingParams.Region = null;
			// The input image is a copy, so the provider's raw image is not held in this tool's
			// records.
			InputImage = imageSourceProvider.SelectedImageSource.RawImage().Copy();

			// Get the image from the selected provider image source
			// Scaling parms must be set in the selected source, since the provider may reside in a toolblock on another machine,
			// and it must be able to access the scaling parameters with no outside access.
			imageSourceProvider.SelectedImageSource.ScalingParams = imageSource.ScalingParams;
			// Region is applied after this tool's scaling parameters are handed to the selected
			// source, so the scaled output uses this tool's settings and Region.
			ImageSourceProvider.SelectedImageSource.ScalingParams.Region = region;
			// Here the output comes from the selected source's scaling, unlike image file mode,
			// where it is a plain copy of the input.
			outputImage = imageSourceProvider.SelectedImageSource.ScaledImage();
			return true;
		}
		#endregion // end Runtime

		#endregion // end Public functions
	}
}
