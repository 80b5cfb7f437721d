/*
 * Keeps a rolling list of log entries pushed by the shared logger and shows them through one
 * filtered collection view. Entries can arrive on any thread through DataLoggedEvent. They are
 * moved onto the UI thread before being appended, and the oldest entry is dropped once the list is
 * over capacity. The severity checkboxes and the search box only change state and call
 * View.Refresh, which reruns the single filter predicate set up in the constructor. Dispose
 * detaches the control from the logger, and appends still queued after that are ignored.
 */
using lanleLor.Base.Logger;
using lanleLor.Log.Views;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace lanleLor.Log
{
    public partial class LogViewer : UserControl, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Trim threshold checked before each append. At 300 entries nothing is removed and the
        /// list grows to 301; at 301 one entry is removed and one added, so the list stays at 301.
        /// </summary>
        private const int MaxCapacity = 300;
        private const int DefaultMaxItemsShown = 100;
        
        public int MaxItemsShown { get; set; }

        /// <summary>
        /// Backing store for View, changed only on the UI thread because every change goes through
        /// Dispatcher.Invoke or a UI event handler.
        /// </summary>
        public ObservableCollection<LogItem> Items { get; }

        private Visibility _filterWatermarkVisilibity;
        public Visibility FilterWatermarkVisibility
        {
            get => _filterWatermarkVisilibity;
            private set
            {
                _filterWatermarkVisilibity = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(FilterWatermarkVisibility)));
            }
        }

        /// <summary>
        /// The severity toggles are bound two-way to the checkboxes, and each setter refreshes View
        /// so the filter reruns at once with the new flag.
        /// </summary>
        private bool _showInfos = true;
        public bool ShowInfos
        {
            get => _showInfos;
            set
            {
                _showInfos = value;
                View.Refresh();
            }
        }

        private bool _showWarnings = true;
        public bool ShowWarnings
        {
            get => _showWarnings;
            set
            {
                _showWarnings = value;
                View.Refresh();
            }
        }

        private bool _showErrors = true;
        public bool ShowErrors
        {
            get => _showErrors;
            set
            {
                _showErrors = value;
                View.Refresh();
            }
        }

        public bool IncludeTextFilter
        {
            get => _includeTextFilter;
            set
            {
                _includeTextFilter = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IncludeTextFilter)));
                View.Refresh();
            }
        }

        /// <summary>
        /// Default view over Items that the ListView binds to, so filtering hides entries without
        /// removing them from Items.
        /// </summary>
        public System.ComponentModel.ICollectionView View { get; }

        private bool _includeTextFilter;

        private bool _isDisposed;

        private ExceptionDetailsWindow _exceptionDetailsWindow;

        public LogViewer()
        {
            Items = new ObservableCollection<LogItem>();
            View = System.Windows.Data.CollectionViewSource.GetDefaultView(Items);

            InitializeComponent();

            IncludeTextFilter = false;

            MaxItemsShown = DefaultMaxItemsShown;

            // The XAML bindings such as View and ShowInfos resolve against this control once
            // DataContext is set.
            DataContext = this;

            // Subscribes to the process-wide logger, whose handler list keeps this control
            // reachable until Dispose unsubscribes.
            Base.Logger.Logger.GetLogger().DataLoggedEvent += LogViewerDataLoggedEvent;

            // Assigned after InitializeComponent because the predicate reads
            // TextBoxSearchRegexPattern, which exists only once the XAML is loaded.
            View.Filter = (item) =>
            {
                var logItem = (LogItem)item;

                // check severity
                if (logItem.Severity == LogItemSeverity.Info && !ShowInfos)
                {
                    return false;
                }
                if (logItem.Severity == LogItemSeverity.Warning && !ShowWarnings)
                {
                    return false;
                }
                if (logItem.Severity == LogItemSeverity.Error && !ShowErrors)
                {
                    return false;
                }

                // check search text
                var text = TextBoxSearchRegexPattern.Text;
                // An empty search box lets through every entry that passed the severity checks.
                if (string.IsNullOrEmpty(text))
                {
                    return true;
                }
                
                // Case-insensitive substring match made by lowercasing both sides, so searching
                // 'ERR' matches the message 'Read error'; entries with a null message always pass.
                return logItem.Message == null || logItem.Message.ToLower().Contains(text.ToLower());
            };
        }

        /// <summary>
        /// Runs on whichever thread logged, and Dispatcher.Invoke blocks that thread until the
        /// append has run on the UI thread.
        /// </summary>
        private void LogViewerDataLoggedEvent(object sender, DataLoggedEventArgs e)
        {
            // A TaskCanceledException, raised when the dispatcher aborts the call, is swallowed so
            // the logging thread carries on undisturbed.
            try
            {
                // always call in UI thread
                Dispatcher.Invoke(
                    () =>
                    {
                        // log viewer was disposed
                        if (_isDisposed)
                        {
                            // Appends queued before Dispose still run, and this check keeps them
                            // from refilling the cleared list.
                            return;
                        }

                        // remove oldest
                        var count = Items.Count;
                        if (count > MaxCapacity)
                        {
                            // Index 0 holds the oldest entry because new entries are always added
                            // at the end.
                            Items.RemoveAt(0);
                        }
                        
                        // add new
                        Items.Add(e.LogItem);
                    }
                );
            }
            catch(System.Threading.Tasks.TaskCanceledException)
            {
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void Dispose()
        {
            // Set first so that any append already queued on the dispatcher sees it and returns.
            _isDisposed = true;

            // Detaching stops new entries from arriving and drops the logger's reference to this
            // control.
            Base.Logger.Logger.GetLogger().DataLoggedEvent -= LogViewerDataLoggedEvent;
            Items.Clear();
        }

        /// <summary>
        /// The watermark TextBlock lies under the transparent TextBox in the same Grid cell, so it
        /// is hidden while the box has focus.
        /// </summary>
        private void TextBoxSearchRegexPattern_GotFocus(object sender, RoutedEventArgs e)
        {
            // hide user hint
            FilterWatermark.Visibility = Visibility.Hidden;
        }

        private void TextBoxSearchRegexPattern_LostFocus(object sender, RoutedEventArgs e)
        {
            // show user hint in TB is empty
            if (string.IsNullOrEmpty(TextBoxSearchRegexPattern.Text))
            {
                FilterWatermark.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Reruns the filter on every keystroke because the predicate reads the box text directly.
        /// </summary>
        private void TextBoxSearchRegexPatternTextChanged(object sender, TextChangedEventArgs e)
        {
            View.Refresh();

            // show/hide user hint when TB is empty/not empty
            if (string.IsNullOrEmpty(TextBoxSearchRegexPattern.Text))
            {
                FilterWatermark.Visibility = Visibility.Visible;
            }
            else
            {
                FilterWatermark.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Shows the exception of the double-clicked entry in the details window; the one window
        /// is hidden when closed and shown again for the next entry.
        /// </summary>
        private void ListViewMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var exception = (((ListView)sender).SelectedItem as LogItem)?.Exception;
            if (exception == null)
            {
                return;
            }
            _exceptionDetailsWindow = _exceptionDetailsWindow ?? new ExceptionDetailsWindow();
            _exceptionDetailsWindow.Exception = exception;
            _exceptionDetailsWindow.Show();
        }

        private void ButtonClearClick(object sender, RoutedEventArgs e)
        {
            // Click handlers already run on the UI thread, so this Invoke runs at once. Clearing
            // Items updates the view through its change notification.
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate
            {
                // remove all items from list
                Items.Clear();
            }));
        }
    }
}
