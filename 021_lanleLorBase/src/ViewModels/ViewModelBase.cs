using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace lanleLor.Base.ViewModels
{
    public class NotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>The name of the property the expression reads (for comparing with PropertyChanged names).</summary>
        protected static string GetPropertyName<T>(System.Linq.Expressions.Expression<Func<T, object>> property)
        {
            var body = property.Body is System.Linq.Expressions.UnaryExpression unary ? unary.Operand : property.Body;
            return ((System.Linq.Expressions.MemberExpression)body).Member.Name;
        }

        /// <summary>Tells the view that every property may have changed.</summary>
        public void RefreshAllProperties()
        {
            OnPropertyChanged(string.Empty);
        }
    }

    public class ViewModelBase : NotifyPropertyChanged, IDisposable
    {
        private bool _isEnabled;
        private string _caption;

        /// <summary>The title of the view (a tab's header text, a section's heading).</summary>
        public string Caption
        {
            get => _caption;
            set { _caption = value; OnPropertyChanged(); }
        }

        public bool IsEnabled
        {
            get => _isEnabled;
            set { _isEnabled = value; OnPropertyChanged(); }
        }

        public virtual void Dispose()
        {
        }

        /// <summary>Called when the view model's screen is closed; derived view models release what they hold.</summary>
        public virtual void Unload()
        {
        }
    }

    public class TabViewModelBase : ViewModelBase
    {

        public virtual void OnTabEnter()
        {
        }

        private TabHeaderViewModelBase _tabHeader;

        public TabHeaderViewModelBase TabHeader
        {
            get => _tabHeader;
            set { _tabHeader = value; OnPropertyChanged(); }
        }
    }

    /// <summary>
    /// A tab of an extension's screen: entering it (OnEnter) starts reading what it shows, leaving
    /// it (OnLeave) stops that.
    /// </summary>
    public abstract class TabItemViewModelBase : TabViewModelBase
    {
        public virtual void OnEnter()
        {
        }

        public virtual void OnLeave()
        {
        }
    }

    /// <summary>The header of a tab: its caption, its selectable items (for example device types) and whether it can be entered.</summary>
    public class TabHeaderViewModelBase : ViewModelBase
    {
        private string _caption;
        private bool _isTabEnabled = true;
        private System.Collections.ObjectModel.ObservableCollection<string> _items = new System.Collections.ObjectModel.ObservableCollection<string>();
        private int _selectedIndex;

        public string Caption
        {
            get => _caption;
            set { _caption = value; OnPropertyChanged(); }
        }

        public bool IsTabEnabled
        {
            get => _isTabEnabled;
            set { _isTabEnabled = value; OnPropertyChanged(); }
        }

        public System.Collections.ObjectModel.ObservableCollection<string> Items
        {
            get => _items;
            set { _items = value; OnPropertyChanged(); }
        }

        public int SelectedIndex
        {
            get => _selectedIndex;
            set { _selectedIndex = value; OnPropertyChanged(); }
        }
    }

    /// <summary>A plain tab header with a caption.</summary>
    public class TabHeader : TabHeaderViewModelBase
    {
    }

    /// <summary>Decides whether the dialog showing a cancellable view model offers Cancel.</summary>
    public interface ICanCancelController
    {
        /// <summary>Asks the view model again whether it can be cancelled (closed) now.</summary>
        void UpdateCancelButtonState();
    }

    /// <summary>
    /// A view model shown in the busy/progress dialog: its own buttons, and whether and how it can be cancelled.
    /// </summary>
    public interface ICancellableViewModel
    {
        ICanCancelController CanCancelController { get; set; }
        ViewModelBase AdditionalButtons { get; }
        string CancelButtonCaption { get; }
        System.Windows.Visibility CancelButtonVisibility { get; }
        void Cancel();
        bool CanCancel();
    }

    /// <summary>
    /// The screen of a connected device's extension: one tab per channel or function. Selecting a
    /// channel (Channel) shows its tab and enters it, which starts reading what the tab shows.
    /// </summary>
    public class ExtensionViewModelBase : ViewModelBase
    {
        private int _channel;
        private TabItemViewModelBase _currentViewModel;

        public System.Collections.Generic.List<TabItemViewModelBase> ExtensionTabsViewModels { get; protected set; } =
            new System.Collections.Generic.List<TabItemViewModelBase>();

        public TabItemViewModelBase CurrentViewModel
        {
            get => _currentViewModel;
            set { _currentViewModel = value; OnPropertyChanged(); }
        }

        public int Channel
        {
            get => _channel;
            set
            {
                _channel = value;
                OnPropertyChanged();
                if (value < 0 || value >= ExtensionTabsViewModels.Count)
                    return;
                CurrentViewModel?.OnLeave();
                CurrentViewModel = ExtensionTabsViewModels[value];
                CurrentViewModel.OnEnter();
            }
        }
    }

    public class ChannelsListViewModel : ViewModelBase
    {
        private int _selectedChannel = -1;
        private System.Collections.Generic.List<string> _deviceChannels = new System.Collections.Generic.List<string>();

        public event EventHandler<int> SelectedChannelChanged;

        public string ChannelsHeader { get; set; }
        public int NumberOfChannels { get; set; }

        public System.Collections.Generic.List<string> DeviceChannels
        {
            get => _deviceChannels;
            set { _deviceChannels = value; OnPropertyChanged(); }
        }

        public int SelectedChannel
        {
            get => _selectedChannel;
            set
            {
                if (_selectedChannel == value)
                    return;
                _selectedChannel = value;
                OnPropertyChanged();
                SelectedChannelChanged?.Invoke(this, value);
            }
        }
    }

    public class MenuViewModel : ViewModelBase
    {
        public MenuViewModel(string header, System.Windows.Input.ICommand command)
        {
            Header = header;
            Command = command;
        }

        public string Header { get; }
        public System.Windows.Input.ICommand Command { get; }
    }

    public class OperationExecutionStatusViewModel : ViewModelBase
    {
        private Interfaces.Communication.ExecutionResult _executionResult;

        public OperationExecutionStatusViewModel(string description, Interfaces.Communication.ExecutionResult executionResult)
        {
            Description = description;
            _executionResult = executionResult;
        }

        public string Description { get; }

        public Interfaces.Communication.ExecutionResult ExecutionResult
        {
            get => _executionResult;
            set { _executionResult = value; OnPropertyChanged(); }
        }
    }
}
