/*
 * Abstract base for report generators that handles progress reporting, cancellation and template
 * access, leaving the two report-generating methods to subclasses. MakeSureAllDataIsAvailable
 * schedules the device's data reads, then walks every output's groups and devices and resolves
 * each one's name. After each item it updates Progress, which raises PropertyChanged, and it
 * returns early once Cancel has set IsCancelled. Templates come from resources embedded in the
 * executing assembly, either read as text or copied to a file. The render helpers turn battery
 * capacity and nullable booleans into report cells, using "-" when there is no value.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using DRAVEVIO.DALI.Interfaces;
using DRAVEVIO.DALI.Model;
using DRAVEVIO.DALI.Reports;

namespace DRAVEVIO.DALI.Dali.Reports
{
    public abstract class ReportGeneratorBase : IReportGenerator, INotifyPropertyChanged
    {
        public abstract string GenerateReport(IReportableDaliDevice reportable, ILocalizedStringProvider lsp, string destinationDirectory);
        public abstract string GenerateEmergencyTestReport(IReportableDaliDevice reportable, ILocalizedStringProvider lsp, string destinationDirectory, ReportAdditionalInformation reportAdditionalInformation);
        private string _progress;

        protected string OutputFileName { get; set; }

        protected ReportGeneratorBase(string outputFileName)
        {
            OutputFileName = outputFileName;
        }

        /// <summary>
        /// Only Cancel sets this, and this class never clears it, so a cancelled instance stays
        /// cancelled.
        /// </summary>
        protected bool IsCancelled;
        
        public virtual void Cancel()
        {
            IsCancelled = true;
        }

        public string ReportGeneratorType { get; protected set; }

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value is unchanged.
        /// </summary>
        public string Progress
        {
            get { return _progress; }
            set
            {
                _progress = value;
                OnPropertyChanged("Progress");
            }
        }

        protected string ReadTextTemplate(string resourceName)
        {
            // An unknown resource name makes GetManifestResourceStream return null, and the
            // StreamReader constructor then throws.
            using (var fs = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            {
                using (var sr = new StreamReader(fs))
                {
                    return sr.ReadToEnd();
                }
            }
        }

        protected string ExtractTemplateToFile(string resourceName, string reportName, string reportExtension)
        {
            // Templates are written to a "reports" folder beside the executing assembly, which is
            // created on first use.
            var location = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "reports");

            if (!Directory.Exists(location))
            {
                Directory.CreateDirectory(location);
            }

            // ChangeExtension replaces any existing extension, so "Summary.txt" with ".xlsx"
            // becomes "Summary.xlsx"; File.Create overwrites an existing file.
            var fileName = Path.Combine(location, Path.ChangeExtension(reportName, reportExtension));

            using (var fs = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            {
                using (var reader = new BinaryReader(fs))
                {
                    using (var outFile = File.Create(fileName))
                    {
                        using (var writer = new BinaryWriter(outFile, Encoding.UTF8))
                        {
                            const int bufferSize = 1024;
                            byte[] read;
                            // ReadBytes returns an empty array at end of stream, which ends the
                            // loop; the writer's encoding only affects strings, not these raw
                            // bytes.
                            while ((read = reader.ReadBytes(bufferSize)).Length != 0)
                            {
                                writer.Write(read);
                            }
                        }
                    }
                }
            }
            return fileName;
        }

        public void MakeSureAllDataIsAvailable(IReportableDaliDevice daliDevice)
        {
            daliDevice.ScheduleAllDataReadOperationsNeededForReportGeneration();

            // Example: 2 outputs with 64 ballasts and 16 groups each gives 2 × 80 = 160 items for
            // the percentage.
            var totalNumberOfSlaves = daliDevice.NumberOfDaliOutputs * (daliDevice.NumberOfBallastsPerOutput + daliDevice.NumberOfGroupsPerOutput);
            var slavesRead = 0;

            for (byte output = 0; output < daliDevice.NumberOfDaliOutputs; output++)
            {
                var currentOutput = output; //This sets value on left closure so no override will happen
                foreach (var dg in daliDevice.Outputs.ElementAt(output).DaliGroups)
                {
                    // The group's name is stored on its configuration, but the device lookup below
                    // keeps no result.
                    dg.GroupConfiguration.Name = daliDevice.GetName(currentOutput, dg.GroupIndex, GroupOrDevice.Group, true, true);
                    slavesRead++;
                    // Example: 40 of 160 items gives (double)4000/160 = 25, shown as "25%" after
                    // the generator type.
                    Progress = $@"{ReportGeneratorType} {(double) (100*slavesRead)/totalNumberOfSlaves:F0}%";
                    if (IsCancelled) { return; }
                }

                // Distinct makes a device that is both enabled and failed count only once.
                foreach (var deviceIndex in daliDevice.GetEnabledSlaves(currentOutput).Concat(daliDevice.GetSlaveFailures(currentOutput)).Distinct())
                {
                    daliDevice.GetName(currentOutput, (byte)deviceIndex, GroupOrDevice.Device, true, true);
                    slavesRead++;
                    Progress = $@"{ReportGeneratorType} {(double) (100*slavesRead)/totalNumberOfSlaves:F0}%";
                    if (IsCancelled) { return; }
                }
            }
        }

        protected string RenderBatteryCapacity(EmergencyTestReportDataItem testReportDataItem)
        {
			if (testReportDataItem == null)
			{
				return "-";
			}
            // A value of -1 is shown as "-", the same as a missing item.
            if (testReportDataItem.BatteryCappacity == -1) return "-";
            return testReportDataItem.BatteryCappacity + "%";
        }

        protected string RenderToYesNo(bool? value, ILocalizedStringProvider lsp)
        {   
            if (value == null) return "-";
            return value == true ? lsp.Localize("Yes") : lsp.Localize("No");
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the caller's name when it is omitted; Progress passes it
        /// explicitly.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the handler first means an unsubscribe between the null check and the call
            // cannot cause a null reference.
            var handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
