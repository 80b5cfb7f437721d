/*
 * Builds HTML reports by loading a template through the base class, putting generated markup in
 * place of the "<!--Data-->" marker and writing the result as an .html file into the destination
 * folder, which is created when missing. The standard report lists, per output, a devices table
 * with each device's group and type, followed by a table of active groups and their members. The
 * emergency report adds user, e-mail, building and date lines, then lists, per output, the
 * emergency devices that have test results. Per-output sections are lettered from 'A', and every
 * value from the device passes through Encode, while localized labels are inserted as they are.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using DRAVEVIO.DALI.Dali.Reports;
using DRAVEVIO.DALI.Interfaces;
using DRAVEVIO.DALI.Model;
using DRAVEVIO.DALI.Utils;

namespace DRAVEVIO.DALI.Reports.Generators
{
    public class HtmlReportGenerator : ReportGeneratorBase
    {
        /// <summary>
        /// Used as the file name inside the destination folder; only its extension is replaced, so
        /// "Report.pdf" and "Report" both become "Report.html".
        /// </summary>
        private readonly string _outputFileName;
        /// <summary>
        /// Only picks which template is loaded; the inserted data is the same either way.
        /// </summary>
        private readonly bool _isMelveto;

        public HtmlReportGenerator(string outputFileName, bool isMelveto)
            : base(outputFileName)
        {
            _outputFileName = outputFileName;
            _isMelveto = isMelveto;
            ReportGeneratorType = "HTML";
        }

        public override string GenerateReport(IReportableDaliDevice daliDevice, ILocalizedStringProvider lsp, string destinationDirectory)
        {
            // Clears the base class flag at the start of each run.
            IsCancelled = false;

            // CreateDirectory also creates missing parent folders, so the write below can target a
            // brand-new path.
            if (!Directory.Exists(destinationDirectory))
            {
                Directory.CreateDirectory(destinationDirectory);
            }

            var html = string.Empty;
            if (_isMelveto)
            {
                html = ReadTextTemplate("DRAVEVIO.DALI.Reports.Generators.MelvetoReport.html");
            }
            else
            {
                html = ReadTextTemplate("DRAVEVIO.DALI.Reports.Generators.DaliReport.html");
            }

            // Replace swaps every occurrence of the marker; a template without it is written
            // unchanged.
            html = html.Replace("<!--Data-->", GenerateHtml(daliDevice, lsp));

            var outputFilepath = Path.ChangeExtension(Path.Combine(destinationDirectory, _outputFileName), "html");

            // WriteAllText overwrites an existing file of the same name.
            File.WriteAllText(outputFilepath, html);

            return outputFilepath;
        }

        /// <summary>
        /// Follows the same steps as GenerateReport with the emergency template;
        /// reportAdditionalInformation must not be null because its properties are read directly.
        /// </summary>
        public override string GenerateEmergencyTestReport(IReportableDaliDevice reportable, ILocalizedStringProvider lsp, string destinationDirectory, ReportAdditionalInformation reportAdditionalInformation)
        {
            IsCancelled = false;

            if (!Directory.Exists(destinationDirectory))
            {
                Directory.CreateDirectory(destinationDirectory);
            }

            var html = ReadTextTemplate("DRAVEVIO.DALI.Reports.Generators.DaliEmergencyReport.html");

            html = html.Replace("<!--Data-->", GenerateEmergencyHtml(reportable, lsp, reportAdditionalInformation));

            var outputFilepath = Path.ChangeExtension(Path.Combine(destinationDirectory, _outputFileName), "html");

            File.WriteAllText(outputFilepath, html);

            return outputFilepath;
        }

        /// <summary>
        /// A null value goes to HtmlEncode as null, and string concatenation turns that into empty
        /// text, so missing values print as blanks.
        /// </summary>
        private static string Encode(object value) =>
            WebUtility.HtmlEncode(value?.ToString());

        private string GenerateHtml(IReportableDaliDevice daliDevice, ILocalizedStringProvider lsp)
        {
            var sb = new StringBuilder();

            sb.Append("<p><span><strong>" + lsp.Localize("Device2") + ": </strong>" + Encode(daliDevice.DeviceName) + "</span></p>");
            sb.Append("<p><span><strong>" + lsp.Localize("CytezaAddress") + ": </strong>" + Encode(daliDevice.IndividualAddress) + "</span></p>");

            // Output letters come from the channel index: 0 gives A and 2 gives C. Each index is
            // also used with Outputs.ElementAt, so Outputs needs at least NumberOfDaliOutputs
            // entries.
            for (byte channel = 0; channel < daliDevice.NumberOfDaliOutputs; ++channel)
            {
                sb.Append($"<br/><p><span><strong>{lsp.Localize("Output")}: </strong>{((char)('A' + channel))}</span></p>");
                sb.Append(RenderOutputData(channel, daliDevice, lsp));
                sb.Append("<br/><br/><br/><br/>");
            }

            return sb.ToString();
        }

        private string GenerateEmergencyHtml(IReportableDaliDevice daliDevice, ILocalizedStringProvider lsp, ReportAdditionalInformation reportAdditionalInformation)
        {
            var sb = new StringBuilder();

            sb.Append("<p><span><strong>" + lsp.Localize("Device2") + ": </strong>" + Encode(daliDevice.DeviceName) + "</span></p>");
            sb.Append("<p><span><strong>" + lsp.Localize("CytezaAddress") + ": </strong>" + Encode(daliDevice.IndividualAddress) + "</span></p>");
            sb.Append("<p><span><strong>" + lsp.Localize("User") + ": </strong>" + Encode(reportAdditionalInformation.UserName) + "</span></p>");
            sb.Append("<p><span><strong>" + lsp.Localize("Email") + ": </strong>" + Encode(reportAdditionalInformation.UserEmail) + "</span></p>");
            sb.Append("<p><span><strong>" + lsp.Localize("BuildingInformation") + ": </strong>" + Encode(reportAdditionalInformation.BuildingInformation) + "</span></p>");
            sb.Append("<p><span><strong>" + lsp.Localize("CreationDate") + ": </strong>" + Encode(reportAdditionalInformation.DateOfCreation) + "</span></p>");

            for (byte channel = 0; channel < daliDevice.NumberOfDaliOutputs; ++channel)
            {
                sb.Append($"<br/><p><span><strong>{lsp.Localize("Output")}: </strong>{((char)('A' + channel))}</span></p>");
                // RenderEmergencyDevices leaves its table open, and the tag appended next closes
                // it.
                RenderEmergencyDevices(sb, channel, daliDevice, lsp);
                sb.Append("</table>");
                sb.Append("<br/><br/><br/><br/>");
            }

            return sb.ToString();
        }

        /// <summary>
        /// RenderDevices leaves its table unclosed, and RenderGroups closes only its own, so the
        /// final tag here balances the devices table.
        /// </summary>
        private string RenderOutputData(byte channel, IReportableDaliDevice daliDevice, ILocalizedStringProvider lsp)
        {
            var result = new StringBuilder();

            RenderDevices(result, channel, daliDevice, lsp);

            RenderGroups(result, channel, daliDevice, lsp);

            result.Append("</table>");

            return result.ToString();
        }

        private void RenderEmergencyDevices(StringBuilder sb, byte channel, IReportableDaliDevice daliDevice, ILocalizedStringProvider lsp)
        {
            // Takes only addresses from UsedAddresses, not from slave failures, that the device
            // reports as emergency devices found at runtime. The query runs lazily, so the check
            // happens during the loop below, after the header has been written.
            var usedEmergencyDevices = daliDevice.Outputs.ElementAt(channel).UsedAddresses.UsedDevicesIds.Where(addr => daliDevice.CheckIfDeviceIsEmergencyDeviceDiscoveredInRuntime(channel, (byte)addr));

            sb.Append(@"
                <table>
                    <tr>
                        <th colspan=""8"" style=""background: #999999; min-width:200px; text-align:left"">" + lsp.Localize("Devices") + @"</th>
                    </tr>
                
                    <tr>
                        <th style=""background: #BBBBBB; min-width:350px; text-align:left"">" + lsp.Localize("EvgInformation") + @"</th>
                        <th style=""background: #BBBBBB; min-width:200px; text-align:left"">" + lsp.Localize("BatteryCapacity") + @"</th>
                        <th style=""background: #BBBBBB; min-width:200px; text-align:left"">" + lsp.Localize("TestType") + @"</th>
                        <th style=""background: #BBBBBB; min-width:200px; text-align:left"">" + lsp.Localize("TestResult") + @"</th>
                        <th style=""background: #BBBBBB; min-width:100px; text-align:left"">" + lsp.Localize("LampFault") + @"</th>
                        <th style=""background: #BBBBBB; min-width:100px; text-align:left"">" + lsp.Localize("ConverterFault") + @"</th>
                        <th style=""background: #BBBBBB; min-width:100px; text-align:left"">" + lsp.Localize("InhibitMode") + @"</th>
                        <th style=""background: #BBBBBB; min-width:100px; text-align:left"">" + lsp.Localize("RestMode") + @"</th>
                    </tr>");

            // The test data is fetched once per output and then searched for each device.
            var emergenyTestData = daliDevice.GetEmergencyTestsData();

            foreach (byte emergencyDevice in usedEmergencyDevices)
            {
                // Uses the first entry matching both output and device index; a device without an
                // entry gets no row, and later duplicates are ignored.
                var reportItem = emergenyTestData.FirstOrDefault(em => em.Output == channel && em.ItemIndex == emergencyDevice);
                if (reportItem != null)
                {
                    // Indices are shown 1-based, so device index 0 is labelled EVG1.
                    var emergencyDeviceName = $"EVG{(emergencyDevice + 1)}";
                    // Test type and result enum names are used as localization keys, and the
                    // yes/no cells come from RenderToYesNo; none of these values pass through
                    // Encode.
                    sb.Append(@"<tr>
                    <td>" + emergencyDeviceName + @"</td>
                    <td>" + RenderBatteryCapacity(reportItem) + @"</td>
                    <td>" + lsp.Localize(reportItem.TestType.ToString()) + @"</td>
                    <td>" + lsp.Localize(reportItem.TestResult.ToString()) + @"</td>
                    <td>" + RenderToYesNo(reportItem.LampFault, lsp) + @"</td>
                    <td>" + RenderToYesNo(reportItem.ConverterFault, lsp) + @"</td>
                    <td>" + RenderToYesNo(reportItem.InhibitMode, lsp) + @"</td>
                    <td>" + RenderToYesNo(reportItem.RestMode, lsp) + @"</td>
                </tr>");
                }
            }
        }

        private void RenderDevices(StringBuilder sb, byte channel, IReportableDaliDevice daliDevice, ILocalizedStringProvider lsp)
        {
            // Combines used and failed addresses, drops duplicates and sorts them ascending: used
            // {3, 1} and failures {1, 5} give 1, 3, 5. A device that only appears among failures
            // is still listed.
            var usedDevices = daliDevice.Outputs.ElementAt(channel).UsedAddresses.UsedDevicesIds.Concat(daliDevice.Outputs.ElementAt(channel).SlaveFailures.UsedDevicesIds).Distinct().OrderBy(i => i);

            // The "Device Type" header is literal English, unlike the other localized headers.
            sb.Append(@"
                <table>
                    <tr>
                        <th colspan=""3"" style=""background: #999999; min-width:200px; text-align:left"">" + lsp.Localize("Devices") + @"</th>
                    </tr>
                
                    <tr>
                        <th style=""background: #BBBBBB; min-width:350px; text-align:left"">" + lsp.Localize("EvgInformation") + @"</th>
                        <th style=""background: #BBBBBB; min-width:350px; text-align:left"">" + lsp.Localize("GroupAssignment") + @"</th>
                        <th style =""background: #BBBBBB; min-width:200px; text-align:left"">Device Type</th>
                    </tr>");

            foreach (byte deviceIndex in usedDevices)
            {
                var firstGroup = "-";
                DaliGroup group;
                // Shows only the single group that the check hands back, 1-based with its name:
                // index 4 named Hall gives "5 (Hall)". A device without a group shows a dash.
                if (daliDevice.CheckIfDeviceIsAssignedToSomeGroup(channel, deviceIndex, out group))
                {
                    firstGroup = $"{(group.GroupIndex + 1)} ({Encode(group.GroupConfiguration.Name)})";
                }

                var deviceType = Encode(daliDevice.GetDeviceTypes(channel, deviceIndex));
                // The label combines the 1-based index with the device name from GetName, for
                // example "EVG3 (Corridor)".
                var instanceName = $"EVG{(deviceIndex + 1)} ({Encode(daliDevice.GetName(channel, deviceIndex, GroupOrDevice.Device, false, false))})";

                sb.Append(@"<tr>
                    <td>" + instanceName + @"</td>
                    <td>" + firstGroup + @"</td>
                    <td>" + deviceType + @"</td>
                </tr>");
            }
        }

        private void RenderGroups(StringBuilder sb, byte channel, IReportableDaliDevice daliDevice, ILocalizedStringProvider lsp)
        {
            sb.Append(@"

                <table style=""margin-top: 20px"">
                    <tr>
                        <th colspan=""3"" style=""background: #999999; min-width:200px; text-align:left"">" + lsp.Localize("Groups") + @"</th>
                    </tr>
                
                    <tr>
                        <th style=""background: #BBBBBB; min-width:350px; text-align:left"">" + lsp.Localize("GroupInformation") + @"</th>
                        <th style=""background: #BBBBBB; min-width:550px; max-width:550px; text-align:left"">" + lsp.Localize("EvgAssignment") + @"</th>                        
                    </tr>");

            // Only active groups are listed, in the order the collection holds them.
            foreach (DaliGroup group in daliDevice.Outputs.ElementAt(channel).DaliGroups.Where(dg => dg.IsActive))
            {
                var groupSlaveDevices = string.Empty;
                // A group without members leaves its cell empty. Members are shown 1-based, so
                // members 0 and 2 give "EVG1, EVG3".
                if (group.Slaves.Any())
                {
                    groupSlaveDevices = string.Join(", ", group.Slaves
                        .Select(s => $"EVG{(s + 1)}")) ?? "";
                }

                var instanceName = $"{lsp.Localize("Group2")} {(group.GroupIndex + 1)} ({Encode(group.GroupConfiguration.Name)})";

                sb.Append("<tr>");
                sb.Append("<td>" + instanceName + "</td>");
                // The max-width and word-wrap settings let long member lists wrap inside the cell
                // instead of widening the table.
                sb.Append("<td style=\"max-width:550px; word-wrap: break-word\">" + groupSlaveDevices + "</td>");
                sb.Append("</tr>");
            }

            sb.Append("</table>");
        }
    }
}
