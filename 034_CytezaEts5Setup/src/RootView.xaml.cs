using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Cyteza.Ets5.Setup
{
  public partial class RootView : System.Windows.Window
  {
    public static readonly DependencyProperty ShowShieldProperty = DependencyProperty.RegisterAttached(
        "ShowShield", typeof (bool), typeof (RootView), new FrameworkPropertyMetadata(false));

    public RootView(RootViewModel viewModel)
    {
      this.DataContext = viewModel;
      viewModel.RequestClose += (sender, args) => Close();
      InitializeComponent();
    }

    void Title_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
      DragMove();
    }

    public static BitmapSource ShieldIcon
    {
      get
      {
        return Imaging.CreateBitmapSourceFromHIcon(
            System.Drawing.SystemIcons.Shield.Handle,
            System.Windows.Int32Rect.Empty,
            BitmapSizeOptions.FromEmptyOptions());
      }
    }

    public static bool GetShowShield(DependencyObject obj)
    {
      return (bool) obj.GetValue(ShowShieldProperty);
    }

    public static void SetShowShield(DependencyObject obj, bool value)
    {
      obj.SetValue(ShowShieldProperty, value);
    }
  }
}
