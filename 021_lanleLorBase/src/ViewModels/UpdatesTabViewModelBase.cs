/*
 * Base for update tab view models, exposing bindable state: an update command, whether the update
 * button is enabled, and whether the connecting and up-to-date panels show. Each setter stores its
 * value and then raises a change notification named after its property, so bound views refresh.
 */
using System.Windows.Input;

using Microsoft.Practices.Prism.Events;

namespace lanleLor.Base.ViewModels
{
  public class UpdatesTabViewModelBase : TabViewModelBase
  {
    #region Properties

    private ICommand _updateCommand;
    public ICommand UpdateCommand
    {
      get { return _updateCommand; }
      // Only derived classes can assign the command, and the notification lets a view that bound
      // before the assignment pick it up.
      protected set
      {
        _updateCommand = value;
        OnPropertyChanged("UpdateCommand");
      }
    }

    protected readonly IEventAggregator EventAggregator;

    private bool _updateButtonEnabled;

    public bool UpdateButtonEnabled
    {
      get { return _updateButtonEnabled; }
      // Notification is raised on every assignment, even when the value is unchanged.
      set { _updateButtonEnabled = value; OnPropertyChanged("UpdateButtonEnabled"); }
    }

    private bool _showConnectingInformationPanel;

    public bool ShowConnectingInformationPanel
    {
      get { return _showConnectingInformationPanel; }
      set { _showConnectingInformationPanel = value; OnPropertyChanged("ShowConnectingInformationPanel"); }
    }

    private bool _showApplicationIsUpToDatePanel;

    public bool ShowApplicationIsUpToDatePanel
    {
      get { return _showApplicationIsUpToDatePanel; }
      set { _showApplicationIsUpToDatePanel = value; OnPropertyChanged("ShowApplicationIsUpToDatePanel"); }
    }
    #endregion


    /// <summary>The state the tab reports in its header (for example the connection status of its update source).</summary>
    public virtual object Status => null;

    /// <summary>
    /// The aggregator is stored as given, with no null check.
    /// </summary>
    protected UpdatesTabViewModelBase(IEventAggregator eventAggregator)
    {
      EventAggregator = eventAggregator;
    }

  }
}
