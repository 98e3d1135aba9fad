using System;
using System.Collections.Generic;
using System.Globalization;

namespace IAStorUtil.TableConverters
{
    /// <summary>
    /// This is a wrapper class provided to help with converting ArrayTable class members into display americanized data.
    /// </summary>
    public sealed class ArrayTableConverters
    {
        #region Constructor

        private ArrayTableConverters()
        {
        }

        #endregion Constructor

        #region "Display converters"

        /// <summary>
        /// Return the array's status.
        /// </summary>
        /// <param name="at">ArrayTable</param>
        /// <returns>ArrayTable Status</returns>
        public static string GetArrayStatus(ArrayTable at, CultureInfo currentCulture)
        {
            // A busy array takes precedence; any other array gets the second label.
            if (at.IsBusy)
            {
                // ToString(IFormatProvider) on a string returns the same string, so culture has no
                // effect here.
                return L10N.IAStorUtil.UT_1_0_51.ToString(currentCulture);
            }
            return L10N.IAStorUtil.UT_1_0_52.ToString(currentCulture);
        }

        /// <summary>
        /// Returns the array's total size in MB format (instead of Byte format).
        /// </summary>
        /// <param name="at">array table</param>
        /// <returns>Display array's total size in MB format.</returns>
        public static string GetDisplayTotalSizeMB(ArrayTable at, CultureInfo currentCulture)
        {
            return String.Format(currentCulture, L10N.IAStorUtil.UT_1_0_53, at.TotalSize.ToString("N0", currentCulture));
        }

        /// <summary>
        /// Returns the array's total size in the nearest measurement depending on its size.
        /// </summary>
        /// <param name="at">the array in question</param>
        /// <returns>Display array total size in MB or GB format.</returns>
        public static string GetDisplayTotalSize(ArrayTable at, CultureInfo currentCulture)
        {
            // TotalSize is treated as megabytes, e.g. 3,145,728 shows as 3.0; smaller values fall
            // to the kilo-scaled branch.
            double sizeTB = at.TotalSize / (1024.0 * 1024.0);

            if (sizeTB >= 1)
            {
                return string.Format(currentCulture, L10N.IAStorUtil.UT_10_5_1, Math.Round(sizeTB, 1).ToString("F1", currentCulture));
            }
            else
            {
                // Below one unit it is divided by 1024 and rounded to a whole number, e.g. 512,000
                // gives 500.
                double sizeGB = at.TotalSize / (1024.0);
                return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_54, Math.Round(sizeGB).ToString("N0", currentCulture));
            }
        }

        /// <summary>
        /// Returns the array's free size in MB format (instead of Byte format).
        /// </summary>
        /// <param name="at">array table</param>
        /// <returns>Display array's free size in MB format.</returns>
        public static string GetDisplayFreeSizeMB(ArrayTable at, CultureInfo currentCulture)
        {
            return String.Format(currentCulture, L10N.IAStorUtil.UT_1_0_53, at.FreeSize.ToString("N0", currentCulture));
        }

        /// <summary>
        /// Returns the array's free size in the nearest measurement depending on its size.
        /// </summary>
        /// <param name="at">the array in question</param>
        /// <returns>Display array's free size in MB or GB format.</returns>
        public static string GetDisplayFreeSize(ArrayTable at, CultureInfo currentCulture)
        {

            // FreeSize uses the same scaling as total size, so both read in matching units.
            double sizeTB = at.FreeSize / (1024.0 * 1024.0);

            if (sizeTB >= 1)
            {
                return string.Format(currentCulture, L10N.IAStorUtil.UT_10_5_1, Math.Round(sizeTB, 1).ToString("F1", currentCulture));
            }
            else
            {
                // A free size of zero shows as "0" in the smaller unit.
                double sizeGB = at.FreeSize / (1024.0);
                return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_54, Math.Round(sizeGB).ToString("N0", currentCulture));
            }
        }

        /// <summary>
        /// Return the array's write cache enabled status according to write cache enabled property of array.
        /// </summary>
        /// <param name="at">ArrayTable</param>
        /// <returns>if write cache has been enabled return 'Write cache', or return 'Write through'.</returns>
        public static string GetWriteCacheDisplay(ArrayTable at, CultureInfo currentCulture)
        {
            // Uses the same two cache labels as GetVolumeCacheDisplay, chosen by a boolean rather
            // than a state enum.
            return at.WriteCacheEnabled ? string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_83) : string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_82);
        }

        /// <summary>
        /// Return the array's encryption status according to encryption property of array.
        /// </summary>
        /// <param name="at">ArrayTable</param>
        /// <returns>if array's encryption property is Encrypted return 'Yes', or return 'No'.</returns>
        public static string GetEncryptionDisplay(ArrayTable at, CultureInfo currentCulture)
        {
            // Null is accepted here, giving the default label, unlike the other converters in this
            // class.
            if (at != null)
            {
                switch (at.Encrypted)
                {
                    case ArrayEncryptionState.Encrypted:
                        return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_80);
                    case ArrayEncryptionState.Unencrypted:
                    // Mixed is reported as not encrypted, matching the volume encryption display.
                    case ArrayEncryptionState.Mixed:
                        return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_81);
                    default:
                        return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_58);
                }
            }
            return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_58);
        }
        #endregion
        /// <summary>
        /// Return the array's related volumes
        /// </summary>
        /// <param name="sysData">System Data</param>
        /// <param name="at">Array</param>
        /// <returns>The array's related volumes</returns>
        public static List<VolumeTable> GetArrayVolumes(SystemData sysData, ArrayTable at)
        {
            // Collects every volume whose ArrayId matches; the list is empty when none match,
            // never null.
            List<VolumeTable> vtList = new List<VolumeTable>();
            foreach (VolumeTable vt in sysData.Volumes)
            {
                if (vt.ArrayId == at.Id)
                {
                    vtList.Add(vt);
                }
            }
            return vtList;
        }
        /// <summary>
        /// Return the lenght of the array's related volumes
        /// </summary>
        /// <param name="sysData">System Data</param>
        /// <param name="at">Array</param>
        /// <returns>The lenght of the array's related volumes.</returns>
        public static int GetArrayVolumesNumber(SystemData sysData, ArrayTable at)
        {
            // Must use the same match as GetArrayVolumes so the count and list stay consistent.
            int sum = 0;
            foreach (VolumeTable vt in sysData.Volumes)
            {
                if (vt.ArrayId == at.Id)
                {
                    sum++;
                }
            }
            return sum;
        }
        /// <summary>
        /// Return the array's related disks
        /// </summary>
        /// <param name="sysData">System Data</param>
        /// <param name="at">Array</param>
        /// <returns>The array's related disks</returns>
        public static List<DiskTable> GetArrayDisks(SystemData sysData, ArrayTable at)
        {
            // Disks are matched on ArrayId; the result is empty when the array has no disks.
            List<DiskTable> dtList = new List<DiskTable>();
            foreach (DiskTable dt in sysData.Disks)
            {
                if (dt.ArrayId == at.Id)
                {
                    dtList.Add(dt);
                }
            }
            return dtList;
        }
        /// <summary>
        /// Return the lenght of the array's related disks
        /// </summary>
        /// <param name="sysData">System Data</param>
        /// <param name="at">Array</param>
        /// <returns>The lenght of the array's related disks.</returns>
        public static int GetArrayDisksNumber(SystemData sysData, ArrayTable at)
        {
            // Counts with the same condition as GetArrayDisks without allocating a list.
            int sum = 0;
            foreach (DiskTable dt in sysData.Disks)
            {
                if (dt.ArrayId == at.Id)
                {
                    sum++;
                }
            }
            return sum;
        }
    }
}
