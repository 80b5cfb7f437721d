/*
 * Hosts the group-address editor for one link. The constructor builds a
 * GroupAddressManagementViewModel from the given LinkViewModel, makes it the DataContext and
 * listens to its PropertyChanged event. Each change of the view model's ValidatedInfo is copied
 * into the ValidationContext this control exposes, and that context stays the same object for the
 * control's whole life. Swapping links or unloading the control always detaches the current view
 * model first, so only the live view model ever reaches the handler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.UI.Design.OmegaProduct;

namespace JaldeMex.Omega.UI.Design.Controls.Group_Address
{
	/// <summary>
	/// Interaction logic for GroupAddressManagementView.xaml
	/// </summary>
	public partial class GroupAddressManagementView : UserControl
	{
		public GroupAddressManagementView(LinkViewModel linkViewModel)
		{
			InitializeComponent();
			ValidationContext = new ValidationContext();
			var viewModel = new GroupAddressManagementViewModel(linkViewModel);
			viewModel.PropertyChanged += GroupAddressManagementView_PropertyChanged;
			DataContext = viewModel;
			Unloaded += GroupAddressManagementView_Unloaded;
		}

		public ValidationContext ValidationContext { get; private set; }

		/// <summary>
		/// This method exists to avoid the context to be not watched by the warning mecanism.
		/// </summary>
		/// <param name="linkViewModel"></param>
		public void ReplaceDataContext(LinkViewModel linkViewModel)
		{
			// Must run while DataContext still holds the old view model, because UnloadModel finds
			// that view model through DataContext.
			UnloadModel();
			var viewModel = new GroupAddressManagementViewModel(linkViewModel);
			viewModel.PropertyChanged += GroupAddressManagementView_PropertyChanged;
			DataContext = viewModel;
			// Copied at once because the handler only hears changes; without this, a new view
			// model that starts valid would leave the previous link's value in the context.
			ValidationContext.ValidatedInfo = viewModel.ValidatedInfo;
		}

		private void GroupAddressManagementView_Unloaded(object sender, RoutedEventArgs e)
		{
			UnloadModel();
			// With DataContext cleared, a later UnloadModel does nothing, since the as-cast then
			// yields null.
			DataContext=null;
		}

		private void UnloadModel()
		{
			var viewModel = DataContext as GroupAddressManagementViewModel;
			if (viewModel != null)
			{
				viewModel.Unload();
				viewModel.PropertyChanged -= GroupAddressManagementView_PropertyChanged;
			}
		}

		private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			var view = sender as ScrollViewer;
			if (view != null)
			{
				// Delta is positive when the wheel turns away from the user, so a Delta of 120
				// lowers the offset by 120 units and the content scrolls up.
				view.ScrollToVerticalOffset(view.VerticalOffset - e.Delta);
			}
			// Marked handled in every case, so the default wheel scrolling does not also run and
			// elements inside the ScrollViewer do not get the wheel event.
			e.Handled = true;
		}

		private void GroupAddressManagementView_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "ValidatedInfo")
			{
				ValidationContext.ValidatedInfo = ((GroupAddressManagementViewModel)DataContext).ValidatedInfo;
			}
		}
	}
}
