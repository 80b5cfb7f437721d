/*
 * Builds the four value-memory panels and routes logger records from the device to the panel of
 * the matching memory. Panels are numbered 1 to 4 for display, while a record's LoggerInstance is
 * a zero-based position in that sequence. OnEnter asks the device to read the logger, and the
 * readings then arrive through LoggerDataEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using lanleLor.AnalogDevice.Communication.Parsers;
using lanleLor.AnalogDevice.EventArgs;
using lanleLor.Base.Interfaces;
using lanleLor.Calbevio.Localization;
using lanleLor.Calbevio.Model;

namespace lanleLor.Calbevio.ViewModels
{
    public class MemoryValueTabViewModel : CalbevioViewModelBase
    {
        #region Constants

        public const int NumberOfMemoryValues = 4;

        #endregion

        #region Private Fields

        private readonly IHelpDisplayer _helpDisplayer;

        #endregion

        #region Public Properties

        public IEnumerable<MemoryValueViewModel> MemoryValues { get; private set; }

        #endregion

        #region Constructors

        public MemoryValueTabViewModel(ICalbevioDevice calbevioDevice, ICalbevioScallingService calbevioScallingService,
            IHelpDisplayer helpDisplayer)
            : base(calbevioDevice)
        {
            _helpDisplayer = helpDisplayer;

            Caption = LocalizableStrings.Messages["MemoryValue"].ToString();
            // ToArray fixes the four panels once, so ElementAt below always reaches the same
            // instances. Panel i gets the caption "MemoryValue text + i" and loads configuration
            // instance i-1.
            MemoryValues =
                Enumerable.Range(1, NumberOfMemoryValues)
                    .Select(i => new MemoryValueViewModel(LocalizableStrings.Messages["MemoryValue"] + " " + i, i, calbevioDevice, calbevioScallingService))
                    .ToArray();

            _helpDisplayer = helpDisplayer;

            calbevioDevice.LoggerDataEvent += CalbevioDeviceLoggerDataEvent;
        }

        private void CalbevioDeviceLoggerDataEvent(object sender, EventArgs<LoggerData> e)
        {
            // LoggerInstance 0 goes to panel 1; a value of 4 or more makes ElementAt throw.
            MemoryValues.ElementAt(e.Data.LoggerInstance).ApplyLoggerData(e.Data);
        }

        #endregion

        #region Implementation of IDisposable

        public override void Dispose()
        {
            Device.LoggerDataEvent -= CalbevioDeviceLoggerDataEvent;
        }

        #endregion

        public override void OnEnter()
        {
            Device.ScheduleLoggerRead();
            _helpDisplayer.DisplayHelp(
                _helpDisplayer.HelpUtils.GetHelpSource("lanleLor.Calbevio.Help.CalbevioHelpMemoryValues_{0}.html"));
        }
    }
}
