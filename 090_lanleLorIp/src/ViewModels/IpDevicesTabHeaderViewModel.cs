/*
 * Fills the device-type tab header with the names of the filter's supported device types, with the
 * fixed prefix removed and the names sorted. An "All" entry comes first when there is more than
 * one type. It rebuilds that list whenever the view mode changes and selects the entry matching
 * the filter's current device type.
 */
using lanleLor.Ip.Interfaces;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Practices.Prism;
using lanleLor.Base.Localization;
using lanleLor.Base.ViewModels;

namespace lanleLor.Ip.ViewModels
{
  public class IpDevicesTabHeaderViewModel : TabHeaderViewModelBase
  {
    private readonly IDeviceTypeRenderer _deviceTypeRenderer;
    private readonly IFilter _filter;

    /// <summary>
    /// Subscribing here keeps this header alive for as long as ipViewModeViewModel is alive, and
    /// ties every view-mode change to a rebuild.
    /// </summary>
    public IpDevicesTabHeaderViewModel(IpViewModeViewModel ipViewModeViewModel, IDeviceTypeRenderer deviceTypeRenderer, IFilter filter)
    {
      _deviceTypeRenderer = deviceTypeRenderer;
      _filter = filter;
      this.IsTabEnabled = true;
      ipViewModeViewModel.ViewModeChangedEvent += this.IpViewModeViewModelViewModeChangedEvent;
      this.SetSupportedDeviceTypes(filter.SupportedDeviceTypes);
    }

    /// <summary>
    /// Example: two types render as "&lt;prefix&gt;Router" and "&lt;prefix&gt;Coupler". This gives
    /// the items All, Coupler, Router, in that order. With exactly one type there is no All entry,
    /// so index 0 is that type itself.
    /// </summary>
    public void SetSupportedDeviceTypes(IEnumerable<DeviceType> supportedDeviceTypes)
    {
      ObservableCollection<string> itemNames = new ObservableCollection<string>();
      if (supportedDeviceTypes.Count() > 1)
      {
        itemNames.Add(LocalizableStrings.Instance["All"]);
      }

      itemNames.AddRange(_filter.SupportedDeviceTypes.Select(d => GetDeviceTypeNameWithoutPreffix(this._deviceTypeRenderer.RenderDeviceType(d))).OrderBy(s => s));
      this.Items = itemNames;
      // With no selected device type, SelectedIndex is not touched after Items is replaced.
      if (this._filter.SelectedDeviceType.HasValue)
      {
        string localizedPart = _deviceTypeRenderer.RenderDeviceType(_filter.SelectedDeviceType.Value);
        string deviceTypeName = GetDeviceTypeNameWithoutPreffix(localizedPart);
        // The lookup compares the stripped name against the new Items, so the All entry is counted
        // when computing the index. A name that is not found yields -1, and the selection is left
        // unchanged.
        int deviceTypeIndex = this.Items.Select((item, idx) => new {Item = item, Index = idx}).FirstOrDefault(a => a.Item == deviceTypeName)?.Index ?? -1;

        if (deviceTypeIndex != -1)
        {
          this.SelectedIndex = deviceTypeIndex;
        }
      }
    }

    private void IpViewModeViewModelViewModeChangedEvent(object sender, System.EventArgs e)
    {
      var viewModel = (IpViewModeViewModel)sender;
      this.SetSupportedDeviceTypes(_filter.SupportedDeviceTypes);
    }

    /// <summary>
    /// String.Replace is ordinal and case-sensitive, and it removes every occurrence of the prefix,
    /// not only a leading one.
    /// </summary>
    internal string GetDeviceTypeNameWithoutPreffix(string deviceType)
    {
      return deviceType.Replace("DRAVEVIO ", string.Empty);
    }
  }
}
