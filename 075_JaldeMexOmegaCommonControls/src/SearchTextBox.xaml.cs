/*
 * Wraps a text box with a placeholder, a search button and a clear button, and raises the bubbling
 * Search routed event with the current text as SearchEventArgs.Keyword. Getting keyboard focus
 * switches to the searching look, and Escape, the clear button, or losing focus with empty text
 * switch back. Every key release except Escape raises Search, and clearing raises it once more
 * with an empty keyword. FocusOnVisible makes the box take focus when it becomes visible.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaldeMex.Omega.Common.Controls
{
    /// <summary>
    /// Logique d'interaction pour SearchTextBox.xaml
    /// </summary>
    public partial class SearchTextBox : UserControl
    {
        /// <summary>
        /// Because the event bubbles, a handler on any ancestor element receives searches from this
        /// control. Handlers added through OnSearch get RoutedEventArgs, which can be cast to
        /// SearchEventArgs to read the keyword.
        /// </summary>
        public static readonly RoutedEvent SearchEvent = EventManager.RegisterRoutedEvent("Search",
            RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SearchTextBox));

        public event RoutedEventHandler OnSearch
        {
            add => AddHandler(SearchEvent, value);
            remove => RemoveHandler(SearchEvent, value);
        }

        public bool FocusOnVisible
        {
            get => (bool)GetValue(FocusOnVisibleProperty);
            set => SetValue(FocusOnVisibleProperty, value);
        }
        public static readonly DependencyProperty FocusOnVisibleProperty = DependencyProperty.Register("FocusOnVisible", typeof(bool), typeof(SearchTextBox));

        public SearchTextBox()
        {
            InitializeComponent();
        }
        private void StartSearching()
        {
            TextBlockSearch.Visibility = Visibility.Collapsed;
            ButtonSearch.Visibility = Visibility.Collapsed;
            ButtonClear.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The text is reset before the event is raised, so the event raised here always carries an
        /// empty keyword. Losing focus with empty text passes false, so leaving an empty box raises
        /// no event.
        /// </summary>
        private void StopSearching(bool raiseSearchEvent = true)
        {
            TextBoxSearchTerm.Text = "";
            TextBlockSearch.Visibility = Visibility.Visible;
            ButtonSearch.Visibility = Visibility.Visible;
            ButtonClear.Visibility = Visibility.Collapsed;
            // Clearing focus fires LostKeyboardFocus while the text is already empty, so that
            // handler calls StopSearching(false) and raises nothing more.
            Keyboard.ClearFocus();

            if (raiseSearchEvent)
            {
                RaiseSearchEvent();
            }
        }

        private void TextBoxSearchTerm_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                StopSearching();
                return;
            }

            // Any other key, including arrows or modifiers, raises Search with the full current
            // text, whether or not the text changed.
            RaiseSearchEvent();
        }

        private void TextBoxSearchTerm_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            StartSearching();
        }

        private void TextBoxSearchTerm_OnLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Non-empty text keeps the searching look after focus leaves, so the clear button
            // stays available.
            if (TextBoxSearchTerm.Text == "")
            {
                StopSearching(false);
            }
        }

        private void ButtonClear_Click(object sender, RoutedEventArgs e)
        {
            StopSearching();
        }

        public void RaiseSearchEvent()
        {
            var args = new SearchEventArgs(SearchEvent) { Keyword = TextBoxSearchTerm.Text };
            RaiseEvent(args);
        }

        // Focuses textBox when it becomes visible.
        private void TextBoxSearchTerm_OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!FocusOnVisible) return;
            if (e.NewValue == e.OldValue) return;
            bool visible = (bool)e.NewValue;
            TextBox? textBox = sender as TextBox;
            if (textBox == null) return;
            // Focusing fires GotKeyboardFocus, which switches the control to the searching look.
            if (visible && !textBox.IsFocused)
            {
                textBox.Focus();
            }
        }
    }

    public class SearchEventArgs : RoutedEventArgs
    {
        private string keyword = "";
        public string Keyword
        {
            get => keyword;
            set => keyword = value;
        }

        public SearchEventArgs() : base()
        {
        }

        public SearchEventArgs(RoutedEvent routedEvent) : base(routedEvent) { }
    }
}
