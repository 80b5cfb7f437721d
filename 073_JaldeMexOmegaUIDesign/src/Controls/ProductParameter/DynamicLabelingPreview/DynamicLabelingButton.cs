/*
 * Holds a button row's pixel height, its left and right clip rectangles and the click command that
 * a channel button installs.
 */
using System.Windows;
using System.Windows.Input;
using JaldeMex.Omega.Common.Toolkit;

namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.DynamicLabelingPreview
{
    public class DynamicLabelingButton : NotifyPropertyChangedBase
    {
        public int Height { get; private set; }

        public ICommand ButtonClickCommand { get; set; }
        public Rect ClipRectLeft { get; private set; }
        public Rect ClipRectRight { get; private set; }

        public DynamicLabelingButton(int rowCount)
        {
            // Shares 454 between rows with 2 between neighbours, truncating: 4 rows give (454 - 6)
            // / 4 = 112; a rowCount of 0 throws DivideByZeroException.
            Height = (454 - (rowCount - 1) * 2) / rowCount;

            ClipRectLeft = new Rect(0, 0, 96, Height);
            ClipRectRight = new Rect(0, 0, 76, Height);
        }
    }
}
