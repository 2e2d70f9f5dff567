using System;

namespace Ellalin.Metrology.Vision.Cognex
{
    /// <summary>
    /// Which of the provider's image sources the image source tool reads.
    /// </summary>
    [Serializable()]
    public class EllalinImageSourceParameters
    {
        /// <summary>
        /// Raised when SelectedIndex changes.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler SelectedIndexChanged;

        public EllalinImageSourceParameters()
        {
            this.selectedIndex = 0;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public EllalinImageSourceParameters(EllalinImageSourceParameters other)
        {
            if (other == null)
                throw new ArgumentNullException("other");

            this.selectedIndex = other.selectedIndex;
        }

        /// <summary>
        /// Index of the selected image source in the provider's ImageSources.
        /// </summary>
        public int SelectedIndex
        {
            get { return this.selectedIndex; }
            set
            {
                if (this.selectedIndex == value)
                    return;

                this.selectedIndex = value;
                if (SelectedIndexChanged != null)
                    SelectedIndexChanged(this, EventArgs.Empty);
            }
        }

        private int selectedIndex;
    }

    /// <summary>
    /// Event data of the EllalinImageSourceTool's events.
    /// </summary>
    public class EllalinImageSourceToolEventArgs : EventArgs
    {
    }
}
