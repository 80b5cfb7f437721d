/*
 * Holds the list of configuration tabs for the selected device and tracks which one is selected.
 * SetConfigurationItems replaces the whole list and, when the new list is not empty, selects its
 * first entry.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Practices.Prism;
using lanleLor.Ip.IPRS30;
using lanleLor.Ip.ViewModels.Unicast;
using lanleLor.Base.ViewModels;

namespace lanleLor.Ip.ViewModels
{
  public class ConfigurationViewModel : ViewModelBase
  {
    private readonly ObservableCollection<ConfigurationItemViewModelBase> _configurationItems = new ObservableCollection<ConfigurationItemViewModelBase>();
    private ConfigurationItemViewModelBase _selectedConfigurationItem;

    public IEnumerable<ConfigurationItemViewModelBase> ConfigurationItems => _configurationItems;

    /// <summary>
    /// Enumerates the incoming sequence once, through AddRange. If that sequence is empty, the list
    /// is left empty and SelectedItem is not reassigned.
    /// </summary>
    public void SetConfigurationItems(IEnumerable<ConfigurationItemViewModelBase> configurationItems)
    {
      _configurationItems.Clear();
      _configurationItems.AddRange(configurationItems);
      if (_configurationItems.Any())
      {
        SelectedItem = _configurationItems.First();
      }
    }

    public ConfigurationItemViewModelBase SelectedItem
    {
      get
      {
        // A lazy fallback: when nothing has been selected yet, the getter picks the first item. It
        // does this without raising PropertyChanged.
        if (_selectedConfigurationItem == null && ConfigurationItems.Any())
        {
          _selectedConfigurationItem = ConfigurationItems.ElementAt(0);
        }

        return _selectedConfigurationItem;
      }

      set
      {
        _selectedConfigurationItem = value;
        OnPropertyChanged(nameof(SelectedItem));
      }
    }
  }
}
