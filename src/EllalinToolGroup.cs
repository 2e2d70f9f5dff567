/*
 * Extends CogToolGroup so that the group keeps two string collections, resultKeys and inputKeys,
 * which mirror the paths of its output and input terminals, and raises events when a path appears
 * or disappears. Every constructor binds to the Tools collection and to UserData.Changed. A user
 * data change triggers a resync that compares the current terminal paths with the stored keys,
 * adding new keys before removing stale ones. Insertions and removals of EllalinImageSourceTool
 * items are forwarded as ToolAdded and ToolRemoved. Result keys are read back as values through
 * GetOutputTerminalValue to build the result sub-records of run and results records.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Reflection;
using System.Runtime.Serialization;
using Cognex.VisionPro;
using Cognex.VisionPro.Implementation;
using Cognex.VisionPro.Implementation.Internal;
using Cognex.VisionPro.ToolGroup;

namespace Ellalin.Metrology.Vision.Cognex
{
    [Serializable()]
    [Editor(typeof(EllalinToolGroupEdit), typeof(System.Windows.Forms.Control))]
    public class EllalinToolGroup : CogToolGroup
    {
        #region Constructors

        /// <summary>
        /// A group built this way always starts with one new EllalinImageSourceTool.
        /// </summary>
        public EllalinToolGroup()
            : this(new EllalinImageSourceTool())
        {
        }

        public EllalinToolGroup(EllalinImageSourceTool imageSource)
            : base()
        {
            // The key collections are created before binding, because UserData_Changed reads and
            // writes them whenever the group's user data changes.
            InitializeComponent();

            resultKeys = new StringCollection();
            inputKeys = new StringCollection();

            // Binding happens before the source tool is added, so its insertion already passes
            // through Tools_InsertedItem and OnToolInserted.
            this.BindToToolsEvents();

            // The output terminal is set on the source tool, not on the group, and marks the
            // tool's OutputImage member as an output before the tool joins the group.
            string terminal = CogToolTerminals.FormatTerminal("OutputImage", "OutputImage");
            CogToolTerminals.SetToolOutputTerminals(imageSource, new string[] { terminal });
            this.Tools.Add(imageSource);
        }

        public EllalinToolGroup(EllalinToolGroup otherTool) 
            : base(otherTool)
        {
            // The keys are not taken from otherTool; they start empty and are rebuilt from this
            // group's own terminals by the UserData_Changed call below.
            InitializeComponent();

            resultKeys = new StringCollection();
            inputKeys = new StringCollection();

            // Events are bound before the manual resync, so later user data changes keep the keys
            // current.
            BindToToolsEvents();
            // The copied terminals give the keys.
            UserData_Changed(this, null);
        }

        /// <summary>
        /// Key fields may come back null from the stream, so each missing collection is created
        /// empty; no resync happens here, so the keys are rebuilt only on the next user data
        /// change.
        /// </summary>
        public EllalinToolGroup(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (resultKeys == null)
                resultKeys = new StringCollection();
            if (inputKeys == null)
                inputKeys = new StringCollection();

            this.BindToToolsEvents();
        }

        #endregion

        #region Events

        /// <summary>
        /// A tool has been added.
        /// </summary>
        public event EventHandler<EllalinToolGroupEventArgs<CogToolBase>> ToolAdded;

        /// <summary>
        /// A tool has been resmoved.
        /// </summary>
        public event EventHandler<EllalinToolGroupEventArgs<CogToolBase>> ToolRemoved;

        /// <summary>
        /// Consumer Tools may now consume this result.
        /// </summary>
        public event EventHandler<EllalinToolGroupEventArgs<string>> ResultAdded;

        /// <summary>
        /// Consumer tools may no longer consume this result.
        /// </summary>
        public event EventHandler<EllalinToolGroupEventArgs<string>> ResultRemoved;

        /// <summary>
        /// New input added.
        /// </summary>
        public event EventHandler<EllalinToolGroupEventArgs<string>> InputAdded;

        /// <summary>
        /// Input removed (deleted/unused)
        /// </summary>
        public event EventHandler<EllalinToolGroupEventArgs<string>> InputRemoved;

        #endregion

        #region Public Methods

        /// <summary>
        /// Load a EllalinToolGroup from a file.
        /// </summary>
        /// <param name="path">A valid path to a EllalinToolGroup file.</param>
        /// <returns>A valid EllalinToolGroup nor null if load failed.</returns>
        public static EllalinToolGroup LoadTool(string path)
        {
            // Every failure path below throws, so a failed load never reaches the return with this
            // initial null.
            EllalinToolGroup toolGroup = null;

            try
            {
                // The file is first read with the binary formatter. Only a SerializationException
                // from that attempt leads to a retry with the SOAP formatter.
                toolGroup =
                    (EllalinToolGroup)CogSerializer.LoadObjectFromFile(
                    path, typeof(System.Runtime.Serialization.Formatters.Binary.BinaryFormatter),
                        CogSerializationOptionsConstants.Minimum);
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                try
                {
                    toolGroup =
                        (EllalinToolGroup)CogSerializer.LoadObjectFromFile(
                        path, typeof(System.Runtime.Serialization.Formatters.Soap.SoapFormatter),
                            CogSerializationOptionsConstants.Minimum);
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException("Could not load EllalinToolGroup", ex);
                }
            }
            catch (Exception ex)
            {
                // Any other error from the first attempt, such as an InvalidCastException when the
                // file holds a different type, is wrapped without trying SOAP.
                throw new InvalidOperationException("Could not load EllalinToolGroup", ex);
            }

            return toolGroup;
        }
        
        /// <summary>
        /// Resolves a terminal path against the group and passes its value out through result. Once
        /// the argument checks pass, result is set to null, so after any later exception it holds
        /// null rather than an old value.
        /// </summary>
        public static void GetOutputTerminalValue(EllalinToolGroup toolGroup,
            string terminal, ref object result)
        {
            if (toolGroup == null)
                throw new ArgumentNullException("toolGroup");
            if (String.IsNullOrEmpty(terminal))
                throw new ArgumentException("terminal");

            result = null;

            MemberInfo[] memberInfos = null;
            try
            {
                // The path is turned into the chain of members it names. A bad path or an empty
                // chain is reported as ArgumentException, which AddResultRecordsToRecord catches.
                memberInfos = CogToolTerminals.ConvertPathToMemberInfos(toolGroup, terminal);
            }
            catch (ArgumentException ex)
            {
                throw new ArgumentException("Invalid output path", "path", ex);
            }

            if (memberInfos.Length == 0)
                throw new ArgumentException("path");

            // Only the last member of the chain sets the expected type, e.g. a path ending at a
            // method that returns void is rejected.
            Type returnType = CogToolTerminals.GetReturnType(memberInfos[memberInfos.Length - 1]);

            if (returnType.Equals(typeof(void)))
                throw new InvalidOperationException("terminal");

            object val; 
            try
            {
                val = CogToolTerminals.GetValue(toolGroup, terminal, false);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("result", ex);
            }

            // A null value also fails, so a caller that gets no exception can rely on a non-null
            // result of the terminal's declared type.
            if ((val == null) || (!returnType.IsInstanceOfType(val)))
            {
                throw new InvalidOperationException("result");
            }

            result = val;
        }
        #endregion

        #region Private Methods

        private void BindToToolsEvents()
        {
            // Every constructor adds these subscriptions and nothing here removes them, so each
            // group handles its own collection and user data events.
            Tools.InsertedItem += new CogCollectionInsertEventHandler(Tools_InsertedItem);
            Tools.RemovedItem += new CogCollectionRemoveEventHandler(Tools_RemovedItem);
            
            UserData.Changed += new CogChangedEventHandler(UserData_Changed);
        }

        /// <summary>
        /// Something in the user data has changed.  Assume this may be 
        /// because we've updated the terminals.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void UserData_Changed(object sender, CogChangedEventArgs e)
        {
            // Outputs are resynced before inputs, so the result events for one change come before
            // the input events. The event args are not used, which lets the copy constructor pass
            // null.
            this.AddRemoveToolOutputTerminals();
            this.AddRemoveToolInputTerminals();
        }

        private void AddRemoveToolInputTerminals()
        {
            // A null array means no input terminals are configured yet; returning here leaves the
            // existing input keys as they are and raises no InputRemoved.
            string[] inputTerminals = CogToolTerminals.GetToolInputTerminals(this);

            // If we're not yet propertly configured, just bail.
            if (inputTerminals == null)
                return;

            // Construct a new clean string collection.
            StringCollection newInputTerminals = new StringCollection();
            // Only the path part of each terminal is compared with the stored keys.
            foreach (string input in inputTerminals)
                newInputTerminals.Add(CogToolTerminals.GetTerminalPath(input));

            // find out what we need to add.
            for (int i = 0; (i < newInputTerminals.Count); i++)
            {
                // A path that appears twice is added only once, because Contains sees the earlier
                // addition. The event index is always 0, not a position.
                if (!inputKeys.Contains(newInputTerminals[i]))
                {
                    inputKeys.Add(newInputTerminals[i]);
                    OnInputAdded(new EllalinToolGroupEventArgs<string>(0, newInputTerminals[i]));
                }
            }

            // find out what got removed.
            for (int i = 0; (i < inputKeys.Count); i++)
            {
                // we need to remove it.
                if (!newInputTerminals.Contains(inputKeys[i]))
                {
                    // The args capture the key before removal, because inputKeys[i] names a
                    // different key once this one is gone.
                    EllalinToolGroupEventArgs<string> e = new EllalinToolGroupEventArgs<string>(0, inputKeys[i]);
                    inputKeys.Remove(inputKeys[i]);
                    OnInputRemoved(e);
                    // Removing a key shifts later keys down one place, so i steps back to test the
                    // key now at this index; e.g. with keys A, B and C where A is stale, B moves
                    // to index 0 and is checked next.
                    i--;
                }
            }
        }

        /// <summary>
        /// Add the result keys of new tool output terminals and remove those
        /// of terminals that are gone.
        /// </summary>
        private void AddRemoveToolOutputTerminals()
        {
            // Construct a new clean string collection.
            StringCollection newTerminals = new StringCollection();

            // Get the new terminals.
            string[] terminals = CogToolTerminals.GetToolOutputTerminals(this);

            // With no configured output terminals, the result keys are left unchanged.
            if (terminals == null)
                return;

            foreach (string terminal in terminals)
                newTerminals.Add(CogToolTerminals.GetTerminalPath(terminal));

            // find out what we need to add.
            for (int i = 0; (i < newTerminals.Count); i++)
            {
                // This is the same add-then-remove sync as for inputs, applied to resultKeys with
                // ResultAdded and ResultRemoved.
                if (!resultKeys.Contains(newTerminals[i]))
                {
                    resultKeys.Add(newTerminals[i]);
                    OnResultAdded(new EllalinToolGroupEventArgs<string>(0, newTerminals[i]));
                }
            }

            // find out what got removed.
            for (int i = 0; (i < resultKeys.Count); i++)
            {
                // we need to remove it.
                if (!newTerminals.Contains(resultKeys[i]))
                {
                    EllalinToolGroupEventArgs<string> e = new EllalinToolGroupEventArgs<string>(0, resultKeys[i]);
                    resultKeys.Remove(resultKeys[i]);
                    OnResultRemoved(e);
                    // Steps back because of the same index shift as in the input loop.
                    i--;
                }
            }
        }

        protected void OnResultRemoved(EllalinToolGroupEventArgs<string> ellalinToolGroupEventArgs)
        {
            if (ResultRemoved != null)
                ResultRemoved.Invoke(this, ellalinToolGroupEventArgs);
        }

        protected void OnResultAdded(EllalinToolGroupEventArgs<string> ellalinToolGroupEventArgs)
        {
            if (ResultAdded != null)
                ResultAdded.Invoke(this, ellalinToolGroupEventArgs);
        }

        protected void OnInputAdded(EllalinToolGroupEventArgs<string> ellalinToolGroupEventArgs)
        {
            if (InputAdded != null)
                InputAdded.Invoke(this, ellalinToolGroupEventArgs);
        }

        protected void OnInputRemoved(EllalinToolGroupEventArgs<string> ellalinToolGroupEventArgs)
        {
            if (InputRemoved != null)
                InputRemoved.Invoke(this, ellalinToolGroupEventArgs);
        }

        void Tools_RemovedItem(object sender, CogCollectionRemoveEventArgs e)
        {
            // Only EllalinImageSourceTool removals are forwarded; removing any other tool raises
            // no ToolRemoved.
            if (e.Value is EllalinImageSourceTool)
            {
                EllalinToolGroupEventArgs<CogToolBase> ellalinArgs =
                    new EllalinToolGroupEventArgs<CogToolBase>(e.Index, (CogToolBase)e.Value);
                OnToolRemoved(ellalinArgs);
            }

        }

        /// <summary>
        /// A subclass can override this to react to removals; an override that skips this base call
        /// stops ToolRemoved from firing.
        /// </summary>
        protected virtual void OnToolRemoved(EllalinToolGroupEventArgs<CogToolBase> e)
        {
            if (ToolRemoved != null)
                ToolRemoved.Invoke(this, e);
        }

        void Tools_InsertedItem(object sender, CogCollectionInsertEventArgs e)
        {
            // As with removals, only image source tools become ToolAdded events, and each carries
            // its collection index.
            if (e.Value is EllalinImageSourceTool)
            {
                EllalinToolGroupEventArgs<CogToolBase> ellalinArgs =
                    new EllalinToolGroupEventArgs<CogToolBase>(e.Index, (CogToolBase)e.Value);
                OnToolInserted(ellalinArgs);
            }
        }

        protected virtual void OnToolInserted(EllalinToolGroupEventArgs<CogToolBase> e)
        {
            if (ToolAdded != null)
                ToolAdded.Invoke(this, e);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Pull out the image source tools from the tool group.
        /// </summary>
        /// <returns>A list of image source tools.</returns>
        public List<EllalinImageSourceTool> ImageSourceTools
        {
            // A new list is built on every read, so changing the list does not alter Tools, and
            // later changes to Tools do not show in it.
            get { return GetImageSourceTools(); }
        }

        /// <summary>
        /// Gets it's image source tools.
        /// </summary>
        /// <returns>Gets all the image sources in the tool group.</returns>
        private List<EllalinImageSourceTool> GetImageSourceTools()
        {
            List<EllalinImageSourceTool> imageSources = new List<EllalinImageSourceTool>();

            // The list keeps the order of Tools, and tools of any other type are skipped.
            foreach (ICogTool currTool in this.Tools)
            {
                if (currTool is EllalinImageSourceTool)
                    imageSources.Add((EllalinImageSourceTool)currTool);
            }

            return imageSources;
        }

        /// <summary>
        /// Returns the collection of result keys.
        /// </summary>
        public StringCollection ResultKeys
        {
            // The live collection is returned, so a caller who edits it changes what the resync
            // compares against, and no events are raised.
            get { return resultKeys; }
        }

        /// <summary>
        /// Returns the collection of input keys.
        /// </summary>
        public StringCollection InputKeys
        {
            get { return inputKeys; }
        }

        #endregion

        #region Public overriden methods.

        // Create the run record used to bind to tool results.
        public ICogRecord CreateLastRunRecord()
        {
            // The base record is extended with one sub-record per result key.
            ICogRecord topRecord = base.CreateLastRunRecord();
            
            return AddResultRecordsToRecord(topRecord);
        }

        // Creates the results record.
        public ICogRecord CreateResultsRecord()
        {
            // A standalone top record named ResultsLastRun, with no value and no content type,
            // used only as the parent of the result sub-records.
            ICogRecord topRecord = new CogRecord("ResultsLastRun", null,
                CogRecordUsageConstants.Configuration, false,
                null, "ResultsLastRun");

            return AddResultRecordsToRecord(topRecord);
        }

        /// <summary>
        /// Add the results to the passed record.
        /// </summary>
        /// <param name="topRecord"></param>
        /// <returns></returns>
        private ICogRecord AddResultRecordsToRecord(ICogRecord topRecord)
        {
            // With no result keys, the record comes back without any sub-records.
            if (this.resultKeys.Count == 0)
                return topRecord;

            // Populate results keys.
            foreach (string resultKey in ResultKeys)
            {
                Type valType = null;
                object val = null;

                try
                {
                    // A key whose value cannot be read still gets a sub-record, with a null value
                    // and a null type, so every key stays visible.
                    GetOutputTerminalValue(this, resultKey, ref val);
                }
                catch (ArgumentException)
                {
                    val = null;
                }
                catch (InvalidOperationException)
                {
                    val = null;
                }

                if (val != null)
                    valType = val.GetType();

                // Each sub-record uses the key both as its name and as its last argument, and is
                // marked with both Input and Result usage.
                CogRecord newRecord = new CogRecord(resultKey, valType,
                    CogRecordUsageConstants.Input | CogRecordUsageConstants.Result,
                    false, val, resultKey);
                topRecord.SubRecords.Add(newRecord);
            }

            return topRecord;
        }

        #endregion

        #region Data members

        /// <summary>
        /// Paths of the group's output terminals, kept in step by AddRemoveToolOutputTerminals.
        /// </summary>
        private StringCollection resultKeys;
        /// <summary>
        /// Paths of the group's input terminals, kept in step by AddRemoveToolInputTerminals.
        /// </summary>
        private StringCollection inputKeys;

        #endregion

        #region Component Designer generated code

        // Required designer variable.
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

    }
}
