using System.Collections.Generic;
using lanleLor.Base.Interfaces;
using lanleLor.Base.ViewModels;

namespace lanleLor.GUI
{
    /// <summary>
    /// Shows one panel of the main window at a time and keeps the panels shown before it, so that
    /// Back returns to the previous one and Home to the first.
    /// </summary>
    public class UIPresenter : NotifyPropertyChanged, IUIPresenter
    {
        private readonly Stack<KeyValuePair<PanelStates, ViewModelBase>> _history = new Stack<KeyValuePair<PanelStates, ViewModelBase>>();
        private readonly IDictionary<PanelStates, ViewModelBase> _panels = new Dictionary<PanelStates, ViewModelBase>();
        private ViewModelBase _activePanelViewModel;
        private PanelStates _currentState = PanelStates.Welcome;

        public ViewModelBase ActivePanelViewModel
        {
            get => _activePanelViewModel;
            set
            {
                if (_activePanelViewModel == value)
                    return;
                if (_activePanelViewModel != null)
                    _history.Push(new KeyValuePair<PanelStates, ViewModelBase>(_currentState, _activePanelViewModel));
                _activePanelViewModel = value;
                OnPropertyChanged();
            }
        }

        public PanelStates CurrentState
        {
            get => _currentState;
            private set { _currentState = value; OnPropertyChanged(); }
        }

        /// <summary>Makes the view model the panel shown for the state.</summary>
        public void Register(PanelStates panelState, ViewModelBase viewModel)
        {
            _panels[panelState] = viewModel;
        }

        public void Show(PanelStates panelState)
        {
            _panels.TryGetValue(panelState, out var viewModel);
            ActivePanelViewModel = viewModel;
            CurrentState = panelState;
            (viewModel as IViewModelState)?.InputAction(panelState);
        }

        public void Back(object args)
        {
            if ((_activePanelViewModel as IViewModelState)?.BackAction(args) == false || _history.Count == 0)
                return;
            (_activePanelViewModel as IViewModelState)?.OutputAction();
            var previous = _history.Pop();
            _activePanelViewModel = previous.Value;
            CurrentState = previous.Key;
            OnPropertyChanged(nameof(ActivePanelViewModel));
        }

        public void Home()
        {
            while (_history.Count > 1)
                _history.Pop();
            Back(null);
        }

        public void ClearHistory()
        {
            _history.Clear();
        }
    }
}
