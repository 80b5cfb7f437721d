/*
 * Turns a measured current into a test-overview row: the caption names the limit for the bus type,
 * the value text shows milliamps, and correctness checks the value against that limit.
 */
#region Using Directives
using lanleLor.SBus.Localization;
using System;
#endregion

namespace lanleLor.SBus.ViewModels
{
    public class SBusPowerConsumptionOverviewViewModel : SBusOverviewRowViewModel
    {
        private readonly SBusType _type;
    
        public SBusPowerConsumptionOverviewViewModel(SBusType type)
        {
            _type = type;
        }

        public override string Caption
        {
            get
            {
                // The limit fills the localized format string; the SBus1 limit is used only when
                // the type is SBus1, otherwise the SBus3 limit.
                string result = string.Format(LocalizableStrings.Localized("PowerConsumptionOverview"), (_type == SBusType.SBus1 ? ConditionConsts.SBus1PowerConsumptionLimit : 
                                                                                                                                    ConditionConsts.SBus3PowerConsumptionLimit));
                return result;
            }
        }

        /// <summary>
        /// Keeps two decimals, so 12.3456 reads "12.35 mA".
        /// </summary>
        public override string ValueDescription => Math.Round(Value, 2) + " mA";

        public override bool? IsCorrect
        {
            get
            {
                // The comparison is inclusive, so a reading exactly at the limit counts as
                // correct.
                if (_type != SBusType.SBus1)
                {
                    return Value <= ConditionConsts.SBus3PowerConsumptionLimit;
                }
                else
                {
                    return Value <= ConditionConsts.SBus1PowerConsumptionLimit;
                }
            }
        }
    }
}
