/*
 * Builds a fixed SystemData for the report and snapshot tests, and gives tests a way to change
 * thread cultures without leaking them. The records point at one another through ids: controller
 * 1, array 1, RAID level 1, volume 1, and disks 1 and 2 on ports 1 and 2, with nothing on port 3.
 */
using System;
using System.Globalization;
using System.Threading;
using IAStorCommon;

namespace IAStorUtil.Tests
{
    /// <summary>
    /// A small system: a RAID controller, three ports (the last one empty), one array holding a
    /// RAID 1 volume on two member disks.
    /// </summary>
    internal static class Sample
    {
        /// <summary>
        /// A fixed en-US culture, which the report test passes in and uses for the expected
        /// Language line.
        /// </summary>
        internal static readonly CultureInfo English = new CultureInfo("en-US");

        internal static SystemData Create()
        {
            SystemData data = new SystemData();
            data.Controllers.Add(new ControllerTable { Id = 1, ControllerName = "Ctrl", RaidSupport = true, OromVersion = "1.2", DriverVersion = "3.4", MiddlewareVersion = "5.6" });
            data.Ports.Add(new PortTable { Id = 1, PortName = "0", Populated = true, IsInternal = true });
            data.Ports.Add(new PortTable { Id = 2, PortName = "1", Populated = true, IsInternal = true });
            // Port 3 leaves Populated and IsInternal false, so the report shows it as an empty
            // external port.
            data.Ports.Add(new PortTable { Id = 3, PortName = "2" });
            data.RaidLevels.Add(new RaidLevelTable { Id = 1, ControllerId = 1, RaidLevel = RaidType.Raid1 });
            // The array has no free space. The report test expects its 476940 to print as 466 GB.
            data.Arrays.Add(new ArrayTable(1) { ControllerId = 1, ArrayName = "Array_0000", TotalSize = 476940, FreeSize = 0 });
            // The volume is half the array's size because RAID 1 mirrors two disks, and the report
            // test expects its 238470 to print as 233 GB.
            data.Volumes.Add(new VolumeTable
            {
                Id = 1, ArrayId = 1, RaidLevelId = 1, VolumeName = "Volume_0000", State = VolumeState.Normal,
                TotalSize = 238470, StripSize = StripSize.Size64KB, SystemVolume = true, Initialized = true,
                PhysicalSectorSize = 512, LogicalSectorSize = 512, CacheState = VolumeCacheState.Disabled,
            });
            data.Disks.Add(Disk(1, 1, "SN-A"));
            data.Disks.Add(Disk(2, 2, "SN-B"));
            return data;
        }

        /// <summary>
        /// Runs the test and then gives the thread back the cultures it had.
        /// </summary>
        internal static void KeepingCultures(Action test)
        {
            // Both cultures are read before the test runs, since the test may change either one.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                test();
            }
            finally
            {
                // Restoring in finally keeps a failed assert from leaving later tests on another
                // culture.
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = uiCulture;
            }
        }

        /// <summary>
        /// Every disk belongs to array 1 on controller 1 and shares the same model, firmware and
        /// size. Only the id, port and serial number differ, which lets the report test expect
        /// identical disk blocks apart from the serial.
        /// </summary>
        internal static DiskTable Disk(uint id, uint portId, string serialNo)
        {
            return new DiskTable
            {
                Id = id, ArrayId = 1, PortId = portId, ControllerId = 1, SerialNo = serialNo, DiskModel = "ModelX",
                FirmwareVersion = "FW1", State = DiskState.Normal, Usage = DiskUsage.ArrayMember, TotalMB = 476940,
                WriteCacheEnabled = true, NcqSupport = true, CurrentSpeed = 3, PhysSectorSize = 512, LogSectorSize = 512,
            };
        }
    }
}
