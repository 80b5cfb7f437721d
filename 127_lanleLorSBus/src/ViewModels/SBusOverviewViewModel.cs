using System;
using System.Collections.Generic;
using lanleLor.Base.ViewModels;
using lanleLor.SBus.Event;
using lanleLor.SBus.Localization;
using Microsoft.Practices.Prism.Events;

namespace lanleLor.SBus.ViewModels
{
    /// <summary>
    /// Totals of the bus (consumption, cable length, highest voltage drop), refreshed after each recalculation.
    /// </summary>
    public class SBusOverviewViewModel : ViewModelBase
    {
        private readonly ISBusManager _manager;
        private readonly IEventAggregator _eventAggregator;
        private readonly SBusOverviewRowViewModel _powerConsumption;
        private readonly SBusOverviewRowViewModel _cableLength;
        private readonly SBusOverviewRowViewModel _voltageDrop;

        public SBusOverviewViewModel(ISBusManager manager, IEventAggregator eventAggregator, SBusType type)
        {
            _manager = manager;
            _eventAggregator = eventAggregator;
            _manager.OverviewModel = this;
            _powerConsumption = new SBusPowerConsumptionOverviewViewModel(type);
            _cableLength = new LimitRow("CableLengthOverview", ConditionConsts.SBusCableLengthLimit, "m");
            _voltageDrop = new LimitRow("VoltageDropOverview", ConditionConsts.SBusVoltageDropLimit, "V");
            Rows = new List<SBusOverviewRowViewModel> { _powerConsumption, _cableLength, _voltageDrop };
            _eventAggregator.GetEvent<UpdateCalculationsEvent>().Subscribe(OnUpdateCalculations);
            Refresh();
        }

        public IList<SBusOverviewRowViewModel> Rows { get; }

        public void Refresh()
        {
            _powerConsumption.Value = _manager.CalculatePowerConsumption();
            _cableLength.Value = _manager.CalculateCableLength();
            _voltageDrop.Value = _manager.GetHighestVoltageDrop();
        }

        private void OnUpdateCalculations(object payload)
        {
            Refresh();
        }

        public override void Unload()
        {
            _eventAggregator.GetEvent<UpdateCalculationsEvent>().Unsubscribe(OnUpdateCalculations);
            base.Unload();
        }

        private class LimitRow : SBusOverviewRowViewModel
        {
            private readonly string _captionKey;
            private readonly double _limit;
            private readonly string _unit;

            public LimitRow(string captionKey, double limit, string unit)
            {
                _captionKey = captionKey;
                _limit = limit;
                _unit = unit;
            }

            public override string Caption => string.Format(LocalizableStrings.Localized(_captionKey), _limit);

            public override string ValueDescription => Math.Round(Value, 2) + " " + _unit;

            public override bool? IsCorrect => Value <= _limit;
        }
    }
}
