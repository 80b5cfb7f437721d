using lanleLor.Base.Interfaces;
using lanleLor.Base.Localization;
using lanleLor.Base.ViewModels;
using lanleLor.Ip.RawData;

namespace lanleLor.Ip.ViewModels
{
    /// <summary>The configuration tab with the device's discovery answer, rendered line by line for its family.</summary>
    public class RawDataConfigurationItemViewModel : ConfigurationItemViewModelBase
    {
        public RawDataConfigurationItemViewModel(IIPDevice device, IRawDataFactory rawDataFactory, IMessageBoxService messageBoxService)
        {
            MessageBoxService = messageBoxService;
            TabHeader = new TabHeader { Caption = LocalizableStrings.Instance.GetString("RawData") };
            RawData = rawDataFactory.CreateRawData(device.RawData?.Data, device);
        }

        public IRawData RawData { get; }

        public string Text => RawData.ToString();
    }
}
