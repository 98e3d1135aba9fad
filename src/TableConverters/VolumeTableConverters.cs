using System;
using System.Linq;
using IAStorUtil.Preferences;
using System.Collections.Generic;
using System.Globalization;

namespace IAStorUtil.TableConverters
{
    /// <summary>
    /// This is a wrapper class provided to help with converting VolumeTable class members into display americanized data.
    /// </summary>
    public sealed class VolumeTableConverters
    {

        #region Constructor

        private VolumeTableConverters()
        {
        }

        #endregion Constructor

        #region "Display converters"

        /// <summary>
        /// Return the raid level string according to raid level id of volume.
        /// </summary>
        /// <param name="sysData">SystemData.</param>
        /// <param name="vt">The volume which you need check its raid level.</param>
        /// <returns>The raid level string.</returns>
        public static string GetVolumeRaidLevel(SystemData sysData, VolumeTable vt, CultureInfo currentCulture)
        {
            // Assumes GetRaidLevelById finds a match; vrl is dereferenced with no null check.
            RaidLevelTable vrl = sysData.GetRaidLevelById(vt.RaidLevelId);
            switch (vrl.RaidLevel)
            {
                // RaidSdr0 is shown with the same label as Raid0.
                case RaidType.Raid0:
                case RaidType.RaidSdr0: return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_59);
                case RaidType.Raid1: return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_61);
                case RaidType.Raid5: return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_62);
                case RaidType.Raid10: return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_63);
                case RaidType.Irrt: return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_64);
                default: return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_58);
            }
        }

        #region 3.0 SizeConvertions
        /// <summary>
        /// Returns the volume's total size in MB format (instead of Byte format).
        /// </summary>
        /// <param name="vt">volume table</param>
        /// <returns>Display volume's total size in MB format.</returns>
        public static string GetDisplayTotalSizeMB(VolumeTable vt, CultureInfo currentCulture)
        {
            return String.Format(currentCulture, L10N.IAStorUtil.UT_1_0_53, vt.TotalSize.ToString("N0", currentCulture));
        }
        /// <summary>
        /// Returns the volume's total size in the nearest measurement depending on its size.
        /// </summary>
        /// <param name="vt">the volume in question</param>
        /// <returns>Display volume total size in MB or GB format.</returns>
        public static string GetDisplaySize(VolumeTable vt, CultureInfo currentCulture)
        {

            // TotalSize is treated as megabytes here, so dividing by 1024² gives terabytes-scale
            // units, e.g. 2,097,152 gives 2.0.
            double sizeTB = vt.TotalSize / (1024.0 * 1024.0);

            if (sizeTB >= 1)
            {
                // Whole units at or above 1 are rounded to one decimal, e.g. 1.26 shows as "1.3".
                return string.Format(currentCulture, L10N.IAStorUtil.UT_10_5_1, Math.Round(sizeTB, 1).ToString("F1", currentCulture));
            }
            else
            {
                // Below one unit the value is shown one step down, e.g. 524,288 / 1024 = 512.
                double sizeGB = vt.TotalSize / (1024.0);
                return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_54, Math.Round(sizeGB).ToString("N0", currentCulture));
            }
        }
        #endregion

        /// <summary>
        /// Shows the volume Status
        /// </summary>
        /// <param name="vt">VolumeTable to translate</param>
        /// <returns>Volume Status</returns>
        public static string GetVolumeStatusDisplay(VolumeTable vt, CultureInfo currentCulture)
        {
            // States not listed here fall through to the recovery-state mapping, so Normal is
            // handled before that method is reached.
            switch (vt.State)
            {
                case VolumeState.Normal:
                    return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_65);
                case VolumeState.Degraded:
                    return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_66);
                case VolumeState.Failed:
                // A failed recovery volume is reported the same as an ordinary failed volume.
                case VolumeState.RecoveryVolumeFailed:
                    return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_67);
                case VolumeState.RecoveryOffline:
                    // This text is returned unformatted, so it must not contain format
                    // placeholders.
                    return L10N.IAStorUtil.UT_9_5_90;
                case VolumeState.Locked:
                    return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_73);
                case VolumeState.DiskReplace:
                case VolumeState.GeneralMigration:
                    // Disk replace and general migration share one progress label; PercentComplete
                    // is shown as a whole number.
                    return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_68, vt.PercentComplete.ToString("N0", currentCulture));
                case VolumeState.Initializing:
                    return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_69, vt.PercentComplete.ToString("N0", currentCulture));
                case VolumeState.Rebuilding:
                    return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_70, vt.PercentComplete.ToString("N0", currentCulture));
                case VolumeState.VerifyAndFixing:
                    return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_71, vt.PercentComplete.ToString("N0", currentCulture));
                case VolumeState.Verifying:
                    return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_72, vt.PercentComplete.ToString("N0", currentCulture));
                default:
                    return GetRecoveryVolumeStatusDisplay(vt, currentCulture);
            }
        }
        /// <summary>
        /// Shows the volume Usage status
        /// 
        /// </summary>
        /// <param name="vt">VolumeTable to translate</param>
        /// <returns>Volume Usage</returns>
        public static string GetVolumeUsageDisplay(SystemData sysData, VolumeTable vt)
        {
            RaidLevelTable vrl = sysData.GetRaidLevelById(vt.RaidLevelId);
            // Only RaidSdr0 volumes can report a usage; every other level gets the default label.
            switch (vrl.RaidLevel)
            {
                case RaidType.RaidSdr0:
                    // Extra-space is checked before NV cache, so a volume flagged as both shows as
                    // extra-space.
                    if (vt.IsExtraSpaceVol == true)
                    {
                        return L10N.IAStorUtil.UT_10_5_12;
                    }
                    else if (vt.IsNVCache == true)
                    {
                        return L10N.IAStorUtil.UT_10_5_13;
                    }
                    return L10N.IAStorUtil.UT_1_0_58;
                default: return L10N.IAStorUtil.UT_1_0_58;
            }
        }
        /// <summary>
        /// Show the volume recovery status
        /// </summary>
        /// <param name="vt">VolumeTable to translate</param>
        /// <returns>Recovery Volume System Status.</returns>
        public static string GetRecoveryVolumeStatusDisplay(VolumeTable vt, CultureInfo currentCulture)
        {
            switch (vt.State)
            {
                // Normal is repeated here so this method also works when called directly, not only
                // as a fallback.
                case VolumeState.Normal:
                case VolumeState.RecoveryNormal:
                case VolumeState.RecoveryInSync:
                case VolumeState.RecoveryOutOfSync:
                case VolumeState.RecoveryUpdatePending:
                case VolumeState.RecoveryUpdating:
                    return L10N.IAStorUtil.UT_1_0_65;
                case VolumeState.RecoveryDegraded:
                case VolumeState.MasterDiskMissing:
                case VolumeState.RecoveryDiskMissing:
                case VolumeState.MasterDiskFailed:
                case VolumeState.RecoveryDiskFailed:
                case VolumeState.RecoveryDegradedInSync:
                case VolumeState.RecoveryDegradedOutOfSync:
                case VolumeState.RecoveryDegradedUpdating:
                    return L10N.IAStorUtil.UT_1_0_66;
                case VolumeState.ParityMigration:
                case VolumeState.ParityMigrationPaused:
                case VolumeState.ParityMigrationResumed:
                    return L10N.IAStorUtil.UT_9_5_81;
                case VolumeState.ParityMigrationDegraded:
                    return L10N.IAStorUtil.UT_9_5_82;
                case VolumeState.MigrationQueued:
                    return L10N.IAStorUtil.UT_9_5_83;
                case VolumeState.WaitingForSwap:
                    return L10N.IAStorUtil.UT_9_5_84;
                case VolumeState.RecoveryFailed:
                case VolumeState.RecoveryMasterFailed:
                case VolumeState.RecoveryBothFailed:
                    return L10N.IAStorUtil.UT_9_5_85;
                case VolumeState.StartVerifyOnDegradedArray:
                case VolumeState.StartVerifyOnDegradedRecovery:
                    // These two branches use CultureInfo.CurrentCulture instead of the
                    // currentCulture argument.
                    return string.Format(CultureInfo.CurrentCulture, L10N.IAStorUtil.UT_9_5_86, vt.PercentComplete.ToString("N0", CultureInfo.CurrentCulture));
                case VolumeState.VerifyOnDegradedArray:
                case VolumeState.VerifyOnDegradedRecovery:
                    return string.Format(CultureInfo.CurrentCulture, L10N.IAStorUtil.UT_9_5_87, vt.PercentComplete.ToString("N0", CultureInfo.CurrentCulture));
                default:
                    // Any state not mapped here, including ones added later, shows the default
                    // label.
                    return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_58);
            }
        }
        /// <summary>
        /// Return the system volume string according to system volume status.
        /// </summary>
        /// <param name="vt">VolumeTable</param>
        /// <returns>If the volume is the system volume, return string 'Yes',or return string 'No'.</returns>
        public static string GetSystemVolumeDisplay(VolumeTable vt)
        {
            // Uses the same pair of labels as GetInitializedDisplay.
            return vt.SystemVolume ? L10N.IAStorUtil.UT_1_0_80 : L10N.IAStorUtil.UT_1_0_81;
        }
        /// <summary>
        /// Return the initialized string according to initialized status.
        /// </summary>
        /// <param name="vt">VolumeTable</param>
        /// <returns>If the volume has been initialized,return string 'Yes',or return string 'No'.</returns>
        public static string GetInitializedDisplay(VolumeTable vt)
        {
            return vt.Initialized ? L10N.IAStorUtil.UT_1_0_80 : L10N.IAStorUtil.UT_1_0_81;
        }
        /// <summary>
        /// Return the physical sector size display string.
        /// </summary>
        /// <param name="vt">VolumeTable</param>
        /// <param name="currentCulture">CultureInfo</param>
        /// <returns>Physical sector size display string.</returns>
        public static string GetPhysicalSectorSizeDisplay(VolumeTable vt, IFormatProvider currentCulture)
        {
            // Physical and logical sector sizes share one format template.
            return String.Format(currentCulture, L10N.IAStorUtil.UT_9_5_66, vt.PhysicalSectorSize.ToString(currentCulture));
        }

        /// <summary>
        /// Return the logical sector size display string.
        /// </summary>
        /// <param name="vt">VolumeTable</param>
        /// <param name="currentCulture">IFormatProvider</param>
        /// <returns>Logical sector size display string.</returns>
        public static string GetLogicalSectorSizeDisplay(VolumeTable vt, IFormatProvider currentCulture)
        {
            return String.Format(currentCulture, L10N.IAStorUtil.UT_9_5_66, vt.LogicalSectorSize.ToString(currentCulture));
        }

        /// <summary>
        /// Gets the parent array name from a Volume table
        /// </summary>
        /// <param name="sysData">System Data</param>
        /// <param name="vt">VolumeTable to get the parent Array</param>
        /// <returns>ArrayTable of the parent volume</returns>
        public static ArrayTable GetParentArrayTable(SystemData sysData, VolumeTable vt)
        {
            ArrayTable arrayTable = null;

            // Returns the first array whose Id matches, or null when none does; callers must check
            // for null.
            foreach (ArrayTable at in sysData.Arrays)
            {
                if (vt.ArrayId == at.Id)
                {
                    arrayTable = at;
                    break;
                }
            }
            return arrayTable;
        }
        /// <summary>
        /// Return the volumes' parent array name.
        /// array name has being modified. We reload default string format because ArrayName is from SRB.
        /// </summary>
        /// <param name="sysData">System Data</param>
        /// <param name="vt">VolumeTable</param>        
        /// <returns>Parent array name String.</returns>
        public static string GetParentArrayNameDisplay(SystemData sysData, VolumeTable vt, CultureInfo currentCulture)
        {
            ArrayTable parentArrayTable = GetParentArrayTable(sysData, vt);
            if (parentArrayTable != null)
            {
                return string.Format(currentCulture, "{0}", parentArrayTable.ArrayName);
            }
            return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_58);
        }

        /// <summary>
        /// Return the volumes' encryption status
        /// </summary>
        /// <param name="sysData">System Data</param>
        /// <param name="vt">VolumeTable</param>        
        /// <returns>Encryption status</returns>
        public static string GetVolumeEncryptionDisplay(SystemData sysData, VolumeTable vt, CultureInfo currentCulture)
        {
            ArrayTable parentArrayTable = GetParentArrayTable(sysData, vt);
            if (parentArrayTable != null)
            {
                // Mixed encryption counts as not encrypted; only a fully encrypted array shows the
                // first label.
                switch (parentArrayTable.Encrypted)
                {
                    case ArrayEncryptionState.Encrypted:
                        return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_80);
                    case ArrayEncryptionState.Unencrypted:
                    case ArrayEncryptionState.Mixed:
                        return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_81);
                    default:
                        return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_58);
                }
            }
            // A volume with no matching array gets the default label instead of throwing.
            return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_58);
        }

        /// <summary>
        /// Return the volumes' Cache status
        /// </summary>
        /// <param name="vt">VolumeTable</param>        
        /// <returns>Volume's Cache status</returns>
        public static string GetVolumeCacheDisplay(VolumeTable vt, CultureInfo currentCulture)
        {
            switch (vt.CacheState)
            {
                case VolumeCacheState.Disabled:
                    return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_82);
                case VolumeCacheState.WriteCache:
                case VolumeCacheState.WriteThroughCache:
                    // Write-back and write-through caches share one label, and Disabled has its
                    // own.
                    return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_83);
                default:
                    return string.Format(currentCulture, L10N.IAStorUtil.UT_1_0_58);
            }
        }

        /// <summary>
        /// Return the volume's strip size.
        /// </summary>
        /// <param name="vt">VolumeTable</param>
        /// <returns>The volume's strip size.</returns>
        public static string GetVolumeStripSizeDisplay(VolumeTable vt, CultureInfo currentCulture)
        {
            // Values up to 256 are doubled for the first unit, e.g. 64 gives 128. Larger values
            // are divided by 512, e.g. 1024 gives 2.
            if ((int)vt.StripSize <= 256)
            {
                return String.Format(currentCulture, L10N.IAStorUtil.UT_1_0_85, ((int)vt.StripSize) * 2);
            }
            else
            {
                // Integer division drops any remainder, e.g. 1500 / 512 gives 2.
                return String.Format(currentCulture, L10N.IAStorUtil.UT_1_0_53, ((int)vt.StripSize) / 512);
            }
        }

        /// <summary>
        /// Return the volume's update mode.
        /// </summary>
        /// <param name="vt">VolumeTable</param>
        /// <returns>The volume's update mode.</returns>
        public static string GetVolumeUpdateMode(VolumeTable vt, CultureInfo currentCulture)
        {
            if (vt.IsManualSync)
            {
                // Both branches fill the same template and differ only in the inserted mode text.
                return String.Format(currentCulture, L10N.IAStorUtil.UT_9_5_64, L10N.IAStorUtil.UT_9_5_70);
            }
            else
            {
                return String.Format(currentCulture, L10N.IAStorUtil.UT_9_5_64, L10N.IAStorUtil.UT_9_5_71);
            }
        }
        #endregion
        /// <summary>
        /// Return the volume's related disks
        /// </summary>
        /// <param name="sysData">System Data</param>
        /// <param name="vt">volume</param>
        /// <returns>The volume's related disks</returns>
        public static List<DiskTable> GetVolumeDisks(SystemData sysData, VolumeTable vt)
        {
            // Disks belong to a volume through its array, so every volume on an array gets the
            // same disks; the list is empty when none match.
            List<DiskTable> dtList = new List<DiskTable>();
            foreach (DiskTable dt in sysData.Disks)
            {
                if (dt.ArrayId == vt.ArrayId)
                {
                    dtList.Add(dt);
                }
            }
            return dtList;
        }
        /// <summary>
        /// Return the lenght of the volume's related disks
        /// </summary>
        /// <param name="sysData">System Data</param>
        /// <param name="vt">volume</param>
        /// <returns>The lenght of the volume's related disks.</returns>
        public static int GetVolumeDisksNumber(SystemData sysData, VolumeTable vt)
        {
            // Uses the same match as GetVolumeDisks, so the count equals that list's length
            // without building the list.
            int sum = 0;
            foreach (DiskTable dt in sysData.Disks)
            {
                if (dt.ArrayId == vt.ArrayId)
                {
                    sum++;
                }
            }
            return sum;
        }
    }
}
