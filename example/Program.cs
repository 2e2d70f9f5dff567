// The host's part: loads a saved tool group or makes a new one, hands its image source tool the
// instrument stand-in (or none, for image files chosen on the Source tab), and shows the edit controls
// that the [Editor] attributes of the group and of its image source tool name.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Ellalin.Metrology.Vision.Cognex;
using Instrument;

namespace Example
{
    static class Program
    {
        /// <param name="args">Image files, each an image source of the instrument, and optionally a saved tool group (.vpp).</param>
        [STAThread]
        static void Main(string[] args)
        {
            string groupPath = Array.Find(args, arg => arg.EndsWith(".vpp", StringComparison.OrdinalIgnoreCase));
            string[] imageFiles = Array.FindAll(args, arg => arg != groupPath);
            EllalinToolGroup group = groupPath == null ? new EllalinToolGroup() : EllalinToolGroup.LoadTool(groupPath);
            EllalinImageSourceTool tool = group.ImageSourceTools[0];
            tool.ImageSourceProvider = imageFiles.Length > 0 ? new ImageFileProvider(imageFiles) : null;

            Form form = new Form();
            form.Text = "Ellalin image source tool and tool group";
            form.Size = new Size(1000, 960);
            SplitContainer split = new SplitContainer();
            split.Dock = DockStyle.Fill;
            split.Orientation = Orientation.Horizontal;
            split.SplitterDistance = 440;
            split.Panel1.Controls.Add(NewEditor(tool));
            split.Panel2.Controls.Add(NewEditor(group));
            form.Controls.Add(split);
            Application.Run(form);
        }

        static Control NewEditor(object subject)
        {
            EditorAttribute editor = (EditorAttribute)TypeDescriptor.GetAttributes(subject)[typeof(EditorAttribute)];
            Type type = Type.GetType(editor.EditorTypeName, true);
            Control control = (Control)Activator.CreateInstance(type);
            type.GetProperty("Subject", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .SetValue(control, subject, null);
            control.Dock = DockStyle.Fill;
            return control;
        }
    }
}
