using System;
using System.Windows.Input;

namespace Cyteza.Ets5.Setup
{
  public class RootViewModel : PropertyNotifyBase
  {
    private readonly Model _model;

    private ICommand _closeCommand;
    private ICommand _refreshCommand;

    public RootViewModel(Model model)
    {
      _model = model;
      InstallationViewModel = new InstallationViewModel(this);
    }

    public Model Model
    {
      get { return _model; }
    }

    public InstallationViewModel InstallationViewModel { get; private set; }

    public event EventHandler<EventArgs> RequestClose;

    public ICommand CloseCommand
    {
      get
      {
        if (_closeCommand == null)
        {
          _closeCommand = new RelayCommand(
              param =>
              {
                if (RequestClose != null)
                {
                  this.RequestClose.Invoke(this, EventArgs.Empty);
                }
              },
              param =>
              {
                return (InstallationViewModel.State != InstallationState.Applying);
              });
        }

        return _closeCommand;
      }
    }

    public ICommand RefreshCommand
    {
      get
      {
        if (_refreshCommand == null)
        {
          _refreshCommand = new RelayCommand(
              param =>
              {
                this.Refresh();
              }, param => false);
        }

        return _refreshCommand;
      }
    }

    public void Refresh()
    {
      this.InstallationViewModel.Refresh();
    }

    public bool ElevationRequired
    {
      get { return true; }
    }
  }
}
