// Stand-in for the machine-vision SDK's edit control bases and records display (see README): the standard
// chrome that the derived designers touch, and toolbar buttons that run, open, save, reset and help.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;
using Cognex.VisionPro.Display;

namespace Cognex.VisionPro
{
    public class CogToolEditControlBaseV2 : UserControl, ISupportInitialize
    {
        protected ToolBar tbrButtons = new ToolBar();
        protected ImageList imlButtons = new ImageList();
        protected ToolBarButton tbbRun = NewButton("Run");
        protected ToolBarButton tbbOpen = NewButton("Open");
        protected ToolBarButton tbbSave = NewButton("Save");
        protected ToolBarButton tbbSaveAs = NewButton("SaveAs");
        protected ToolBarButton tbbReset = NewButton("Reset");
        protected ToolBarButton tbbHelp = NewButton("Help");
        protected StatusBar sbrStatus = new StatusBar();
        protected StatusBarPanel sbpIcon = new StatusBarPanel();
        protected StatusBarPanel sbpStatusCode = new StatusBarPanel();
        protected StatusBarPanel sbpStatusMessage = new StatusBarPanel();
        protected StatusBarPanel sbpProcessingTime = new StatusBarPanel();
        protected StatusBarPanel sbpTotalTime = new StatusBarPanel();
        protected TabControl tabControl = new TabControl();
        protected TabPage tpgSettings = new TabPage("Settings");
        protected Label lblControlState = new Label();
        protected CogRecordsDisplay mCogRecordsDisplay = new CogRecordsDisplay();
        private CogToolBase subject;
        private string filename;

        public CogToolEditControlBaseV2()
        {
            tbrButtons.ImageList = imlButtons;
            tbrButtons.TextAlign = ToolBarTextAlign.Right;
            tbrButtons.Buttons.AddRange(new ToolBarButton[] { tbbRun, tbbOpen, tbbSave, tbbSaveAs, tbbReset, tbbHelp });
            tbrButtons.ButtonClick += tbrButtons_ButtonClick;
            sbpStatusMessage.AutoSize = StatusBarPanelAutoSize.Spring;
            sbrStatus.ShowPanels = true;
            sbrStatus.Panels.AddRange(new StatusBarPanel[] { sbpIcon, sbpStatusCode, sbpStatusMessage, sbpProcessingTime, sbpTotalTime });
            tabControl.Dock = DockStyle.Left;
            tabControl.TabPages.Add(tpgSettings);
            mCogRecordsDisplay.Dock = DockStyle.Fill;
            lblControlState.AutoSize = true;
            Size = new Size(748, 540);
            Controls.AddRange(new Control[] { mCogRecordsDisplay, lblControlState, tabControl, sbrStatus, tbrButtons });
        }

        public CogToolBase Subject
        {
            get { return subject; }
            set { SetSubject(value); }
        }

        /// <summary>The file the subject was last opened from or saved to.</summary>
        public string Filename
        {
            get { return filename; }
            set
            {
                filename = value;
                OnFilenameChanged(EventArgs.Empty);
            }
        }

        public CogToolBase GetSubject()
        {
            return subject;
        }

        public void SetSubject(CogToolBase value)
        {
            subject = value;
            OnSubjectChanged(EventArgs.Empty);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected virtual void OnSubjectChanged(EventArgs e)
        {
            ShowRecords();
        }

        protected virtual void OnFilenameChanged(EventArgs e)
        {
        }

        protected virtual void tbrButtons_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            switch ((string)e.Button.Tag)
            {
                case "Run":
                    subject.Run();
                    ShowStatus(subject.RunResult.ToString(), subject.RunMessage);
                    ShowRecords();
                    break;
                case "Open":
                    OnOpenClick();
                    break;
                case "Save":
                    OnSaveClick();
                    break;
                case "SaveAs":
                    OnSaveAsClick();
                    break;
                case "Reset":
                    OnResetClick();
                    break;
                case "Help":
                    ShowHelp(null, null);
                    break;
            }
        }

        protected void OnSaveClick()
        {
            if (string.IsNullOrEmpty(filename))
            {
                OnSaveAsClick();
                return;
            }
            CogSerializer.SaveObjectToFile(subject, filename, typeof(BinaryFormatter), CogSerializationOptionsConstants.All);
            ShowStatus("Saved", filename);
        }

        protected void OnSaveAsClick()
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "VisionPro Persistence Files (*.vpp)|*.vpp";
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                Filename = dialog.FileName;
            }
            OnSaveClick();
        }

        /// <summary>Replaces the subject by a new one of the same type.</summary>
        protected virtual void OnResetClick()
        {
            if (subject == null || subject.GetType().GetConstructor(Type.EmptyTypes) == null)
                throw new ApplicationException("The subject cannot be made anew.");
            SetSubject((CogToolBase)Activator.CreateInstance(subject.GetType()));
        }

        /// <summary>
        /// Topic and file are ignored in this stub, which only writes a status message, whereas
        /// VisionPro's edit control opens its help.
        /// </summary>
        protected void ShowHelp(string topic, string file)
        {
            ShowStatus("Help", "No help is installed.");
        }

        private void OnOpenClick()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "VisionPro Persistence Files (*.vpp)|*.vpp";
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                try
                {
                    SetSubject((CogToolBase)LoadSaved(dialog.FileName));
                    Filename = dialog.FileName;
                }
                catch (Exception ex)
                {
                    ShowStatus("Error", ex.Message);
                }
            }
        }

        private static object LoadSaved(string path)
        {
            try
            {
                return CogSerializer.LoadObjectFromFile(path, typeof(BinaryFormatter), CogSerializationOptionsConstants.All);
            }
            catch (SerializationException)
            {
                return CogSerializer.LoadObjectFromFile(path, typeof(SoapFormatter), CogSerializationOptionsConstants.All);
            }
        }

        private void ShowStatus(string code, string message)
        {
            sbpStatusCode.Text = code;
            sbpStatusMessage.Text = message;
        }

        private void ShowRecords()
        {
            if (subject == null)
                mCogRecordsDisplay.SetRecords(null, null);
            else
                mCogRecordsDisplay.SetRecords(subject.CreateCurrentRecord(), subject.CreateLastRunRecord());
        }

        private static ToolBarButton NewButton(string tag)
        {
            ToolBarButton button = new ToolBarButton(tag);
            button.Tag = tag;
            return button;
        }
    }
}

namespace Cognex.VisionPro.ToolGroup
{
    /// <summary>The standard edit control for a tool group subject.</summary>
    public class CogToolGroupEditV2 : CogToolEditControlBaseV2
    {
    }
}

namespace Cognex.VisionPro.Display
{
    /// <summary>Lists the image records of a tool's current and last-run records and draws the selected one.</summary>
    public class CogRecordsDisplay : UserControl
    {
        private readonly ComboBox cmbRecords = new ComboBox();
        private readonly PictureBox picImage = new PictureBox();
        private readonly ArrayList images = new ArrayList();

        public CogRecordsDisplay()
        {
            cmbRecords.Dock = DockStyle.Top;
            cmbRecords.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbRecords.SelectedIndexChanged += delegate { Draw(); };
            picImage.Dock = DockStyle.Fill;
            picImage.SizeMode = PictureBoxSizeMode.Zoom;
            picImage.BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(picImage);
            Controls.Add(cmbRecords);
        }

        public void SetRecords(ICogRecord current, ICogRecord lastRun)
        {
            cmbRecords.Items.Clear();
            images.Clear();
            AddImages("LastRun", lastRun);
            AddImages("Current", current);
            if (cmbRecords.Items.Count > 0)
                cmbRecords.SelectedIndex = 0;
            else
                Draw();
        }

        private void AddImages(string path, ICogRecord record)
        {
            if (record == null)
                return;
            CogImage8Grey image = record.Content as CogImage8Grey;
            if (image != null && image.Allocated)
            {
                cmbRecords.Items.Add(path);
                images.Add(image);
            }
            foreach (ICogRecord subRecord in record.SubRecords)
                AddImages(path + "." + subRecord.RecordKey, subRecord);
        }

        private void Draw()
        {
            if (picImage.Image != null)
                picImage.Image.Dispose();
            int index = cmbRecords.SelectedIndex;
            picImage.Image = index < 0 ? null : ToBitmap((CogImage8Grey)images[index]);
        }

        private static Bitmap ToBitmap(CogImage8Grey image)
        {
            Bitmap bitmap = new Bitmap(image.Width, image.Height, PixelFormat.Format24bppRgb);
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.WriteOnly,
                PixelFormat.Format24bppRgb);
            byte[] bgr = new byte[data.Stride * image.Height];
            for (int y = 0; y < image.Height; y++)
            {
                for (int x = 0; x < image.Width; x++)
                {
                    byte value = image.GetPixel(x, y);
                    bgr[y * data.Stride + 3 * x] = bgr[y * data.Stride + 3 * x + 1] = bgr[y * data.Stride + 3 * x + 2] = value;
                }
            }
            Marshal.Copy(bgr, 0, data.Scan0, bgr.Length);
            bitmap.UnlockBits(data);
            return bitmap;
        }
    }
}
