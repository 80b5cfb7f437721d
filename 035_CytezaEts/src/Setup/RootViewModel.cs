/*
 * The top-level view model holds the Model and creates the InstallationViewModel, passing itself
 * to it. It exposes close and refresh commands to the view. CloseCommand raises RequestClose,
 * which RootView turns into closing the window.
 */
using System;
using System.Windows.Input;

namespace Cyteza.Ets.Setup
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

        public Model Model { get { return _model; } }

        public InstallationViewModel InstallationViewModel { get; private set; }

        public event EventHandler<EventArgs> RequestClose;

        public ICommand CloseCommand
        {
            get
            {
                // Created on first get and cached, so every binding shares one instance.
                return _closeCommand ??
                       (_closeCommand = new RelayCommand((param) =>
                       {
                           if (RequestClose != null)
                           {
                               RequestClose(this, EventArgs.Empty);
                           }
                       },
                        (param) =>
                        {
                            // Closing is allowed only while the installation is not in the
                            // Applying state, so the window cannot be closed during an install.
                            return InstallationViewModel.State != InstallationState.Applying;
                        }));
            }
        }

        public ICommand RefreshCommand
        {
            get
            {
                return _refreshCommand ??
                       (_refreshCommand = new RelayCommand((param) => Refresh(),
                        (param) =>
                        {
                            return false;
                        }));
            }
        }

        /// <summary>
        /// Forwards to InstallationViewModel.Refresh and can be called directly, without going
        /// through RefreshCommand.
        /// </summary>
        public void Refresh()
        {
            InstallationViewModel.Refresh();
        }

        public bool ElevationRequired { get { return true; } }
    }
}
