/*
 * A tool group editor control that replaces the toolbar Open action with its own file dialog and
 * loading path, and can keep up to seven loaded tool groups in memory keyed by full path. The
 * cache uses three collections kept in step: the groups, the file write times used to spot changed
 * files, and a queue giving load order so the oldest entry is evicted first.
 * EnableToolGroupCaching creates or drops these collections, so caching applies only to loads made
 * after it is enabled. Each load ends by updating the shown file name and Subject.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using Cognex.VisionPro;
using Cognex.VisionPro.ToolGroup;
using Cognex.VisionPro.Exceptions;
using Cognex.VisionPro.Implementation;
using Ellalin.Metrology.Common.Logging;
using Ellalin.Metrology.Common.DirectoryMap;

namespace Ellalin.Metrology.Vision.Cognex
{
	/// <summary>
	/// user control for EllalinToolGroup.
	/// </summary>
	public class EllalinToolGroupEdit : CogToolGroupEditV2
	{
        private static readonly ILog log =
            LogManager.GetLogger(typeof(EllalinToolGroupEdit));

		/// <summary>
		/// With seven paths cached, loading an eighth uncached path first removes the earliest
		/// loaded one and disposes it.
		/// </summary>
		private const int MaxToolGroupCacheSize = 7;

		private IContainer components;
		private OpenFileDialog ofdEllalinToolGroup;
		private bool cacheToolGroups;
		private Dictionary<string, EllalinToolGroup> toolGroupCache;
		private Dictionary<string, DateTime> toolGroupLastWriteTime;
		private Queue<string> toolGroupQueue;
		/// <summary>
		/// Set on the first eviction; the shown code never clears it, even when caching is
		/// reconfigured.
		/// </summary>
		private bool cacheToolGroupsMaxReached;

		/// <summary>
		/// Record the name of the file the FileDialogs are pointing to.
		/// </summary>
		protected string activeFile;

		#region Public interface
		/// <summary>
		/// Release unmanaged resources and optionally release managed resources
		/// </summary>
		/// <param name="disposing">Release unmanaged resources and release managed resources if set to <c>true</c>.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}

		#endregion // End Public interface

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ofdEllalinToolGroup = new OpenFileDialog();
			((ISupportInitialize)(this.sbpIcon)).BeginInit();
			((ISupportInitialize)(this.sbpStatusCode)).BeginInit();
			((ISupportInitialize)(this.sbpStatusMessage)).BeginInit();
			((ISupportInitialize)(this.sbpProcessingTime)).BeginInit();
			((ISupportInitialize)(this.sbpTotalTime)).BeginInit();
			this.tabControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();

			#region ofdEllalinToolGroup
			this.ofdEllalinToolGroup.Filter = "VisionPro Persistence Filess (*.vpp)|*.vpp";
			this.ofdEllalinToolGroup.Title = "Open";
			#endregion

			#region EllalinToolGroup

			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Name = "EllalinToolGroupEdit";
			((ISupportInitialize)(this.sbpIcon)).EndInit();
			((ISupportInitialize)(this.sbpStatusCode)).EndInit();
			((ISupportInitialize)(this.sbpStatusMessage)).EndInit();
			((ISupportInitialize)(this.sbpProcessingTime)).EndInit();
			((ISupportInitialize)(this.sbpTotalTime)).EndInit();
			this.tabControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
			#endregion

		}
		#endregion

		#region Properties and constructors

		/// <summary>
		/// constructor
		/// </summary>
		public EllalinToolGroupEdit()
		{
			this.InitializeComponent();

			activeFile = string.Empty;
		}
		/// <summary>
		/// Enable backing of loaded ToolGroup in a queue cache
		/// </summary>
		public bool EnableToolGroupCaching
		{
			get { return cacheToolGroups; }
			set { ConfigureToolGroupCaching(value); }
		}

		/// <summary>
		/// Gets or sets the subject.
		/// </summary>
		/// <value>The subject.</value>
		public new EllalinToolGroup Subject
		{
			get
			{
				return (EllalinToolGroup)base.Subject;
			}
			set
			{
				base.Subject = value;
			}
		}
		/// <summary>
		/// Gets the Filepath and Filename - Cognex default is Filepath only
		/// </summary>
		/// <value>The filename.</value>
		public string Filename
		{
			get
			{
				// Returns only the file name part, since UpdateActiveFilename strips the
				// directory.
				return activeFile;
			}
		}
        /// <summary>
        /// Extends the Cognex exposure of the ToolBar
        /// </summary>
        public ToolBar ToolBar
        {
            get
            {
                return this.tbrButtons;
            }
        }
        /// <summary>
        /// Extends the Cognex exposure of the StatusBar
        /// </summary>
        public StatusBar StatusBar
        {
            get { return this.sbrStatus; }
        }

		#endregion

		/// <summary>
		/// button click handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        protected override void tbrButtons_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			// Only the Open button is handled here; all other buttons go to the base handler.
			string tag = (string)e.Button.Tag;
			if (tag.Equals("Open"))
			{
				OpenEllalinToolGroup();
				return;
			}

			base.tbrButtons_ButtonClick(sender, e);
		}
		/// <summary>
		/// Indicates whether the ToolGroup cache has reached the maximum.
		/// </summary>
		/// <value>
		/// <c>true</c> if [is tool group caching max]; otherwise, <c>false</c>.
		/// </value>
		public bool IsToolGroupCachingMax
		{
			get
			{
				return cacheToolGroupsMaxReached;
			}
		}
		/// <summary>
		/// Handles the <see cref="E:FilenameChanged" /> event.
		/// </summary>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected override void OnFilenameChanged(EventArgs e)
		{
			// activeFile is updated before the notification is passed on, so handlers see the new
			// Filename.
			UpdateActiveFilename(base.Filename);
			base.OnFilenameChanged(e);
		}
		/// <summary>
		/// Handles the <see cref="E:ResetClick" /> event.
		/// </summary>
		/// <remarks>Trap to ensure no exit on error</remarks>
        protected override void OnResetClick()
        {
            try
            {
                // An ApplicationException from the base reset is shown as a message box instead of
                // propagating out of the click.
                base.OnResetClick();
            }
            catch (ApplicationException)
            {
                MessageBox.Show("Tool does not support reset from template.", "Error");
            }
        }

		/// <summary>
		/// Open tool group file
		/// </summary>
		public void OpenEllalinToolGroup()
		{
            // The working directory is saved so it can be restored after the dialog returns OK,
            // before the file is loaded.
            string originalDirectory = Directory.GetCurrentDirectory();
            
            try
            {
                // A PathObjectException leaves the dialog's initial directory unchanged.
                ofdEllalinToolGroup.InitialDirectory = PathManager.GetManager().GetInitialOpenPath("VisionPro Persistance", -1);
            }
            catch (PathObjectException) { }
            
            if (ofdEllalinToolGroup.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Remembers the chosen file's directory as the primary open path unless that
                    // path is static; failures are ignored.
                    if (!PathManager.GetManager().IsPrimaryOpenPathStatic("VisionPro Persistance"))
                        PathManager.GetManager().SetPrimaryOpenPath("VisionPro Persistance", Path.GetDirectoryName(ofdEllalinToolGroup.FileName));
                }
                catch (PathObjectException) { }
                Directory.SetCurrentDirectory(originalDirectory);
				LoadEllalinToolGroup(ofdEllalinToolGroup.FileName);
			}
		}
		/// <summary>
		/// Save tool group
		/// </summary>
		public void SaveEllalinToolGroup()
		{
			this.OnSaveClick();
		}

		/// <summary>
		/// Save the loaded tool as a new tool
		/// </summary>
		public void SaveAsEllalinToolGroup()
		{
			this.OnSaveAsClick();
		}
		/// <summary>
		/// Loads a tool group from the specified filepath.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <param name="showMessageOnError">if set to <c>true</c> [show message on error].</param>
		public void LoadEllalinToolGroup(string path, bool showMessageOnError)
		{
			EllalinToolGroup toolGroup = null;
			// Both loads share the error handling below.
			try
			{
				// Cache hit: the file's current write time decides between the cached instance and
				// a fresh load that replaces it.
				if (cacheToolGroups && toolGroupCache.ContainsKey(path))
				{
					FileInfo fi = new FileInfo(path);
					// Any difference counts, so a file set back to an older time is also reloaded.
					if (toolGroupLastWriteTime[path] != fi.LastWriteTime)
					{
						// File is different, reload.
						toolGroup = EllalinToolGroup.LoadTool(path);
						ReCacheToolGroup(path, toolGroup);
					}
					else
					{
						// File is the same; use it.
						toolGroup = toolGroupCache[path];
					}
				}
				else
				{
					// Cache miss with a full queue: the oldest path is evicted before loading, so
					// it is gone even if the load below fails.
					if (cacheToolGroups && toolGroupQueue.Count == MaxToolGroupCacheSize)
					{
						cacheToolGroupsMaxReached = true;
						string pathToDispose = toolGroupQueue.Dequeue();
						// The displayed group stays usable until another replaces it.
						if (toolGroupCache[pathToDispose] != Subject)
							toolGroupCache[pathToDispose].Dispose();
						toolGroupCache.Remove(pathToDispose);
						toolGroupLastWriteTime.Remove(pathToDispose);
					}
					toolGroup = EllalinToolGroup.LoadTool(path);
				}
			}
			catch (InvalidOperationException ex)
			{
				// When showMessageOnError is true, a failed load shows a message and leaves the
				// display unchanged; otherwise the exception goes to the caller.
				if (showMessageOnError)
				{
					MessageBox.Show("Unable to load tool group.", "Error");
					return;
				}
				throw ex;
			}

			if (cacheToolGroups)
			{
				// CacheToolGroup ignores a key already present, so a cached or reloaded group is
				// not queued twice.
				CacheToolGroup(path, toolGroup);
			}

			// Load the tool group into the display
			// trigger filename change notification
            UpdateActiveFilename(path);
            // The filename notification goes out before Subject changes, and the group's Name is
            // set to the full path.
            base.OnFilenameChanged(new EventArgs());
			toolGroup.Name = path;
			this.Subject = toolGroup;
		}

		private void UpdateActiveFilename(string path)
		{
			// Save off the file name - for helpfile reference
			activeFile = Path.GetFileName(path);
		}

		/// <summary>
		/// Loads a tool group from the specified filepath.
		/// </summary>
		/// <param name="path"></param>
		public void LoadEllalinToolGroup(string path)
		{
			LoadEllalinToolGroup(path, true);
		}

		private void ConfigureToolGroupCaching(bool enable)
		{
			// The groups cached so far are released; the displayed one stays usable.
			if (toolGroupCache != null)
			{
				foreach (EllalinToolGroup cachedToolGroup in toolGroupCache.Values)
				{
					// Every cached group except the shown Subject is disposed and the collections
					// are recreated empty, so enabling again while already enabled also empties
					// the cache.
					if (cachedToolGroup != Subject)
						cachedToolGroup.Dispose();
				}
			}
			cacheToolGroups = enable;
			if (cacheToolGroups)
			{
				toolGroupCache = new Dictionary<string, EllalinToolGroup>(MaxToolGroupCacheSize);
				toolGroupQueue = new Queue<string>(MaxToolGroupCacheSize);
				toolGroupLastWriteTime = new Dictionary<string, DateTime>(MaxToolGroupCacheSize);
			}
			else
			{
				// Don't autoclear here, since that would generate loading of an unwanted toolgroup.
				toolGroupCache = null;
				toolGroupQueue = null;
				toolGroupLastWriteTime = null;
			}
		}

		private void CacheToolGroup(string key, EllalinToolGroup toolGroup)
		{
			if (!cacheToolGroups)
			{
				return;
			}

			if (key == null)
			{
				throw new ArgumentNullException("key");
			}
			else if (toolGroup == null)
			{
				throw new ArgumentNullException("toolGroup");
			}

			if (toolGroupCache.ContainsKey(key))
			{
				return;
			}
			// All three collections gain the key together, so later eviction and timestamp checks
			// find it.
			toolGroupQueue.Enqueue(key);
			toolGroupCache.Add(key, toolGroup);
			FileInfo fi = new FileInfo(key);
			toolGroupLastWriteTime.Add(key, fi.LastWriteTime);
		}

		private void ReCacheToolGroup(string key, EllalinToolGroup toolGroup)
		{
			if (!cacheToolGroups)
			{
				return;
			}

			if (key == null)
			{
				throw new ArgumentNullException("key");
			}
			else if (toolGroup == null)
			{
				throw new ArgumentNullException("toolGroup");
			}

			// The old instance is disposed before replacement; the key keeps its queue position,
			// so a reload does not postpone its eviction.
			toolGroupCache[key].Dispose();
			toolGroupCache[key] = toolGroup;
			FileInfo fi = new FileInfo(key);
			toolGroupLastWriteTime[key] = fi.LastWriteTime;
		}

		/// <summary>
		/// Shows the help for the edit control.
		/// </summary>
		public void ShowHelp()
		{
			base.ShowHelp((string)null, (string)null);
		}
	}
}
