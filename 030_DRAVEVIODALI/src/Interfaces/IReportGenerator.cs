/*
 * Contract for report generators: make sure a device's data is available, write a general or
 * emergency-test report into a destination directory and return a string, cancel the work, and
 * expose type and progress text.
 */
using DRAVEVIO.DALI.Reports;
using System;

namespace DRAVEVIO.DALI.Interfaces
{
    public interface IReportGenerator
    {
        void MakeSureAllDataIsAvailable(IReportableDaliDevice reportable);

        string GenerateReport(IReportableDaliDevice reportable, ILocalizedStringProvider lsp, string destinationDirectory);

        string GenerateEmergencyTestReport(IReportableDaliDevice reportable, ILocalizedStringProvider lsp, string destinationDirectory, ReportAdditionalInformation reportAdditionalInformation);

        void Cancel();

        string ReportGeneratorType { get; }

        string Progress { get; }
    }
}
