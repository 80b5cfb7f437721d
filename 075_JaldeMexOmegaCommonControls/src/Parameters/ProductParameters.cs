/*
 * Wraps one device parameter for display by pairing a processing parameter with its bus parameter.
 * It exposes flags and a range text that bindings can watch. The constructor copies the basic
 * flag, the dummy flag and the formatted range from the bus parameter definition. It assigns the
 * fields directly, so no change notifications fire during construction. Later setters always
 * notify, even when the value is unchanged.
 */
using JaldeMex.Omega.Common.Toolkit;

namespace JaldeMex.Omega.Common.Controls.Parameters
{
    public class ProductParameters : NotifyPropertyChangedBase
    {
        private readonly Welsaria.Omega.Core.Model.BusParameter busParamLoad;
        private readonly Welsaria.Omega.Core.Design.ProcessingParameter procParamDevice;
        private Input inputParam;
        private bool isBasic;
        private bool isChannelParam;
        private bool isDummyParam;
        private string rangeAndType;

        public Welsaria.Omega.Core.Design.ProcessingParameter ProcParamDevice => procParamDevice;

        public Welsaria.Omega.Core.Model.BusParameter BusParamLoad => busParamLoad;

        public Input InputParam
        {
            get => inputParam;
            set
            {
                inputParam = value;
                OnPropertyChanged("InputParam");
            }
        }

        public bool IsBasic
        {
            get { return isBasic; }
            set
            {
                isBasic = value;
                OnPropertyChanged("IsBasic");
            }
        }

        public bool IsChannelParam
        {
            get { return isChannelParam; }
            set
            {
                isChannelParam = value;
                OnPropertyChanged("IsChannelParam");
            }
        }

        public bool IsDummyParam
        {
            get { return isDummyParam; }
            set
            {
                isDummyParam = value;
                OnPropertyChanged("IsDummyParam");
            }
        }

        public string RangeAndType
        {
            get => rangeAndType;
            set
            {
                rangeAndType = value;
                OnPropertyChanged("RangeAndType");
            }
        }

        public ProductParameters(Welsaria.Omega.Core.Design.ProcessingParameter procParam, Welsaria.Omega.Core.Model.BusParameter busParam, bool isChannel)
        {
            procParamDevice = procParam;
            busParamLoad = busParam;
            // busParam and its Definition are read here, so neither may be null.
            isBasic = busParam.Definition.IsBasic;
            isChannelParam = isChannel;
            // A definition without a type counts as a dummy parameter.
            isDummyParam = busParam.Definition.Type?.IsDummy ?? true;
            rangeAndType = FormatRangeAndType();
        }

        private string FormatRangeAndType()
        {
            // If there is no type or no range, the text is empty.
            if (busParamLoad.Definition.Type?.RangeParameter == null)
            {
                return string.Empty;
            }

            double min = busParamLoad.Definition.Type.RangeParameter.Min;
            double max = busParamLoad.Definition.Type.RangeParameter.Max;

            // For example, a range of 0 to 100 gives "0..100 " followed by the localized unit of
            // the parameter type. The numbers are formatted with the current culture.
            return string.Format(
                "{0}..{1} {2}",
                min,
                max,
                Welsaria.Omega.Core.Library.Catalog.LocalizationManager.Unit(busParamLoad.Definition.Type));
        }
    }
}
