/*
 * Forms the shared base for one configuration tab: a bindable header and an enabled flag, a plain
 * selection flag, and an OnEntry hook that derived tabs can override.
 */
using lanleLor.Base.Interfaces;
using lanleLor.Base.ViewModels;

namespace lanleLor.Ip.ViewModels
{
  public class ConfigurationItemViewModelBase : ViewModelBase
  {
    private TabHeader _tabHeader;
    /// <summary>
    /// This field stays null unless a derived class assigns it.
    /// </summary>
    protected IMessageBoxService MessageBoxService;
    private bool _isTabTabEnabled = true;
    /// <summary>
    /// A plain auto-property, so changing IsSelected raises no property-change notification.
    /// </summary>
    public bool IsSelected { get; set; }

    public TabHeader TabHeader
    {
      get { return _tabHeader; }
      set
      {
        _tabHeader = value;
        OnPropertyChanged(nameof(TabHeader));
      }
    }

    public bool IsTabEnabled
    {
      get => _isTabTabEnabled;
      set
      {
        _isTabTabEnabled = value;
        OnPropertyChanged(nameof(IsTabEnabled));
      }
    }

    /// <summary>
    /// Does nothing by default. Being protected internal, it can be overridden by derived tabs and
    /// called from within this assembly.
    /// </summary>
    protected internal virtual void OnEntry()
    {
      // no default implementation
    }
  }
}
