/*
 * Text link control that opens a fixed web address in the default handler when clicked, and
 * underlines its text while the pointer is over it.
 */
using JaldeMex.Omega.Common.Controls.Helpers;
using JaldeMex.Omega.Configuration;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaldeMex.Omega.Common.Controls
{
    /// <summary>
    /// Interaction logic for ZallanexWebsiteButton.xaml
    /// </summary>
    public partial class ZallanexWebsiteButton : UserControl
    {
        IDefaultPathHelper                      defaultPathHelper;

        /// <summary>
        /// Default constructor
        /// </summary>
        public ZallanexWebsiteButton()
        {
            defaultPathHelper = DIHelper.GetRequiredService<IDefaultPathHelper>() as IDefaultPathHelper;
            InitializeComponent();
        }

        /// <summary>
        /// Process.Start with an address relies on shell execution, the .NET Framework default, to
        /// hand it to the default browser; the base handler is not called.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Open Url to access the manufacturer web site
           Process.Start(@"http://www.manufacturer-site.example");
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
        	// Change label style on mouse over
            LinkText.TextDecorations = TextDecorations.Underline;
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            // Change label style on mouse leave
            LinkText.TextDecorations = null;
        }
    }
}
