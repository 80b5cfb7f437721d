/*
 * Shows the advanced parameters of one CYTEZA device and keeps the user's place while values are
 * saved. Scroll changes are tracked all the time. When a text parameter saves, the offset at that
 * moment is copied and the view model's ParamSelectionChanged command runs on the dispatcher.
 * Focus and scroll are then restored at ApplicationIdle priority, after that work and the layout
 * it triggers. A value chosen in a list parameter runs the same command at once.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using NLog;
using JaldeMex.Omega.Common.Controls.Parameters;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Services;
using JaldeMex.Omega.Services.CytezaTopology.Models;

namespace JaldeMex.Omega.UI.Panels.CytezaTopology
{
  /// <summary>
  /// Interaction logic for AdditionalDeviceParameters.xaml
  /// </summary>
  public partial class AdditionalDeviceParameters : UserControl
  {
    #region Private Fields

    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    private readonly AdditionalDeviceParametersViewModel deviceParamsViewModel;

    /// <summary>
    /// Holds the latest offset reported by the parameters ScrollViewer;
    /// _scrollVerticalOffsetToRestore is the copy taken when a save starts.
    /// </summary>
    private double _scrollVerticalOffset;

    private double _scrollVerticalOffsetToRestore;

    private ITreeHelper treeHelper;

    #endregion Private Fields

    #region Public Constructors

    public AdditionalDeviceParameters(CytezaDevice selectedDevice)
    {
      this.InitializeComponent();
      this.treeHelper = DIHelper.GetRequiredService<ITreeHelper>() as ITreeHelper;
      this.deviceParamsViewModel = new AdditionalDeviceParametersViewModel(selectedDevice);
      this.DataContext = this.deviceParamsViewModel;
      this._scrollVerticalOffset = 0;
      this._scrollVerticalOffsetToRestore = 0;
      ParametersFocusHelper.Init();
    }
    #endregion Public Constructors

    #region Private Methods

    private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
    {
      // Only events raised by a ScrollViewer itself update the offset; events bubbling up from
      // other controls are ignored.
      if (e.Source is ScrollViewer)
      {
        this._scrollVerticalOffset = e.VerticalOffset;
      }
    }

    private void ParameterTextBox_SaveValue(object sender, RoutedEventArgs e)
    {
      if (!(e is SaveValueEventArgs args))
      {
        return;
      }
      // The save is queued rather than run inline, so the text box finishes its own event first.
      // Failures are logged and swallowed, and the restore below is queued either way.
      this.Dispatcher.BeginInvoke(
        new Action(() =>
        {
          try
          {
            using (var wi = new WaitCursor())
            {
              this._scrollVerticalOffsetToRestore = this._scrollVerticalOffset;
              this.deviceParamsViewModel.ParamSelectionChanged.Execute(args.Parameters);
            }
          }
          catch (Exception ex)
          {
            _logger.Fatal(ex);
          }
        }
      ));

      // ApplicationIdle is lower than normal and render priority, so this runs after the queued
      // save and the redraw it causes.
      this.Dispatcher.InvokeAsync(() =>
      {
        ParametersFocusHelper.RestoreFocus();
        RestoreScroll();
      }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
    }

    private void RestoreScroll()
    {
      ScrollViewer viewer = (ScrollViewer)this.treeHelper.FindVisualChildByPropertyName(this, "ScrollViewerParameters");
      // If the named ScrollViewer is not found in the visual tree, the scroll position stays where
      // the save left it.
      if (viewer == null)
      {
        return;
      }
      viewer.ScrollToVerticalOffset(this._scrollVerticalOffsetToRestore);
    }

    private void Grid_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
    {
      // Marks bring-into-view requests as handled here, so they travel no further up than this
      // grid.
      e.Handled = true;
    }

    private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if(sender is ComboBox comboBox)
      {
        // Closes the drop-down as soon as a value is picked.
        comboBox.IsDropDownOpen = false;
        // A value chosen in place of another is applied like a saved text value; a combo that is
        // built or torn down (nothing removed or nothing chosen) changes nothing.
        if (e.RemovedItems.Count > 0 && e.AddedItems.Count > 0 && comboBox.DataContext is ProductParameters parameters)
        {
          this.deviceParamsViewModel.ParamSelectionChanged.Execute(parameters);
        }
      }
    }
    #endregion Private Methods
  }
}
