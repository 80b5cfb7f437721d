/*
 * Shows the scene form, backed by a new view model or by one filled from the given scene, puts
 * keyboard focus on the name box, and clears the data context when unloaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace JaldeMex.Omega.UI.Design.Scene
{
	/// <summary>
	/// Logique d'interaction pour SceneInformation.xaml
	/// </summary>
	public partial class SceneInformation : UserControl
	{
        public SceneInformation()
            : this(null) { }

		public SceneInformation(SceneViewModel scene)
		{
			this.InitializeComponent();
            this.DataContext = (scene == null)? 
                new SceneInformationViewModel() : new SceneInformationViewModel(scene);

            // Queued on the dispatcher at Input priority, so focus is requested after construction
            // has finished.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
            {
                this.TextBoxName.Focus();
                Keyboard.Focus(this.TextBoxName);
            }));

            this.Unloaded += SceneInformation_Unloaded;
        }

        private void SceneInformation_Unloaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = null;
        }
    }
}
