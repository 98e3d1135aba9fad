/*
 * Builds a plain-text system report from three sections. The first section holds WMI facts about
 * the operating system, the computer system, the processors and the BIOS. These are gathered by
 * GetSystemInformation in two passes, one in the caller's culture and one under en-US, and are
 * cached in static collections with an availability flag. The software and hardware sections are
 * rebuilt from a SystemData snapshot on every call, and the table converter classes do their
 * formatting. GetTextSystemReport triggers the WMI collection lazily when the cache isn't ready,
 * picks the cached lines for the requested language and joins everything under headings.
 * Subscribers to the static SystemInfoUpdated event are notified after each WMI pass.
 */
using System;
using static IAStorUtil.L10N.IAStorUtil;
using System.Globalization;
using System.Management;
using System.Collections.ObjectModel;
using System.Text;
using System.Threading;
using IAStorUtil.TableConverters;
using System.Reflection;
using Microsoft.Win32;
using System.Security;
using System.Security.Permissions;

namespace IAStorUtil
{
    public sealed class SystemReportProvider
    {
        private SystemReportProvider()
        {
        }

        /// <summary>
        /// Turns a clock speed read from WMI into text. Values below 1000 print as an integer with
        /// one unit suffix. Larger values are divided by 1000 and use the other suffix. For
        /// example, 800 gives 800 with the first suffix and 2400 gives 2.4 with the second.
        /// </summary>
        private static string FormatSpeed(long inSpeed, CultureInfo currentCulture)
        {
            float speedConverted = (float)0.0;
            string returnSpeed = "";

            // speed is 1000 for 1.0 GHz
            if (inSpeed < 1000)
            {
                returnSpeed = inSpeed.ToString(currentCulture) + UT_1_0_75.ToString(currentCulture);
            }
            else
            {
                // The division is done in float, so 1000 gives 1 and 3466 gives 3.466. The decimal
                // separator in the output comes from the culture passed in.
                speedConverted = ((float)inSpeed) / 1000;
                returnSpeed = speedConverted.ToString(currentCulture) + UT_1_0_76.ToString(currentCulture);
            }

            return returnSpeed;
        }

        /// <summary>
        /// Cached system lines in the caller's culture. GetSystemInformation replaces the
        /// collection on each run. The setter is public, so GetTextSystemReport checks it for null
        /// before use.
        /// </summary>
        public static Collection<string> SysInfo
        {
            get;
            set;
        }

        /// <summary>
        /// The same cached lines as SysInfo, but gathered in the second pass under en-US. This
        /// collection is used when an English report is requested.
        /// </summary>
        public static Collection<string> SysInfoEnglish
        {
            get;
            set;
        }

        /// <summary>
        /// Set to false when collection starts and to true after each pass. While it is false,
        /// GetTextSystemReport runs the WMI collection again before building a report.
        /// </summary>
        public static bool SysInfoAvailable
        {
            get;
            private set;
        }

        /// <summary>
        /// The link demand requires the immediate caller to hold unmanaged-code permission under
        /// code access security. The method queries four WMI classes and fills SysInfo, then
        /// switches the thread to en-US and fills SysInfoEnglish from the same searchers. The event
        /// is raised after each pass.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public static void GetSystemInformation(CultureInfo currentCulture)
        {
            // Fresh collections are assigned rather than cleared, so code still holding the
            // previous instances keeps the old lines.
            SysInfo = new Collection<string>();
            SysInfoEnglish = new Collection<string>();
            SysInfoAvailable = false;

            // Each searcher is created once and enumerated twice through Get(), once per pass, so
            // every query is executed against WMI again in the English pass.
            ObjectQuery operatingSystemQuery = new ObjectQuery("SELECT * FROM Win32_OperatingSystem");
            ManagementObjectSearcher operatingSystemSearcher = new ManagementObjectSearcher(operatingSystemQuery);

            ObjectQuery computerSystemQuery = new ObjectQuery("SELECT * FROM Win32_ComputerSystem");
            ManagementObjectSearcher computerSystemSearcher = new ManagementObjectSearcher(computerSystemQuery);

            ObjectQuery processorQuery = new ObjectQuery("SELECT * FROM Win32_processor");
            ManagementObjectSearcher processorSearcher = new ManagementObjectSearcher(processorQuery);

            ObjectQuery biosQuery = new ObjectQuery("SELECT * FROM Win32_BIOS");
            ManagementObjectSearcher biosSearcher = new ManagementObjectSearcher(biosQuery);

            foreach (ManagementObject operatingSystem in operatingSystemSearcher.Get())
            {
                // Each WMI property is converted with ToString directly. A null property value
                // throws here, which ends the collection before SysInfoAvailable is set.
                SysInfo.Add(UT_1_0_18.ToString(currentCulture) + operatingSystem["Caption"].ToString());
                // The WMI Version is combined with the service pack and build number taken from
                // Environment.OSVersion of the running process.
                SysInfo.Add(UT_1_0_19.ToString(currentCulture) + operatingSystem["Version"].ToString() + " " + Environment.OSVersion.ServicePack.ToString(currentCulture) +
                    " " + Environment.OSVersion.Version.Build.ToString(currentCulture));
                SysInfo.Add(UT_1_0_20.ToString(currentCulture) + operatingSystem["csname"].ToString());
            }

            foreach (ManagementObject computerSystem in computerSystemSearcher.Get())
            {
                SysInfo.Add(UT_1_0_21.ToString(currentCulture) + computerSystem["Manufacturer"].ToString());
                SysInfo.Add(UT_1_0_22.ToString(currentCulture) + computerSystem["model"].ToString());
            }

            foreach (ManagementObject processor in processorSearcher.Get())
            {
                // Each processor instance adds its own line, so a machine reporting two processors
                // gets two lines. MaxClockSpeed is parsed with Int64.Parse, which throws on a
                // non-numeric value, and the result goes through FormatSpeed.
                string processorDescription = processor["Manufacturer"].ToString() + " " + processor["Caption"].ToString() + " " + FormatSpeed(Int64.Parse(processor["MaxClockSpeed"].ToString()), currentCulture);
                SysInfo.Add(UT_1_0_23.ToString(currentCulture) + processorDescription);
            }

            foreach (ManagementObject bios in biosSearcher.Get())
            {
                SysInfo.Add(UT_1_0_24.ToString(currentCulture) + bios["Manufacturer"].ToString() + ", " + bios["SMBIOSBIOSVersion"].ToString());
            }

            // The empty string becomes a blank line that separates this block from the software
            // heading in the joined report.
            SysInfo.Add("");


            // The flag is set and the event raised before the English pass runs. A handler
            // reacting to this first event sees SysInfo filled while SysInfoEnglish is still
            // empty.
            SysInfoAvailable = true;

            RaiseEvent(new SystemInfoUpdatedEventArgs("SystemInfoUpdated"));

            // Set US english language, and keep the caller's cultures to give back after the pass
            CultureInfo previousCulture = Thread.CurrentThread.CurrentCulture;
            CultureInfo previousUICulture = Thread.CurrentThread.CurrentUICulture;
            // The second pass runs under en-US. The culture and UI culture saved just above are
            // assigned back once SysInfoEnglish is complete.
            L10NUtil.SwitchToCulture("en-US");

            foreach (ManagementObject operatingSystem in operatingSystemSearcher.Get())
            {
                // The labels here still receive the caller's currentCulture argument. This pass
                // differs from the first only in the thread culture set above.
                SysInfoEnglish.Add(UT_1_0_18.ToString(currentCulture) + operatingSystem["Caption"].ToString());
                SysInfoEnglish.Add(UT_1_0_19.ToString(currentCulture) + operatingSystem["Version"].ToString() + " " + Environment.OSVersion.ServicePack.ToString(currentCulture) +
                    " " + Environment.OSVersion.Version.Build.ToString(currentCulture));
                SysInfoEnglish.Add(UT_1_0_20.ToString(currentCulture) + operatingSystem["csname"].ToString());
            }

            foreach (ManagementObject computerSystem in computerSystemSearcher.Get())
            {
                SysInfoEnglish.Add(UT_1_0_21.ToString(currentCulture) + computerSystem["Manufacturer"].ToString());
                SysInfoEnglish.Add(UT_1_0_22.ToString(currentCulture) + computerSystem["model"].ToString());
            }

            foreach (ManagementObject processor in processorSearcher.Get())
            {
                string processorDescription = processor["Manufacturer"].ToString() + " " + processor["Caption"].ToString() + " " + FormatSpeed(Int64.Parse(processor["MaxClockSpeed"].ToString()), currentCulture);
                SysInfoEnglish.Add(UT_1_0_23.ToString(currentCulture) + processorDescription);
            }

            foreach (ManagementObject bios in biosSearcher.Get())
            {
                SysInfoEnglish.Add(UT_1_0_24.ToString(currentCulture) + bios["Manufacturer"].ToString() + ", " + bios["SMBIOSBIOSVersion"].ToString());
            }

            SysInfoEnglish.Add("");
            // Both thread cultures are restored so that code running after this method on the same
            // thread formats as before.
            Thread.CurrentThread.CurrentCulture = previousCulture;
            Thread.CurrentThread.CurrentUICulture = previousUICulture;

            // The flag is set and the event raised a second time, so each call notifies
            // subscribers twice. Only this second notification comes with both collections
            // complete.
            SysInfoAvailable = true;

            RaiseEvent(new SystemInfoUpdatedEventArgs("SystemInfoUpdated"));
        }

        /// <summary>
        /// This is a static event, raised with a null sender. Handlers run synchronously on the
        /// thread that calls GetSystemInformation or RaiseEvent.
        /// </summary>
        public static event EventHandler<SystemInfoUpdatedEventArgs> SystemInfoUpdated;

        /// <summary>
        /// The delegate is copied to a local before the null check, so an unsubscribe between the
        /// check and the call can't leave a null delegate to invoke.
        /// </summary>
        public static void RaiseEvent(SystemInfoUpdatedEventArgs updateReason)
        {
            EventHandler<SystemInfoUpdatedEventArgs> handler = SystemInfoUpdated;

            if (handler != null)
            {
                handler(null, updateReason);
            }
        }

        /// <summary>
        /// Builds the software section. It holds the optional install version, the assembly
        /// version, the culture's display name and then a group of lines per controller, and it
        /// ends with a blank line.
        /// </summary>
        public static Collection<string> GetSoftwareInformation(SystemData sysData, CultureInfo currentCulture)
        {
            Collection<string> softwareInfo = new Collection<string>();

            // The result is null when the registry key or value is absent or reading it throws a
            // SecurityException. In that case the install line is left out entirely.
            string installValue = getInstallVersion();

            if (installValue != null)
            {
                softwareInfo.Add(UT_1_0_15.ToString(currentCulture) + installValue);
            }

            // These cannot fail, since they are local dll memory
            softwareInfo.Add(UT_1_0_17.ToString(currentCulture) + AssemblyVersion);
            softwareInfo.Add(UT_1_0_32.ToString(currentCulture) + currentCulture.DisplayName);

            // Driver and Middleware information
            foreach (ControllerTable ctrl in sysData.Controllers)
            {
                // RAID-capable controllers are labeled with one string and also get the
                // OromVersion line below. Other controllers use a different label and get no such
                // line.
                if (ctrl.RaidSupport)
                {
                    softwareInfo.Add(UT_1_0_25.ToString(currentCulture) + ctrl.ControllerName.ToString());
                }
                else
                {
                    softwareInfo.Add(UT_9_5_100.ToString(currentCulture) + ctrl.ControllerName.ToString());
                }
                
                // This is the total of sysData.Ports, not a per-controller count, so the same
                // number repeats under every controller.
                softwareInfo.Add(UT_1_0_26.ToString(currentCulture) + sysData.Ports.Count);
                
                if (ctrl.RaidSupport)
                {
                    softwareInfo.Add(UT_1_0_27.ToString(currentCulture) + ctrl.OromVersion.ToString());
                }

                softwareInfo.Add(UT_1_0_28.ToString(currentCulture) + ctrl.DriverVersion.ToString());
                softwareInfo.Add(UT_1_0_34.ToString(currentCulture) + ctrl.MiddlewareVersion.ToString());
            }

            softwareInfo.Add("");

            return softwareInfo;
        }
        
        /// <summary>
        /// Reads the LastKitInstalled value from a fixed key under HKEY_LOCAL_MACHINE. It returns
        /// null when the key or the value is missing, and also when opening the key raises a
        /// SecurityException. The string cast throws InvalidCastException for a non-string value,
        /// and that exception isn't caught here.
        /// </summary>
        private static string getInstallVersion()
        {
            string swValue = null;

            try
            {
                RegistryKey installKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Intel\IRST");

                if (installKey != null)
                {
                    swValue = (string)installKey.GetValue("LastKitInstalled");
                    installKey.Close();
                }
            }
            catch (System.Security.SecurityException)
            {
            }

            return swValue;
        }

        public static string AssemblyVersion
        {
            get
            {
                string version = "0.0.0.0";

                Assembly executingAssembly = Assembly.GetExecutingAssembly();
                if (executingAssembly != null)
                {
                    AssemblyName assemblyInfo = executingAssembly.GetName();
                    if (assemblyInfo != null)
                    {
                        version = assemblyInfo.Version.ToString();
                    }
                }

                return version;
            }
        }
        
        /// <summary>
        /// Emits four blocks in a fixed order: arrays, volumes, disks and then empty ports. Each
        /// entry ends with an empty line, and the formatting of every value is delegated to the
        /// converter classes.
        /// </summary>
        public static Collection<string> GetHardwareInformation(SystemData sysData, CultureInfo currentCulture)
        {
            Collection<string> hardwareInfo = new Collection<string>();

            // Only the first NV cache entry is used. Its cache-mode line is added to every
            // accelerated volume and disk, and it is skipped when no entry exists.
            NVCacheTable nvc = sysData.Nvcs != null && sysData.Nvcs.Count > 0 ? sysData.Nvcs[0] : null;

            // Raid information
            foreach (ArrayTable array in sysData.Arrays)
            {
                // For each array the lines are: name, total size, free size and write cache, then
                // a volume count followed by one line per volume, then a disk count followed by
                // one serial line per disk.
                hardwareInfo.Add(UT_1_0_49.ToString(currentCulture) + array.ArrayName.ToString(currentCulture));
                hardwareInfo.Add(UT_1_0_11.ToString(currentCulture) + ArrayTableConverters.GetDisplayTotalSize(array, currentCulture));
                hardwareInfo.Add(UT_1_0_36.ToString(currentCulture) + ArrayTableConverters.GetDisplayFreeSize(array, currentCulture));
                hardwareInfo.Add(UT_1_0_35.ToString(currentCulture) + ArrayTableConverters.GetWriteCacheDisplay(array, currentCulture));
                hardwareInfo.Add(UT_1_0_39.ToString(currentCulture) + ArrayTableConverters.GetArrayVolumesNumber(sysData, array).ToString(currentCulture));
                
                foreach (VolumeTable vol in ArrayTableConverters.GetArrayVolumes(sysData, array))
                {
                    hardwareInfo.Add(UT_1_0_40.ToString(currentCulture) + vol.VolumeName.ToString(currentCulture));
                }

                hardwareInfo.Add(UT_1_0_37.ToString(currentCulture) + ArrayTableConverters.GetArrayDisksNumber(sysData, array).ToString(currentCulture));
                
                foreach (DiskTable disk in ArrayTableConverters.GetArrayDisks(sysData, array))
                {
                    hardwareInfo.Add(UT_1_0_38.ToString(currentCulture) + disk.SerialNo);
                }

                hardwareInfo.Add("");
            }

            // Volume information
            foreach (VolumeTable volume in sysData.Volumes)
            {
                hardwareInfo.Add(UT_1_0_49.ToString(currentCulture) + volume.VolumeName.ToString(currentCulture));
                hardwareInfo.Add(UT_1_0_1.ToString(currentCulture) + VolumeTableConverters.GetVolumeStatusDisplay(volume, currentCulture));
                hardwareInfo.Add(UT_1_0_43.ToString(currentCulture) + VolumeTableConverters.GetVolumeRaidLevel(sysData, volume, currentCulture));

                // The usage line appears only for cache or extra-space volumes. Those same volumes
                // skip the system-volume and verification lines further down.
                if (volume.IsNVCache || volume.IsExtraSpaceVol)
                {
                    hardwareInfo.Add(UT_1_0_47.ToString(currentCulture) + VolumeTableConverters.GetVolumeUsageDisplay(sysData, volume));
                }

                hardwareInfo.Add(UT_1_0_11.ToString(currentCulture) + VolumeTableConverters.GetDisplaySize(volume, currentCulture));
                hardwareInfo.Add(UT_1_0_44.ToString(currentCulture) + VolumeTableConverters.GetVolumeStripSizeDisplay(volume, currentCulture));

                if (volume.IsAccelerated && nvc != null)
                {
                    hardwareInfo.Add(NvcacheTableConverters.GetCacheModeString(nvc, currentCulture));
                }

                // The update-mode line is added only when the volume's RAID level resolves to
                // RaidType.Irrt. An unknown RaidLevelId yields null, and the line is then skipped.
                RaidLevelTable volRaidLevel = sysData.GetRaidLevelById(volume.RaidLevelId);
                if (volRaidLevel != null && volRaidLevel.RaidLevel == RaidType.Irrt)
                {
                    hardwareInfo.Add(VolumeTableConverters.GetVolumeUpdateMode(volume, currentCulture));
                }
                
                hardwareInfo.Add(UT_1_0_42.ToString(currentCulture) + VolumeTableConverters.GetVolumeCacheDisplay(volume, currentCulture));

                if (!volume.IsNVCache && !volume.IsExtraSpaceVol)
                {
                    hardwareInfo.Add(UT_1_0_41.ToString(currentCulture) + VolumeTableConverters.GetSystemVolumeDisplay(volume));
                    
                    // Display Initialized and Verification information in native report
                    // Verification information is per volume, but is shown per disk
                    // therefore falls under "Raid Disks"                   
                    hardwareInfo.Add(UT_9_5_61.ToString(currentCulture) + VolumeTableConverters.GetInitializedDisplay(volume));
                    hardwareInfo.Add(UT_9_5_62.ToString(currentCulture) + volume.VerifyErrors.ToString(currentCulture));
                    hardwareInfo.Add(UT_9_5_63.ToString(currentCulture) + volume.VerifyBadBlocks.ToString(currentCulture));
                }
                
                hardwareInfo.Add(UT_1_0_12.ToString(currentCulture) + VolumeTableConverters.GetPhysicalSectorSizeDisplay(volume, currentCulture));
                hardwareInfo.Add(UT_1_0_13.ToString(currentCulture) + VolumeTableConverters.GetLogicalSectorSizeDisplay(volume, currentCulture));
                hardwareInfo.Add(UT_1_0_45.ToString(currentCulture) + VolumeTableConverters.GetParentArrayNameDisplay(sysData, volume, currentCulture));
                hardwareInfo.Add(UT_1_0_37.ToString(currentCulture) + VolumeTableConverters.GetVolumeDisksNumber(sysData, volume));
                                                
                foreach (DiskTable disk in VolumeTableConverters.GetVolumeDisks(sysData, volume))
                {
                    hardwareInfo.Add(UT_1_0_38.ToString(currentCulture) + disk.SerialNo);
                }

                hardwareInfo.Add("");
            }

            // Disk information
            foreach (DiskTable disk in sysData.Disks)
            {
                // The disk name is added without a label prefix, so it acts as the heading of the
                // disk's block.
                hardwareInfo.Add(DiskTableConverters.GetDiskName(sysData, disk, currentCulture));
                hardwareInfo.Add(UT_1_0_4.ToString(currentCulture) + DiskTableConverters.GetDiskLocation(sysData, disk));
                hardwareInfo.Add(UT_1_0_1.ToString(currentCulture) + DiskTableConverters.GetDiskStatusDisplay(disk));
                hardwareInfo.Add(UT_1_0_43.ToString(currentCulture) + DiskTableConverters.GetDiskTypeDisplay(disk));

                // The usage line is added only when the disk's controller is found and supports
                // RAID.
                ControllerTable controller = sysData.GetControllerById(disk.ControllerId);
                if (controller != null && controller.RaidSupport)
                {
                    hardwareInfo.Add(UT_1_0_47.ToString(currentCulture) + DiskTableConverters.GetDiskUsageDisplay(sysData, disk));
                }

                if (disk.IsAccelerated && nvc != null)
                {
                    hardwareInfo.Add(NvcacheTableConverters.GetCacheModeString(nvc, currentCulture));
                }

                hardwareInfo.Add(UT_1_0_11.ToString(currentCulture) + DiskTableConverters.GetDisplaySize(disk, currentCulture));
                hardwareInfo.Add(UT_1_0_7.ToString(currentCulture) + disk.SerialNo);
                hardwareInfo.Add(UT_1_0_6.ToString(currentCulture) + disk.DiskModel);
                hardwareInfo.Add(UT_1_0_8.ToString(currentCulture) + disk.FirmwareVersion);

                ArrayTable array = sysData.GetArrayById(disk.ArrayId);
                // The system-disk line is added when the disk belongs to no known array, or to an
                // array that holds no cache volume.
                if ((array == null) || (array != null && !array.ContainsCacheVolume(sysData)))
                {
                    hardwareInfo.Add(UT_1_0_10.ToString(currentCulture) + DiskTableConverters.GetSystemDiskDisplay(disk));
                }

                hardwareInfo.Add(UT_1_0_56.ToString(currentCulture) + DiskTableConverters.GetDiskPasswordProtectedStateDisplay(disk));
                hardwareInfo.Add(UT_1_0_35.ToString(currentCulture) + DiskTableConverters.GetDiskWCDisplay(disk));
                hardwareInfo.Add(UT_1_0_9.ToString(currentCulture) + DiskTableConverters.GetDiskNcqDisplay(disk));
                // CurrentSpeed values 0 through 3 each select their own speed string. Any other
                // value, for example 4, falls through to the default string.
                switch (disk.CurrentSpeed)
                {
                    case 1:
                        hardwareInfo.Add(UT_1_0_5.ToString(currentCulture) + UT_10_0_2.ToString(currentCulture));
                        break;

                    case 2:
                        hardwareInfo.Add(UT_1_0_5.ToString(currentCulture) + UT_10_0_3.ToString(currentCulture));
                        break;

                    case 3:
                        hardwareInfo.Add(UT_1_0_5.ToString(currentCulture) + UT_10_0_4.ToString(currentCulture));
                        break;

                    case 0:
                        hardwareInfo.Add(UT_1_0_5.ToString(currentCulture) + UT_10_5_32.ToString(currentCulture));
                        break;

                    default:
                        hardwareInfo.Add(UT_1_0_5.ToString(currentCulture) + UT_10_0_5.ToString(currentCulture));
                        break;
                }

                hardwareInfo.Add(UT_1_0_12.ToString(currentCulture) + DiskTableConverters.GetPhysSectorSizeDisplay(disk, currentCulture));
                hardwareInfo.Add(UT_1_0_13.ToString(currentCulture) + DiskTableConverters.GetLogSectorSizeDisplay(disk, currentCulture));
                hardwareInfo.Add("");
            }

            // Port information
            foreach (PortTable port in sysData.Ports)
            {
                // Only ports with nothing attached, meaning neither a device nor a multiplier, are
                // listed. Each one gets a header, its name and its location.
                if (!port.Populated && !port.MultiplierAttached)
                {
                    hardwareInfo.Add(UT_1_0_14.ToString(currentCulture));
                    hardwareInfo.Add(UT_1_0_3.ToString(currentCulture) + port.PortName.ToString(currentCulture));
                    hardwareInfo.Add(UT_1_0_4.ToString(currentCulture) + PortTableConverters.GetPortLocation(port, currentCulture));
                    hardwareInfo.Add("");
                }
            }

            return hardwareInfo;
        }

        /// <summary>
        /// Joins the report with AppendLine in this order: title, blank line, system heading and
        /// system lines, software heading and lines, then hardware heading and lines.
        /// </summary>
        public static string GetTextSystemReport(SystemData sysData, CultureInfo currentCulture, bool englishReport)
        {
            StringBuilder systemReport = new StringBuilder();    

            // The WMI collection runs synchronously on first use. It also runs again when an
            // earlier call threw before SysInfoAvailable became true. Either way,
            // SystemInfoUpdated is raised twice from inside report building.
            if ((SysInfoEnglish == null) || (SysInfo == null) || (!SysInfoAvailable))
            {
                GetSystemInformation(currentCulture);
            }

            Collection<string> usedSysInfo = SysInfo;

            // englishReport only chooses which cached system lines are used. The headings and the
            // software and hardware sections are still built with currentCulture.
            if (englishReport == true)
            {
                usedSysInfo = SysInfoEnglish;
            }

            Collection<string> softwareInfo = GetSoftwareInformation(sysData, currentCulture);
            Collection<string> hardwareInfo = GetHardwareInformation(sysData, currentCulture);

            systemReport.AppendLine(UT_1_0_30.ToString(currentCulture));
            systemReport.AppendLine();
            systemReport.AppendLine(UT_1_0_77.ToString(currentCulture));

            foreach (string row in usedSysInfo)
            {
                systemReport.AppendLine(row);
            }

            systemReport.AppendLine(UT_1_0_31.ToString(currentCulture));
            foreach (string row in softwareInfo)
            {
                systemReport.AppendLine(row);
            }

            systemReport.AppendLine(UT_1_0_79.ToString(currentCulture));
            foreach (string row in hardwareInfo)
            {
                systemReport.AppendLine(row);
            }

            return systemReport.ToString();
        }
    }

    /// <summary>
    /// Carries a free-form reason string. The only value passed in this code is SystemInfoUpdated.
    /// </summary>
    public class SystemInfoUpdatedEventArgs : EventArgs
    {
        public string UpdateReason
        {
            get;
            private set;
        }

        public SystemInfoUpdatedEventArgs(string reason)
        {
            UpdateReason = reason;
        }
    }
}
