/*
 * Caches which VisionPro features the license grants, and offers a rectangle that copies its
 * center into its own fields. A single instance, built in the static constructor, reads the
 * licensed feature list, turns it into flags and subscribes to the list's Changed event. The event
 * only marks the flags stale, and once it has fired the flag getters rebuild the flags from the
 * list. The rectangle hides the base center setters and SetCenterWidthHeight, storing each new
 * center before moving the base shape.
 */
namespace Ellalin.Metrology.Vision.Cognex
{
    using System;
    using global::Cognex.VisionPro;

    public class LicensedFeatures
    {
        private static LicensedFeatures instance;
        private CogStringCollection features;
        /// <summary>
        /// Set by the Changed handler, and checked by every flag getter before it returns a cached
        /// flag.
        /// </summary>
        private bool licenseBitsChanged;
        private bool isAnyFeatureLicensed;
        private bool isPMAlignLicensed;
        private bool isToolGroupLicensed;
        private bool isToolGroupEditLicensed;

        static LicensedFeatures()
        {
            instance = new LicensedFeatures();
        }

        private LicensedFeatures()
        {
            try
            {
                features = CogMisc.GetLicensedFeatures(true);
                features.Changed += new CogChangedEventHandler(this.features_Changed);
            }
            catch
            {
                // If reading the license list throws, features stays null, so construction still
                // succeeds and every flag reads false.
                features = null;
            }

            UpdateLicensedFeatures();
        }

        private void ClearLicenseBits()
        {
            isAnyFeatureLicensed = false;
            isPMAlignLicensed = false;
            isToolGroupLicensed = false;
            isToolGroupEditLicensed = false;
        }

        private void UpdateLicensedFeatures()
        {
            // Flags are cleared first so that a feature no longer listed reads false after a
            // rebuild.
            ClearLicenseBits();

            if (features == null)
            {
                return;
            }

            foreach (string featureName in features)
            {
                // Names are compared case-insensitively; any other name sets no specific flag.
                if (string.Compare("VxPatMax", featureName, true) == 0)
                {
                    isPMAlignLicensed = true;
                }
                else if (string.Compare("VxToolGroup", featureName, true) == 0)
                {
                    isToolGroupLicensed = true;
                }
                else if (string.Compare("VxToolGroupEdit", featureName, true) == 0)
                {
                    isToolGroupEditLicensed = true;
                }
            }

            // Any non-empty list counts, even when none of the three names appear.
            if (features.Count > 0)
            {
                isAnyFeatureLicensed = true;
            }
        }

        private void features_Changed(object sender, CogChangedEventArgs e)
        {
            // Only marks the flags stale; the list is re-read by the next property get, not inside
            // this handler.
            licenseBitsChanged = true;
        }

        public static LicensedFeatures Instance
        {
            get
            {
                return instance;
            }
        }

        public bool IsAnyFeatureLicensed
        {
            get
            {
                // Rebuild the flags from the list if the Changed event has fired.
                if (licenseBitsChanged)
                {
                    UpdateLicensedFeatures();
                }

                return isAnyFeatureLicensed;
            }
        }
        public bool IsPMAlignLicensed
        {
            get
            {
                if (licenseBitsChanged)
                {
                    UpdateLicensedFeatures();
                }

                return isPMAlignLicensed;
            }
        }
        public bool IsToolGroupLicensed
        {
            get
            {
                if (licenseBitsChanged)
                {
                    UpdateLicensedFeatures();
                }

                return isToolGroupLicensed;
            }
        }
        public bool IsToolGroupEditLicensed
        {
            get
            {
                if (licenseBitsChanged)
                {
                    UpdateLicensedFeatures();
                }

                return isToolGroupEditLicensed;
            }
        }
    }

    [Serializable]
    public class EllalinRectangle : global::Cognex.VisionPro.CogRectangle
    {
        private double centerX;
        
        private double centerY;

        public EllalinRectangle()
            : base()
        {
            // Seed the stored center from the base rectangle's default.
            centerX = base.CenterX;
            centerY = base.CenterY;
        }

        /// <summary>
        /// Only the base state is restored here; centerX and centerY keep their default of 0.
        /// </summary>
        public EllalinRectangle(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// These members use new rather than override, so calls through a CogRectangle reference
        /// reach the base versions and leave the stored center unchanged.
        /// </summary>
        public new double CenterX
        {
            get
            {
                return base.CenterX;
            }
            set
            {
                centerX = value;
                // Keeps the current Y center, width and height and moves only X: with center (10,
                // 20), setting 50 gives (50, 20).
                InternalSetCenterWidthHeight(value, CenterY, base.Width, base.Height);
            }
        }

        public new double CenterY
        {
            get
            {
                return base.CenterY;
            }
            set
            {
                centerY = value;
                InternalSetCenterWidthHeight(CenterX, value, base.Width, base.Height);
            }
        }

        public new double X
        {
            get
            {
                return base.X;
            }
            set
            {
                base.X = value;
            }
        }

        /// <summary>
        /// Calls the base method directly, skipping the hiding SetCenterWidthHeight, because the
        /// property setters have already stored the center.
        /// </summary>
        private void InternalSetCenterWidthHeight(double centerX, double centerY, double width, double height)
        {
            base.SetCenterWidthHeight(centerX, centerY, width, height);
        }
        public new void SetCenterWidthHeight(double centerX, double centerY, double width, double height)
        {
            this.centerX = centerX;
            this.centerY = centerY;

            base.SetCenterWidthHeight(centerX, centerY, width, height);
        }
    }
}
