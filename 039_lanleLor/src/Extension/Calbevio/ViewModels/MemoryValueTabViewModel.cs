/*
 * Holds the station's four value-memory panels and routes incoming logger records to them. The
 * constructor builds one MemoryValueViewModel per memory, captioned 1 to 4, and subscribes to the
 * device's logger event. OnEnter schedules a logger read, and its records arrive through that
 * event.
 */
using System.Collections.Generic;
using System.Linq;
using Extension.Calbevio.Localization;
using Extension.Calbevio.Model;
using lanleLor.AnalogDevice.EventArgs;
using lanleLor.Base.Interfaces;

namespace Extension.Calbevio.ViewModels
{
    public class MemoryValueTabViewModel : CalbevioViewModelBase
    {
        public const int NumberOfMemoryValues = 4;
        private readonly IHelpDisplayer _helpDisplayer;

        public IEnumerable<MemoryValueViewModel> MemoryValues { get; private set; }

        public MemoryValueTabViewModel(ICalbevioDevice calbevioDevice, ICalbevioScallingService calbevioScallingService, IHelpDisplayer helpDisplayer)
            : base(calbevioDevice)
        {
            _helpDisplayer = helpDisplayer;
            Caption = LocalizableStrings.Messages["MemoryValue"].ToString();
            // ToArray builds the panels once, so the same instances receive every later logger
            // record.
            MemoryValues = 
                Enumerable
                .Range(1, NumberOfMemoryValues)
                .Select(i => new MemoryValueViewModel(LocalizableStrings.Messages["MemoryValue"]+" "+i, i, calbevioDevice, calbevioScallingService))
                .ToArray();

            _helpDisplayer = helpDisplayer;
            calbevioDevice.LoggerDataEvent += CalbevioDeviceLoggerDataEvent;
        }

        private void CalbevioDeviceLoggerDataEvent(object sender, EventArgs<lanleLor.AnalogDevice.Communication.Parsers.LoggerData> e)
        {
            // LoggerInstance is a zero-based position: instance 0 goes to the panel captioned 1. A
            // value outside 0 to 3 makes ElementAt throw.
            MemoryValues.ElementAt(e.Data.LoggerInstance).ApplyLoggerData(e.Data);
        }

        public override void Dispose()
        {
            Device.LoggerDataEvent -= CalbevioDeviceLoggerDataEvent;
        }

        public override void OnEnter()
        {
            Device.ScheduleLoggerRead();
            _helpDisplayer.DisplayHelp(_helpDisplayer.HelpUtils.GetHelpSource("Extension.Calbevio.Help.CalbevioHelpMemoryValues_{0}.html"));
        }
    }
}
