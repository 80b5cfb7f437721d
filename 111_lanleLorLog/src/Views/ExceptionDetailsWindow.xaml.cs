/*
 * Shows an exception in a read-only text box bound to the Exception property, and hides itself
 * instead of closing. The Close button and any close request only set Visibility to Hidden.
 * Window_Closing cancels the close unless the closing flag is true, so the same instance can be
 * shown again.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace lanleLor.Log.Views
{
    /// <summary>
    /// Interaction logic for ExceptionDetailsWindow.xaml
    /// </summary>
    public partial class ExceptionDetailsWindow : Window, INotifyPropertyChanged
    {
        public Exception _exception;
        public Exception Exception
        {
            get { return _exception; }
            set
            {
                // PropertyChanged is raised only when a different exception object is assigned.
                if (value != _exception)
                {
                    _exception = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("Exception"));
                    }
                }
            }
        }

        /// <summary>
        /// Window_Closing lets a close go through only when this is true; because it starts false,
        /// the window is hidden instead of destroyed.
        /// </summary>
        public bool closing = false;

        public event PropertyChangedEventHandler PropertyChanged;

        public ExceptionDetailsWindow()
        {
            InitializeComponent();
        }

        private void CloseButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // f.e. F1 press call closing even if X button is not pressed
            // for this reason only hide the window
            Visibility = Visibility.Hidden;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!closing)
            {
                // Cancelling keeps the window alive so that it can be shown again later.
                e.Cancel = true;
            }

            // f.e. F1 press call closing even if X button is not pressed
            // for this reason only hide the window
            Visibility = Visibility.Hidden;
        }
    }
}
