/*
 * Code-behind for the preferences control. It gives the view a new PreferencesViewModel, with its
 * own SaveLogHelper, when constructed and again on every Loaded, and it clears the DataContext on
 * Unloaded.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Omega.Services.AppSettings.PreferencesView
{
    /// <summary>
    /// Logique d'interaction pour PreferencesView.xaml
    /// </summary>
    public partial class PreferencesView : UserControl
    {
        public PreferencesView()
        {
            SaveLogHelper saveLogHelper = new SaveLogHelper();
            this.DataContext = new PreferencesViewModel(saveLogHelper);
            this.InitializeComponent();

            this.Loaded += PreferencesView_Loaded;
            this.Unloaded += PreferencesView_Unloaded;
        }

        private void PreferencesView_Loaded(object sender, RoutedEventArgs e)
        {
            SaveLogHelper saveLogHelper = new SaveLogHelper();
            // Every Loaded builds a new view model, so no view-model state is kept from an earlier
            // showing; the one made in the constructor is replaced at the first load.
            this.DataContext = new PreferencesViewModel(saveLogHelper);
        }

        private void PreferencesView_Unloaded(object sender, RoutedEventArgs e)
        {
            // With the DataContext cleared, the bindings have no source until the next Loaded
            // supplies a new view model.
            this.DataContext = null;
        }
    }
}
