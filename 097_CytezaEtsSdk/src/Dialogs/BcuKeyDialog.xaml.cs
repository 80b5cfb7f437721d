/*
 * Asks for a hexadecimal key in a password box and returns it as an unsigned 32-bit value. OK
 * closes the dialog with a true result only when the text parses. Otherwise the box gets a thicker
 * red border and its text is selected for retyping.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace Cyteza.Ets.Sdk.Dialogs
{
    /// <summary>
    /// Interaction logic for BcuKeyDialog.xaml
    /// </summary>
    public partial class BcuKeyDialog
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BcuKeyDialog"/> class.
        /// </summary>
        public BcuKeyDialog()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Gets the BCU key.
        /// </summary>
        public uint BcuKey
        {
            get
            {
                // GetInput parses the box's current text on every read, and nothing is cached.
                uint? value = GetInput();

                // Text that does not parse reads as 0, the same as a typed "0", so check
                // DialogResult first.
                return (value == null)
                    ? 0
                    : (uint)value;
            }
        }


        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            if (GetInput() != null)
            {
                DialogResult = true;
                Close();
            }
            else
            {
                passwordBoxBcuKey.BorderBrush = Brushes.Red;
                passwordBoxBcuKey.BorderThickness = new Thickness(2);
                passwordBoxBcuKey.SelectAll();
            }
        }


        private uint? GetInput()
        {
            uint result;

            // AllowHexSpecifier accepts hex digits only: "1A2B" parses to 6699, while a "0x"
            // prefix, spaces or values above FFFFFFFF fail.
            return (uint.TryParse(passwordBoxBcuKey.Password, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out result))
                ? new uint?(result)
                : null;
        }
    }
}
