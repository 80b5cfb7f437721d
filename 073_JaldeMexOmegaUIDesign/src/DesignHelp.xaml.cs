/*
 * Code-behind of the scrollable help panel. The constructor only calls InitializeComponent, which
 * builds the markup's grid of seven step panels and a closing note.
 */
using System.Windows;
using System.Windows.Annotations;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Converters;
using System.Windows.Media.Effects;

namespace JaldeMex.Omega.UI.Design
{
    /// <summary>
    /// Interaction logic for DesignHelp.xaml
    /// </summary>
    public partial class DesignHelp : UserControl
    {
        public DesignHelp()
        {
            InitializeComponent();
        }
    }
}
