/*
 * A Windows Forms edit control built on CogToolEditControlBaseV2, whose constructor only runs the
 * designer setup that sizes the toolbar, the status bar and the settings tab.
 */
using Cognex.VisionPro;

namespace Ellalin.Metrology.Vision.Cognex
{
    /// <summary>
    /// This edit control may be inherited to be given 'standard' Cognex look
    /// and feel and perform "standard" operations such as Run and LiveDisplay
    /// with no additional code.
    /// </summary>
    public partial class EllalinToolEditControlBase : CogToolEditControlBaseV2
    {
        public EllalinToolEditControlBase()
        {
            InitializeComponent();
        }
    }
}
