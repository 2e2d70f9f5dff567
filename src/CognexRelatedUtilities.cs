/*
 * Static helpers for VisionPro objects: one looks up a single named sub-record of a record, the
 * other fills in a default region centred in an image at a quarter of its size.
 */
namespace Ellalin.Metrology.Vision.Cognex
{
    using System;
    using global::Cognex.VisionPro;

    public static class CognexUtilities
    {
        public static ICogRecord TraverseSubRecords(ICogRecord record, string subRecordKey)
        {
            // A null record is passed straight back, and a missing key also yields null, so
            // callers can chain lookups and check null once.
            if (record == null)
            {
                return record;
            }

            if (record.SubRecords.ContainsKey(subRecordKey))
	        {
                record = record.SubRecords[subRecordKey];
	        }
            else
            {
                return null;
            }

            return record;
        }
        public static void GetNewRegionCenterWidthHeight(ICogImage image, ref double centerX, ref double centerY, ref double width, ref double height)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }

            // Image sizes are integers, so the division truncates before the result becomes a
            // double; a width of 640 gives (640-1)/2 = 319, not 319.5.
            centerX = (image.Width -1) / 2;
            centerY = (image.Height -1) / 2;

            width = image.Width / 4;
            height = image.Height / 4;
        }
    }
}
