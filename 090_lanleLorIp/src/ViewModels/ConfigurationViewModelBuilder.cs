/*
 * Builds the configuration tabs for one device. Every device gets a raw-data tab, and a device
 * implementing IUnicastDevice also gets a unicast-group tab that shares the injected group
 * manager.
 */
using System.Collections.Generic;
using lanleLor.Ip.Interfaces;
using lanleLor.Ip.IPRS30;
using lanleLor.Ip.RawData;
using lanleLor.Ip.ViewModels.Unicast;
using lanleLor.Base.Interfaces;

namespace lanleLor.Ip.ViewModels
{
  public class ConfigurationViewModelBuilder
  {
    private readonly IUnicastGroupManager _unicastGroupManager;

    public ConfigurationViewModelBuilder(IUnicastGroupManager unicastGroupManager)
    {
      _unicastGroupManager = unicastGroupManager;
    }

    /// <summary>
    /// This is a lazy iterator: the tab view models are created only when the result is enumerated,
    /// and each enumeration creates new ones.
    /// </summary>
    public IEnumerable<ConfigurationItemViewModelBase> GetConfigurationItems(IpDeviceViewModel deviceViewModel, IRawDataFactory rawDataFactory, IMessageBoxService messageBoxService)
    {
      yield return new RawDataConfigurationItemViewModel(deviceViewModel.IpDevice, rawDataFactory, messageBoxService);
      // The cast requires any view model whose device is an IUnicastDevice to be a
      // UnicastDeviceViewModel. Otherwise it throws InvalidCastException when the sequence is
      // enumerated.
      if (deviceViewModel.IpDevice is IUnicastDevice)
      {
        yield return new Iprs3ConfigurationItemViewModel((UnicastDeviceViewModel)deviceViewModel, _unicastGroupManager);
      }
    }
  }
}
