using System;
using System.Windows;
using System.Windows.Controls;
using dalnetix;

namespace hs_client_net
{
    /// <summary>
    /// The client's browser panel: it lies over the whole main canvas and shows an HTML text (or
    /// the page at an address) until its close button is pressed.
    /// </summary>
    public sealed class CPanelBrowser : Grid
    {
        private static CPanelBrowser item;
        private readonly WebBrowser browser = new WebBrowser();

        private CPanelBrowser()
        {
            Children.Add(browser);
            var close = new Button { Content = "X", Width = 40, Height = 40, HorizontalAlignment = HorizontalAlignment.Right, VerticalAlignment = VerticalAlignment.Top };
            close.Click += (sender, args) => Close();
            Children.Add(close);
        }

        public static CPanelBrowser _item
        {
            get
            {
                if (item == null) item = new CPanelBrowser();
                return item;
            }
        }

        /// <summary>
        /// Puts the panel back over the main canvas.
        /// </summary>
        public void restore()
        {
            Canvas main = CQuadEnvironment._item.mainCanvas;
            if (main == null) return;
            Width = main.ActualWidth > 0 ? main.ActualWidth : main.Width;
            Height = main.ActualHeight > 0 ? main.ActualHeight : main.Height;
            if (!main.Children.Contains(this)) main.Children.Add(this);
            Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Shows the HTML text (isHtml) or the page at the address.
        /// </summary>
        public void showBrowser(string content, bool isHtml)
        {
            try
            {
                if (isHtml) browser.NavigateToString(string.IsNullOrEmpty(content) ? " " : content);
                else browser.Navigate(new Uri(content));
            }
            catch (Exception ex)
            {
                CLog.logError(GetType().FullName, ex);
            }
        }

        private void Close()
        {
            Visibility = Visibility.Collapsed;
            var parent = Parent as Panel;
            if (parent != null) parent.Children.Remove(this);
        }
    }
}
