using System.Collections.Generic;
using System.Linq;
using lanleLor.AnalogDevice.Communication.Parsers;
using lanleLor.AnalogDevice.Model;
using lanleLor.Base.ViewModels;

namespace lanleLor.AnalogDevice.ViewModels
{
    /// <summary>The labels of a channel's two thresholds (lower and upper limit of each).</summary>
    public class ThresholdLabels
    {
        public ThresholdLabels()
        {
        }

        public ThresholdLabels(string threshold1LowerLimitLabel, string threshold1LowerLimitFallsBelowHeader,
            string threshold1UpperLimitLabel, string threshold1UpperLimitExceedsHeader,
            string threshold2LowerLimitLabel, string threshold2LowerLimitFallsBelowHeader,
            string threshold2UpperLimitLabel, string threshold2UpperLimitExceedsHeader)
        {
            ThresholdValue1LowerLimitLabel = threshold1LowerLimitLabel;
            ThresholdValue1LowerLimitFallsBelowHeader = threshold1LowerLimitFallsBelowHeader;
            ThresholdValue1UpperLimitLabel = threshold1UpperLimitLabel;
            ThresholdValue1UpperLimitExceedsHeader = threshold1UpperLimitExceedsHeader;
            ThresholdValue2LowerLimitLabel = threshold2LowerLimitLabel;
            ThresholdValue2LowerLimitFallsBelowHeader = threshold2LowerLimitFallsBelowHeader;
            ThresholdValue2UpperLimitLabel = threshold2UpperLimitLabel;
            ThresholdValue2UpperLimitExceedsHeader = threshold2UpperLimitExceedsHeader;
        }

        public string ThresholdValue1LowerLimitLabel { get; set; }
        public string ThresholdValue1LowerLimitFallsBelowHeader { get; set; }
        public string ThresholdValue1UpperLimitLabel { get; set; }
        public string ThresholdValue1UpperLimitExceedsHeader { get; set; }
        public string ThresholdValue2LowerLimitLabel { get; set; }
        public string ThresholdValue2LowerLimitFallsBelowHeader { get; set; }
        public string ThresholdValue2UpperLimitLabel { get; set; }
        public string ThresholdValue2UpperLimitExceedsHeader { get; set; }
    }

    /// <summary>One threshold of a channel: its limits (scaled for display) and whether the value is beyond them.</summary>
    public class ThresholdViewModel : ViewModelBase
    {
        private bool _isBelow;
        private bool _isAbove;

        public ThresholdViewModel(ThresholdConfiguration configuration, object lowerLimit, object upperLimit)
        {
            InUse = configuration?.InUse == AnalogNoYes.Yes;
            LowerLimit = lowerLimit;
            UpperLimit = upperLimit;
        }

        public bool InUse { get; }
        public object LowerLimit { get; }
        public object UpperLimit { get; }

        public bool IsBelow
        {
            get => _isBelow;
            set { _isBelow = value; OnPropertyChanged(); }
        }

        public bool IsAbove
        {
            get => _isAbove;
            set { _isAbove = value; OnPropertyChanged(); }
        }
    }

    /// <summary>A channel tab with the channel's value and its two thresholds.</summary>
    public class ChannelWithThresholdsWithBorderViewModel : ChannelWithBorderViewModel
    {
        public ChannelWithThresholdsWithBorderViewModel(ChannelConfiguration channelConfiguration, ThresholdLabels thresholdLabels,
            string caption, string valueName, IAnalogDevice device, string unit)
            : base(channelConfiguration, device)
        {
            ThresholdLabels = thresholdLabels;
            Caption = caption;
            ValueName = valueName;
            Unit = unit;
            Thresholds = channelConfiguration.ThresholdConfigurations
                .Select(t => new ThresholdViewModel(t,
                    t == null ? null : device.ScallingService?.ScaleThresholdValue(ChannelNumber, t.LowerLimit) ?? t.LowerLimit,
                    t == null ? null : device.ScallingService?.ScaleThresholdValue(ChannelNumber, t.UpperLimit) ?? t.UpperLimit))
                .ToList();
        }

        public ChannelWithThresholdsWithBorderViewModel(ChannelConfiguration channelConfiguration, string caption, IAnalogDevice device)
            : this(channelConfiguration, new ThresholdLabels(), caption, caption, device, string.Empty)
        {
        }

        public ThresholdLabels ThresholdLabels { get; }

        public IReadOnlyList<ThresholdViewModel> Thresholds { get; }

        protected override void OnAnalogInputData(AnalogInputData data)
        {
            base.OnAnalogInputData(data);
            for (var i = 0; i < Thresholds.Count; i++)
            {
                Thresholds[i].IsBelow = data.IsBelowThreshold(i);
                Thresholds[i].IsAbove = data.IsAboveThreshold(i);
            }
        }
    }
}
