/*
 * Checks the layout of the plain-text system report built from the sample system in English. The
 * report is split into lines and cut at its Software Information and Hardware Information
 * headings. System values that depend on the machine are checked only by label, while the software
 * and hardware sections are matched line for line. A final check switches to French and confirms
 * that gathering system information leaves the thread's cultures as they were.
 */
using System;
using System.Globalization;
using System.Linq;
using Xunit;

namespace IAStorUtil.Tests
{
    public class SystemReportTests
    {
        [Fact]
        public void TextReportListsSystemSoftwareAndHardware()
        {
            string report = null;
            // KeepingCultures wraps the report so that any culture change it makes cannot reach
            // later tests.
            Sample.KeepingCultures(() => report = SystemReportProvider.GetTextSystemReport(Sample.Create(), Sample.English, false));

            // Splitting on Environment.NewLine keeps empty items, so blank separator lines count
            // in the indexes below.
            string[] lines = report.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            int software = Array.IndexOf(lines, "Software Information");
            int hardware = Array.IndexOf(lines, "Hardware Information");

            Assert.Equal(new[] { "System Report", "", "System Information" }, lines.Take(3));
            string[] labels = { "OS name: ", "OS version: ", "System name: ", "System manufacturer: ", "System model: ", "Processor: ", "BIOS: " };
            string[] system = lines.Skip(3).Take(software - 3).ToArray();
            // The system section is the seven labelled lines plus one blank line.
            Assert.Equal(labels.Length + 1, system.Length);
            for (int i = 0; i < labels.Length; i++)
            {
                Assert.StartsWith(labels[i], system[i]);
            }
            // Item 5 is the Processor line, whose value ends in a clock-speed unit.
            Assert.EndsWith("Hz", system[5]);
            Assert.Equal("", system[labels.Length]);

            // The port count includes the empty port, which gives 3.
            Assert.Equal(new[]
            {
                "Library version: 1.0.0.0", "Language: " + Sample.English.DisplayName, "RAID controller: Ctrl",
                "Number of ports: 3", "Option ROM version: 1.2", "Driver version: 3.4", "Middleware version: 5.6", "",
            }, lines.Skip(software + 1).Take(hardware - software - 1));

            string[] disk = { "Port location: Internal", "Status: Normal", "Type: Hard disk drive", "Usage: Array member", "Size: 466 GB" };
            string[] diskRest = { "Model: ModelX", "Firmware: FW1", "System disk: No", "Password protected: No", "Cache mode: Write back",
                "Native command queuing: Yes", "Link speed: 6 Gb/s", "Physical sector size: 512 bytes", "Logical sector size: 512 bytes", "" };
            // The expected order is the array, then the volume, then one block per populated port
            // in port order, then the empty port. The last two empty items are a blank line and
            // the text after the final newline.
            string[] expected = new[]
            {
                "Name: Array_0000", "Size: 466 GB", "Free space: 0 GB", "Cache mode: Write through", "Number of volumes: 1",
                "Volume: Volume_0000", "Number of disks: 2", "Disk: SN-A", "Disk: SN-B", "",
                "Name: Volume_0000", "Status: Normal", "Type: RAID 1", "Size: 233 GB", "Strip size: 64 KB", "Volume cache: Write through",
                "System volume: Yes", "Initialized: Yes", "Verification errors found: 0", "Bad blocks found: 0",
                "Physical sector size: 512 bytes", "Logical sector size: 512 bytes", "Array: Array_0000", "Number of disks: 2",
                "Disk: SN-A", "Disk: SN-B", "",
                "Disk on port 0" }.Concat(disk).Concat(new[] { "Serial number: SN-A" }).Concat(diskRest)
                .Concat(new[] { "Disk on port 1" }).Concat(disk).Concat(new[] { "Serial number: SN-B" }).Concat(diskRest)
                .Concat(new[] { "Empty port", "Port: 2", "Port location: External", "", "" }).ToArray();
            Assert.Equal(expected, lines.Skip(hardware + 1));

            // The system section's English pass gives the thread back the cultures it had.
            Sample.KeepingCultures(() =>
            {
                // This sets both thread cultures to fr-FR. The asserts then expect them to be
                // unchanged after GetSystemInformation's English pass.
                L10NUtil.SwitchToCulture("fr-FR");
                SystemReportProvider.GetSystemInformation(CultureInfo.CurrentCulture);
                Assert.Equal("fr-FR", CultureInfo.CurrentCulture.Name);
                Assert.Equal("fr-FR", CultureInfo.CurrentUICulture.Name);
            });
        }
    }
}
