/*
 * Keeps an address as three integer dependency properties plus a dotted FullAddress string, and
 * keeps both forms in step in both directions. Changing any part rebuilds FullAddress. Changing
 * FullAddress splits it and passes each numeric piece through the range-checking setters, which
 * also colour the matching TextBox border. WPF runs a change callback only when the stored value
 * really changes, so the updates stop once the string and the parts agree.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace JaldeMex.Omega.UI.Panels.Controllers
{
    public partial class CytezaAddressControl : UserControl
    {
        /// <summary>
        /// Used both to build FullAddress and to split it, so both directions use the same format.
        /// </summary>
        private const char CytezaAddressSeparator = '.';
        
        public static readonly DependencyProperty AreaProperty =
            DependencyProperty.Register("Area", typeof(int), typeof(CytezaAddressControl),
                new PropertyMetadata(0, OnPartialAddressChanged));

        public static readonly DependencyProperty LineProperty =
            DependencyProperty.Register("Line", typeof(int), typeof(CytezaAddressControl),
                new PropertyMetadata(0, OnPartialAddressChanged));

        public static readonly DependencyProperty IndividualProperty =
            DependencyProperty.Register("Individual", typeof(int), typeof(CytezaAddressControl),
                new PropertyMetadata(0, OnPartialAddressChanged));

        /// <summary>
        /// Binds two-way by default, so a plain binding on FullAddress also writes changes made
        /// here back to its source.
        /// </summary>
        public static readonly DependencyProperty FullAddressProperty =
            DependencyProperty.Register("FullAddress", typeof(string), typeof(CytezaAddressControl),
                new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnFullAddressChanged));

        public CytezaAddressControl()
        {
            InitializeComponent();
        }

        public int Area
        {
            get { return (int)GetValue(AreaProperty); }
            set
            {
                // Area and Line accept 1 to 15. A value outside that range is not stored, so the
                // property keeps its previous value and only the box border turns red.
                if (value >= 1 && value <= 15)
                {
                    SetValue(AreaProperty, value);
                    // Restores the normal border once a valid value arrives.
                    TextBoxArea.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF9FA0A4");
                }
                else
                {
                    TextBoxArea.BorderBrush = Brushes.Red;
                }
            }
        }

        public int Line
        {
            get { return (int)GetValue(LineProperty); }
            set
            {
                if (value >= 1 && value <= 15)
                {
                    SetValue(LineProperty, value);
                    TextBoxLine.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF9FA0A4");
                }
                else
                {
                    TextBoxLine.BorderBrush = Brushes.Red;
                }
            }
        }

        public int Individual
        {
            get { return (int)GetValue(IndividualProperty); }
            set
            {
                // Individual accepts 0 to 255, unlike the other two parts.
                if (value >= 0 && value <= 255)
                {
                    SetValue(IndividualProperty, value);
                    TextBoxIndividual.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF9FA0A4");
                }
                else
                {
                    TextBoxIndividual.BorderBrush = Brushes.Red;
                }
            }
        }

        static void OnPartialAddressChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            CytezaAddressControl control = sender as CytezaAddressControl;
            if (control == null)
            {
                return;
            }
         
            control.FullAddress = $"{control.Area}{CytezaAddressSeparator}{control.Line}{CytezaAddressSeparator}{control.Individual}";
        }

        public string FullAddress
        {
            get { return (string)GetValue(FullAddressProperty); }
            set { SetValue(FullAddressProperty, value); }
        }

        static void OnFullAddressChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            CytezaAddressControl control = sender as CytezaAddressControl;
            if (control == null)
            {
                return;
            }
            if (control.FullAddress != null)
            {
                // A string that does not split into exactly three pieces, such as "1.2", is
                // ignored and leaves the parts unchanged.
                var parts = control.FullAddress.Split(CytezaAddressSeparator);
                if (parts.Length == 3)
                {
                    int result;
                    // A non-numeric piece is skipped on its own. Each assignment that stores a new
                    // value raises OnPartialAddressChanged, which rewrites FullAddress from the
                    // current parts. The split array is local, so the remaining pieces still come
                    // from the string that started this call.
                    if (int.TryParse(parts[0], out result))
                    {
                        control.Area = result;
                    }
                    if (int.TryParse(parts[1], out result))
                    {
                        control.Line = result;
                    }
                    if (int.TryParse(parts[2], out result))
                    {
                        control.Individual = result;
                    }
                }
            }
        }
    }
}
