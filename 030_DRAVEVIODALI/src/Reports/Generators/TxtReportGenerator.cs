/*
 * Writes two plain-text reports for a DALI device into a destination folder, creating the folder
 * when needed. The configuration report lists, per output, the devices with their group and type,
 * then the active groups with their members. The emergency report lists test results for emergency
 * devices discovered at runtime. Both switch OutputFileName to a .txt extension, overwrite any
 * file with that name and return its full path. Columns are aligned only by padding cells to fixed
 * widths, and the configuration report opens with a localized ConstWidthFont line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DRAVEVIO.DALI.Dali.Reports;
using DRAVEVIO.DALI.Interfaces;
using DRAVEVIO.DALI.Model;
using DRAVEVIO.DALI.Reports;
using DRAVEVIO.DALI.Utils;

namespace DRAVEVIO.DALI.Reports.Generators
{
    public class TxtReportGenerator : ReportGeneratorBase
    {
        private const string CommonSeparator =
            "-----------------------------------------------------------------------------------------------------------------------------------";

        private const string EmergencySeparator =
            "--------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------";

        /// <summary>
        /// This is the width of the first column in both configuration tables. JoinInMultiline
        /// receives a padding of 60 to match it, so wrapped members line up under the second
        /// column.
        /// </summary>
        private const int ItemNumberAndNameLength = 60;

        private const int AssignmentLength = 60;

        /// <summary>
        /// Each of the eight emergency columns is padded to this width. PadRight never truncates,
        /// so longer text pushes the later columns right.
        /// </summary>
        private const int PaddingForEmergencyItems = 30;

        public TxtReportGenerator(string outputFileName) : base(outputFileName)
        {
            ReportGeneratorType = "TXT";
        }

        public override string GenerateReport(IReportableDaliDevice daliDevice, ILocalizedStringProvider lsp, string destinationDirectory)
        {
            // The base cancellation flag is reset at the start of every run.
            IsCancelled = false;
            if (!Directory.Exists(destinationDirectory))
            {
                Directory.CreateDirectory(destinationDirectory);
            }
            // ChangeExtension replaces any existing extension, so report.pdf becomes report.txt.
            // The new name stays in OutputFileName for later calls.
            OutputFileName = Path.ChangeExtension(OutputFileName, "txt");
            var fileName = Path.Combine(destinationDirectory, OutputFileName);
            // File.CreateText overwrites an existing file, and the using block closes it even if
            // rendering throws.
            using (var sw = File.CreateText(fileName))
            {
                sw.WriteLine(lsp.Localize("ConstWidthFont"));
                sw.WriteLine(daliDevice.DeviceName + Environment.NewLine);
                sw.WriteLine(lsp.Localize("CytezaAddress") + ":" + daliDevice.IndividualAddress + Environment.NewLine);
                // Outputs are rendered in index order, each as a device table followed by a group
                // table with blank lines between. A final separator closes the report.
                for (byte channel = 0; channel < daliDevice.NumberOfDaliOutputs; ++channel)
                {
                    sw.WriteLine(CommonSeparator + Environment.NewLine);
                    RenderEvgHeader(channel, sw, lsp);
                    RenderSlaves(channel, daliDevice, sw);
                    sw.WriteLine();
                    sw.WriteLine();
                    RenderGroupHeader(sw, lsp);
                    RenderGroups(channel, daliDevice, sw, lsp);
                    sw.WriteLine();
                }
                sw.WriteLine(CommonSeparator);
            }
            return fileName;
        }

        /// <summary>
        /// The header lines carry the user, email, building and creation date from
        /// reportAdditionalInformation, each followed by a blank line.
        /// </summary>
        public override string GenerateEmergencyTestReport(IReportableDaliDevice device, ILocalizedStringProvider lsp, string destinationDirectory, ReportAdditionalInformation reportAdditionalInformation)
        {
            IsCancelled = false;
            if (!Directory.Exists(destinationDirectory))
            {
                Directory.CreateDirectory(destinationDirectory);
            }

            OutputFileName = Path.ChangeExtension(OutputFileName, "txt");
            var fileName = Path.Combine(destinationDirectory, OutputFileName);
            using (var sw = File.CreateText(fileName))
            {
                sw.WriteLine(device.DeviceName + Environment.NewLine);
                sw.WriteLine(lsp.Localize("CytezaAddress") + ": " + device.IndividualAddress + Environment.NewLine);
                sw.WriteLine(lsp.Localize("User") + ": " + reportAdditionalInformation.UserName + Environment.NewLine);
                sw.WriteLine(lsp.Localize("Email") + ": " + reportAdditionalInformation.UserEmail + Environment.NewLine);
                sw.WriteLine(lsp.Localize("BuildingInformation") + ": " + reportAdditionalInformation.BuildingInformation + Environment.NewLine);
                sw.WriteLine(lsp.Localize("CreationDate") + ": " + reportAdditionalInformation.DateOfCreation + Environment.NewLine);
                // Unlike GenerateReport, this report writes no closing separator after the last
                // output.
                for (byte channel = 0; channel < device.NumberOfDaliOutputs; ++channel)
                {
                    sw.WriteLine(EmergencySeparator + Environment.NewLine);
                    RenderEmergencyHeader(channel, sw, lsp);
                    RenderEmergencyDevicesTests(channel, device, sw, lsp);
                }
            }
            return fileName;
        }

        private void RenderEmergencyHeader(byte channel, StreamWriter sw, ILocalizedStringProvider lsp)
        {
            // Output headings are labelled from the letter 'A' offset by the channel index through
            // ExtensionMethods.Offset.
            sw.WriteLine($"{lsp.Localize("Output")} {Utils.ExtensionMethods.Offset('A', channel)}" + Environment.NewLine);
            sw.Write(lsp.Localize("EvgInformation").ToString().PadRight(PaddingForEmergencyItems));
            sw.Write(lsp.Localize("BatteryCapacity").ToString().PadRight(PaddingForEmergencyItems));
            sw.Write(lsp.Localize("TestType").ToString().PadRight(PaddingForEmergencyItems));
            sw.Write(lsp.Localize("TestResult").ToString().PadRight(PaddingForEmergencyItems));
            sw.Write(lsp.Localize("LampFault").ToString().PadRight(PaddingForEmergencyItems));
            sw.Write(lsp.Localize("ConverterFault").ToString().PadRight(PaddingForEmergencyItems));
            sw.Write(lsp.Localize("InhibitMode").ToString().PadRight(PaddingForEmergencyItems));
            sw.Write(lsp.Localize("RestMode").ToString().PadRight(PaddingForEmergencyItems));
            sw.Write(Environment.NewLine);
        }

        private void RenderEmergencyDevicesTests(byte channel, IReportableDaliDevice device, StreamWriter sw, ILocalizedStringProvider lsp)
        {
            // Only used addresses that the device reports as runtime-discovered emergency devices
            // are listed. Test data is fetched once and searched for each device.
            var emergencyDevices = device.Outputs.ElementAt(channel).UsedAddresses.UsedDevicesIds.Where(addr => device.CheckIfDeviceIsEmergencyDeviceDiscoveredInRuntime(channel, (byte)addr));
            var tests = device.GetEmergencyTestsData();
            foreach (var emergencyDevice in emergencyDevices)
            {
                var bytes = (byte)emergencyDevice;
                // A device with no matching test data still gets a row. Test is then null, so the
                // type and result cells are empty and the yes/no cells receive null.
                var test = tests.FirstOrDefault(em => em.Output == channel && em.ItemIndex == bytes);
                // Device numbers are shown 1-based, so item index 0 prints as EVG1.
                var evgName = $"EVG{bytes + 1}";
                sw.Write(evgName.PadRight(PaddingForEmergencyItems));
                sw.Write(RenderBatteryCapacity(test).PadRight(PaddingForEmergencyItems));
                sw.Write((test?.TestType.ToString() ?? string.Empty).PadRight(PaddingForEmergencyItems));
                sw.Write((test?.TestResult.ToString() ?? string.Empty).PadRight(PaddingForEmergencyItems));
                sw.Write(RenderToYesNo(test?.LampFault, lsp).PadRight(PaddingForEmergencyItems));
                sw.Write(RenderToYesNo(test?.ConverterFault, lsp).PadRight(PaddingForEmergencyItems));
                sw.Write(RenderToYesNo(test?.InhibitMode, lsp).PadRight(PaddingForEmergencyItems));
                sw.Write(RenderToYesNo(test?.RestMode, lsp).PadRight(PaddingForEmergencyItems));
                sw.Write(Environment.NewLine);
            }
        }

        private void RenderEvgHeader(byte channel, StreamWriter sw, ILocalizedStringProvider lsp)
        {
            sw.WriteLine($"{lsp.Localize("Output")} {Utils.ExtensionMethods.Offset('A', channel)}" + Environment.NewLine);
            sw.Write(lsp.Localize("EvgInformation").ToString().PadRight(ItemNumberAndNameLength));
            sw.Write(lsp.Localize("GroupAssignment").ToString().PadRight(AssignmentLength));
            // This column header is fixed text and is not localized.
            sw.Write("Device type");
            sw.WriteLine();
            sw.WriteLine();
        }

        private void RenderGroupHeader(StreamWriter sw, ILocalizedStringProvider lsp)
        {
            sw.Write(lsp.Localize("GroupInformation").ToString().PadRight(ItemNumberAndNameLength));
            sw.Write(lsp.Localize("EvgAssignment").ToString().PadRight(AssignmentLength));
            sw.WriteLine();
            sw.WriteLine();
        }

        private void RenderSlaves(byte channel, IReportableDaliDevice daliDevice, StreamWriter sw)
        {
            // A device is listed if it uses an address or reported a failure, each device once, in
            // ascending id order.
            var devicesWithUsedAddressesOrWithFailures = daliDevice.Outputs.ElementAt(channel).UsedAddresses.UsedDevicesIds.Concat(daliDevice.Outputs.ElementAt(channel).SlaveFailures.UsedDevicesIds).Distinct();
            foreach (var deviceId in devicesWithUsedAddressesOrWithFailures.OrderBy(i => i))
            {
                string groupString = "-";
                if (daliDevice.CheckIfDeviceIsAssignedToSomeGroup(channel, (byte)deviceId, out var daliGroup))
                {
                    // Shows the first matching group, numbered from 1 and followed by its name, or
                    // "-" when there is none.
                    groupString = $"{daliGroup.GroupIndex + 1} ({daliGroup.GroupConfiguration.Name})";
                }

                var deviceTypes = daliDevice.GetDeviceTypes(channel, (byte)deviceId);
                var firstColumnWithSlaves = $"EVG{deviceId + 1} ({daliDevice.GetName(channel, (byte)deviceId, GroupOrDevice.Device, false, false)})".PadRight(ItemNumberAndNameLength);
                // The name cell is padded to 60 and name plus group to 120 before the device
                // types. An over-long name shifts the remaining columns.
                sw.WriteLine((firstColumnWithSlaves + groupString).PadRight(ItemNumberAndNameLength * 2) + deviceTypes);
            }
        }

        private void RenderGroups(byte channel, IReportableDaliDevice daliDevice, StreamWriter sw, ILocalizedStringProvider lsp)
        {
            // Only groups with at least one member are listed.
            foreach (var daliGroup in daliDevice.Outputs.ElementAt(channel).DaliGroups.Where(dg => dg.IsActive))
            {
                string groupString = string.Empty;
                if (daliGroup.Slaves.Any())
                {
                    // Members wrap at about 50 characters per line, and continuation lines are
                    // indented by 60 spaces to sit under the second column.
                    groupString = JoinInMultiline(daliGroup.Slaves.Select(s => $"EVG{s + 1}"), 50, 60);
                }
                else
                {
                    groupString = "-";
                }

                var firstColumnWithGroup = $"{lsp.Localize("Group2")} {daliGroup.GroupIndex + 1} ({daliGroup.GroupConfiguration.Name})".PadRight(ItemNumberAndNameLength);
                sw.WriteLine(firstColumnWithGroup + groupString);
            }
        }

        /// <summary>
        /// Joins the items into lines. Each item is appended with ", ", and once the running line
        /// fails the IsBelow(maxLineWidth, 3) check it is flushed with a newline. The first line
        /// gets no indent because it follows the already padded first column; later lines get
        /// padding spaces.
        /// </summary>
        private string JoinInMultiline(IEnumerable<string> strings, int maxLineWidth, int padding)
        {
            var returnStrings = new List<string>();
            var tempStr = string.Empty;
            var first = true;
            foreach (var str in strings)
            {
                tempStr += str + ", ";
                if (!tempStr.Length.IsBelow(maxLineWidth, 3))
                {
                    if (first)
                    {
                        returnStrings.Add(tempStr + Environment.NewLine);
                    }
                    else
                    {
                        returnStrings.Add(string.Empty.PadLeft(padding) + tempStr + Environment.NewLine);
                    }

                    first = false;
                    tempStr = string.Empty;
                }
            }

            // A leftover partial line is added the same way, without a newline.
            if (!string.IsNullOrEmpty(tempStr))
            {
                if (first)
                {
                    returnStrings.Add(tempStr);
                }
                else
                {
                    returnStrings.Add(string.Empty.PadLeft(padding) + tempStr);
                }
            }

            // Trimming removes the trailing ", " and any final newline, so a single item "EVG1"
            // comes back as just "EVG1".
            return string.Join(string.Empty, returnStrings).TrimEnd(' ', ',', '\r', '\n');
        }
    }
}
