/*
 * Holds the observable state of one running action for data-bound UI: its name, running flag,
 * progress value, and whether a progress bar and an error indicator are shown. Each setter stores
 * its field, then raises PropertyChanged with the property name so bindings refresh. The step
 * count is set once by the constructor.
 */
using System.ComponentModel;
using System.Windows;

namespace lanleLor.Utils
{
    public sealed class ActionDescription : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts at the enum default, Visibility.Visible, so the progress bar shows until it is
        /// set otherwise.
        /// </summary>
        private Visibility _progressBarVisibility;
        private string _actionName;
        private bool _isRunning;
        private Visibility _errorVisibility = Visibility.Collapsed;
        private int _value;

        /// <summary>
        /// Chains to the other constructor with 100 steps.
        /// </summary>
        public ActionDescription()
            : this(100)
        {
        }

        public ActionDescription(int numberOfSteps)
        {
            Steps = numberOfSteps;
        }

        public string ActionName
        {
            get { return _actionName; }
            set
            {
                _actionName = value; OnPropertyChanged(nameof(ActionName));
            }
        }

        public bool IsRunning
        {
            get { return _isRunning; }
            set
            {
                _isRunning = value;
                OnPropertyChanged(nameof(IsRunning));
            }
        }

        public int Value
        {
            get { return _value; }
            set
            {
                // Unlike the other setters, this one skips the event when the value is unchanged,
                // so repeated progress updates with the same number raise nothing.
                if (_value != value)
                {
                    _value = value;
                    OnPropertyChanged(nameof(Value));
                }
            }
        }

        public Visibility ProgressBarVisibility
        {
            get
            {
                return _progressBarVisibility;
            }
            set
            {
                _progressBarVisibility = value; OnPropertyChanged(nameof(ProgressBarVisibility));
            }
        }

        public Visibility ErrorVisibility
        {
            get
            {
                return _errorVisibility;
            }
            set
            {
                _errorVisibility = value; OnPropertyChanged(nameof(ErrorVisibility));
            }
        }

        /// <summary>
        /// Value is never checked against this count.
        /// </summary>
        public int Steps { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
