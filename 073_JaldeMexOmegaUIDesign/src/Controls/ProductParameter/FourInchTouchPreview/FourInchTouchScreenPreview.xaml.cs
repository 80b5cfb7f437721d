/*
 * Turns a horizontal mouse drag over the preview into a screen change in the TabControl. A mouse
 * down records the start point and attaches move and up handlers. A move more than SwipeLength to
 * the right selects the previous screen, and one to the left selects the next. A flag allows only
 * one change per press, and mouse up clears it and detaches the handlers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.FourInchTouchPreview
{
    /// <summary>Interaction logic for FourInchTouchScreenPreview.xaml</summary>
    public partial class FourInchTouchScreenPreview: UserControl
    {
        private Point mouseStartPoint;
        /// <summary>
        /// This is measured in the units GetPosition returns relative to this control. From a start
        /// at X 50, a change fires once the pointer passes X 150 or goes below X -50.
        /// </summary>
        private const int SwipeLength = 100;
        /// <summary>
        /// This is set after the first screen change of a press, so further movement in the same
        /// drag changes nothing until the next mouse down or up.
        /// </summary>
        private bool currentlySwipping = false;

        public FourInchTouchScreenPreview()
        {
            InitializeComponent();
        }

        #region Actions

        /// <summary>
        /// Select previous screen in the TabControl
        /// </summary>
        private void SelectPreviousScreen()
        {
            if (!TabScreens.HasItems)
            {
                return;
            }

            // Selection wraps: from the first screen a right swipe goes to the last, so index 0 of
            // 3 becomes 2.
            if (TabScreens.SelectedIndex != 0)
            {
                TabScreens.SelectedIndex--;
            }
            else
            {
                TabScreens.SelectedIndex = TabScreens.Items.Count - 1;
            }
        }

        /// <summary>
        /// Select next screen in the TabControl
        /// </summary>
        private void SelectNextScreen()
        {
            if (!TabScreens.HasItems)
            {
                return;
            }

            // Selection wraps the other way: from index 2 of 3 screens, a left swipe returns to 0.
            if (TabScreens.Items.Count - 1 != TabScreens.SelectedIndex)
            {
                TabScreens.SelectedIndex++;
            }
            else
            {
                TabScreens.SelectedIndex = 0;
            }
        }
        #endregion

        #region Methods

        private void OnScreen_MouseDown(object sender, MouseButtonEventArgs e)
        {
            currentlySwipping = false;
            mouseStartPoint = e.GetPosition(this);
            // The handlers are attached for each press and removed in ProductPreview_MouseUp.
            // Without that removal, every press would add another pair and a single drag would
            // change screens several times.
            MouseMove += ProductPreview_MouseMove;
            MouseUp += ProductPreview_MouseUp;
            CaptureMouse();
        }

        private void ProductPreview_MouseMove(object sender, MouseEventArgs e)
        {
            if (!currentlySwipping)
            {
                Point currentMousePoint = e.GetPosition(this);

                if (currentMousePoint.X > mouseStartPoint.X + SwipeLength)
                {
                    SelectPreviousScreen();
                    currentlySwipping = true;
                }

                if (currentMousePoint.X < mouseStartPoint.X - SwipeLength)
                {
                    SelectNextScreen();
                    currentlySwipping = true;
                }
            }
            // Every move is marked handled while the press lasts, including moves that have not
            // yet reached the threshold.
            e.Handled = true;
        }

        private void ProductPreview_MouseUp(object sender, MouseButtonEventArgs e)
        {
            currentlySwipping = false;
            MouseMove -= ProductPreview_MouseMove;
            MouseUp -= ProductPreview_MouseUp;
            ReleaseMouseCapture();
        }


        #endregion
    }
}
