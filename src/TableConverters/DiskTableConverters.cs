/*
 * Turns DiskTable values into display strings, mostly by choosing a resource from the aliased
 * IAStorUtil resource class. Members that depend on the port first find the disk's PortTable in
 * SystemData. The usage text for an array member also looks up the disk's ArrayTable and asks
 * whether it holds an Irrt or a RaidSdr0 volume. UT_1_0_58 is the fallback used wherever no port,
 * state or mapping applies. Most members read dt without a null check, so callers must pass a
 * non-null disk.
 */
using System;
using System.Globalization;

namespace IAStorUtil.TableConverters
{
    using IAStorUtil = IAStorUtil.L10N.IAStorUtil;

    public sealed class DiskTableConverters
    {
        //private constructor to prohibit creating an instance of this class
        private DiskTableConverters(){}

        /// <summary>
        /// Linear scan that returns the first port whose Id equals dt.PortId. Returns null when
        /// either argument is null or no port matches.
        /// </summary>
        public static PortTable GetDiskPortTable(SystemData sysData, DiskTable dt)
        {
            PortTable port = null;
            if (dt != null && sysData != null)
            {
                //look for port with matching id
                foreach (PortTable pt in sysData.Ports)
                {
                    if (pt.Id == dt.PortId)
                    { 
                        //this is the port
                        port = pt;
                        break;
                    }
                }
            }

            return port;
        }

        public static string GetDiskName(SystemData sysData, DiskTable dt, CultureInfo currentCulture)
        {
            // The name is UT_1_0_86 followed by the port's name, or by UT_1_0_58 when no port is
            // found.
            string diskName = string.Format(currentCulture, IAStorUtil.UT_1_0_86);
            PortTable port = DiskTableConverters.GetDiskPortTable(sysData, dt);
            if (port != null)
            {
                diskName += string.Format(currentCulture, port.PortName);                
            }
            else
            {
                diskName += string.Format(currentCulture, IAStorUtil.UT_1_0_58);
            }
            return diskName;
        }

        public static string GetDiskLocation(SystemData sysData, DiskTable dt)
        {
            // A found port gives UT_1_0_97 when internal and UT_1_0_98 otherwise. A missing port
            // falls back to UT_1_0_58.
            PortTable port = DiskTableConverters.GetDiskPortTable(sysData, dt);
            if (port != null)
            {
                if (port.IsInternal)
                {
                    return IAStorUtil.UT_1_0_97;
                }
                else
                {
                    return IAStorUtil.UT_1_0_98;
                }
            }
            else
            {
                return IAStorUtil.UT_1_0_58;
            }
        }

        public static string GetSystemDiskDisplay(DiskTable dt)
        {
            // UT_1_0_80 and UT_1_0_81 form the true/false pair that the NCQ, encryption and
            // password displays also use.
            if (dt.SystemDisk)
            {
                return IAStorUtil.UT_1_0_80;
            }
            else
            {
                return IAStorUtil.UT_1_0_81;
            }
        }

        public static string GetDiskNcqDisplay(DiskTable dt)
        {
            if (dt.NcqSupport)
            {
                return IAStorUtil.UT_1_0_80;
            }
            else
            {
                return IAStorUtil.UT_1_0_81;
            }
        }

        public static string GetPhysSectorSizeDisplay(DiskTable dt, IFormatProvider currentCulture)
        {
            // Physical and logical sector sizes share the UT_9_5_66 template, with the number
            // formatted in the given culture.
            return string.Format(currentCulture, IAStorUtil.UT_9_5_66, dt.PhysSectorSize.ToString(currentCulture));
        }

        public static string GetLogSectorSizeDisplay(DiskTable dt, IFormatProvider currentCulture)
        {
            return string.Format(currentCulture, IAStorUtil.UT_9_5_66, dt.LogSectorSize.ToString(currentCulture));
        }

        public static string GetDisplaySizeMB(DiskTable dt, IFormatProvider currentCulture)
        {
            // N0 adds group separators and no decimals, so 953869 shows as "953,869" in en-US
            // before it goes into UT_1_0_53.
            return string.Format(currentCulture, IAStorUtil.UT_1_0_53, dt.TotalMB.ToString("N0", currentCulture));
        }

        public static string GetDisplaySize(DiskTable dt, CultureInfo currentCulture)
        {
            // 1048576 is 1024 × 1024, so this converts MB to TB. For example, 1,907,729 MB gives
            // about 1.819, which rounds to 1.8 and uses the TB template UT_10_5_1.
            double dispSizeTB = dt.TotalMB / 1048576.0;
            if (dispSizeTB >= 1.0)
            {
                dispSizeTB = Math.Round(dispSizeTB, 1);
                return string.Format(currentCulture, IAStorUtil.UT_10_5_1, dispSizeTB.ToString("F1", currentCulture));
            }
            else
            {
                // Below 1 TB the size is shown in whole GB: 953,869 MB / 1024 ≈ 931.51, which
                // rounds to 932. A disk just under 1 TB, such as 1,048,575 MB, therefore shows as
                // 1,024 GB rather than switching to TB.
                double dispSizeGB = dt.TotalMB / 1024.0;
                return string.Format(currentCulture, IAStorUtil.UT_1_0_54, Math.Round(dispSizeGB).ToString("N0", currentCulture));
            }
        }

        public static string GetDiskStatusDisplay(DiskTable dt)
        {
            // Each listed DiskState maps to its own resource. Unsupported shares UT_1_1_100 with
            // the unsupported usage text, and any unlisted state gives UT_1_0_58.
            switch(dt.State)
            {
                case DiskState.Failed:
                    return IAStorUtil.UT_1_0_67;
                case DiskState.Missing:
                    return IAStorUtil.UT_1_0_89;
                case DiskState.Offline:
                    return IAStorUtil.UT_1_0_90;
                case DiskState.SmartEventTriggered:
                    return IAStorUtil.UT_1_0_91;
                case DiskState.Normal:
                    return IAStorUtil.UT_1_0_65;
                case DiskState.ConfigIsUprev:
                    return IAStorUtil.UT_1_0_87;
                case DiskState.Locked:
                    return IAStorUtil.UT_1_0_73;
                case DiskState.Unsupported:
                    return IAStorUtil.UT_1_1_100;
                default:
                    return IAStorUtil.UT_1_0_58;
            }
        }

        public static string GetDiskTypeDisplay(DiskTable dt)
        {
            // Either SSD flag selects UT_10_5_4; UT_10_5_2 is used only when both are false.
            if ((dt.IsSsd == true) || (dt.IsIntelSsd == true))
            {
                return IAStorUtil.UT_10_5_4;
            }
            else
            {
                return IAStorUtil.UT_10_5_2;
            }
        }

        public static string GetDiskUsageDisplay(SystemData sysData, DiskTable dt)
        {
            switch(dt.Usage)
            {
                case DiskUsage.Spare:
                    return IAStorUtil.UT_1_0_93;
                case DiskUsage.PassThru:
                case DiskUsage.PassThruReadOnlyMount:
                    return IAStorUtil.UT_1_0_92;
                case DiskUsage.Accelerated:
                    return IAStorUtil.UT_9_5_8;
                case DiskUsage.ArrayMember:
                    // sysData must not be null in this branch, because it is dereferenced
                    // directly. If no array matches the id, the volume checks are skipped and the
                    // result is UT_9_5_67.
                    ArrayTable a = sysData.GetArrayById(dt.ArrayId);
                    if (a != null)
                    {
                        // Recovery is tested before cache, so an array holding both an Irrt and a
                        // RaidSdr0 volume reports the recovery text. Within that case the master
                        // disk gets UT_9_5_69 and other members get UT_9_5_68. Each of the two
                        // checks rescans every volume in sysData.
                        if (a.ContainsRecoveryVolume(sysData))
                        {
                            if (dt.MasterDisk == true)
                            {
                                return IAStorUtil.UT_9_5_69;
                            }
                            else
                            {
                                return IAStorUtil.UT_9_5_68;
                            }
                        }
                        else if (a.ContainsCacheVolume(sysData))
                        {
                            return IAStorUtil.UT_10_5_3;
                        }
                    }
                    // Reached for a plain array member, or when the array is not found or holds
                    // neither special volume.
                    return IAStorUtil.UT_9_5_67;
                case DiskUsage.OfflineArray:
                    return IAStorUtil.UT_10_5_5;
                case DiskUsage.DiskUsageUnsupported:
                    return IAStorUtil.UT_1_1_100;
                case DiskUsage.None:
                default:
                    return IAStorUtil.UT_1_0_58;
            }
        }

        public static string GetDiskEncryptionStateDisplay(DiskTable dt)
        {
            // While the encryption state is changing, UT_1_0_96 is shown whatever EncryptState
            // holds.
            if (dt.EncryptStateChanging == false)
            {
                switch (dt.EncryptState)
                {
                    case DiskEncryptionState.Encrypted:
                        return IAStorUtil.UT_1_0_80;
                    case DiskEncryptionState.Unencrypted:
                        return IAStorUtil.UT_1_0_81;
                    default:
                        return IAStorUtil.UT_1_0_58;
                }
            }
            else
            {
                return IAStorUtil.UT_1_0_96;
            }
        }

        public static string GetDiskPasswordProtectedStateDisplay(DiskTable dt)
        {
            // High and Max both count as protected, and None and Unknown as not. Any other value
            // gives UT_1_0_58.
            switch(dt.LockSecuritySettings)
            {
                case DiskLockSecurity.High:
                case DiskLockSecurity.Max:
                    return IAStorUtil.UT_1_0_80;
                case DiskLockSecurity.None:
                case DiskLockSecurity.Unknown:
                    return IAStorUtil.UT_1_0_81;
                default:
                    return IAStorUtil.UT_1_0_58;
            }
        }

        public static string GetDiskWCDisplay(DiskTable dt)
        {
            if (dt.WriteCacheEnabled == true)
            {
                return IAStorUtil.UT_1_0_99;
            }
            else
            {
                return IAStorUtil.UT_1_0_82;
            }
        }

        public static string GetDiskSerialNumberDisplay(DiskTable dt)
        {
            // An empty serial gives UT_10_0_1. SerialNo must not be null, because its Length is
            // read directly.
            if ((dt.SerialNo.Length == 0))
            {
                return IAStorUtil.UT_10_0_1;
            }
            else
            {
                return dt.SerialNo;
            }
        }
    }
}
