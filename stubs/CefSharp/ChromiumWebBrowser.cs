/*
 * STAND-IN for CefSharp's WPF browser control (CefSharp.Wpf.ChromiumWebBrowser, an embedded Chromium
 * renderer that no registry serves). Only the members the code base calls: Address, FrameLoadEnd,
 * Reload and Dispose. Nothing is rendered: the control shows the address it was given as text. A
 * new address or a reload "loads" the page at once: FrameLoadEnd is raised for the main frame on
 * the control's dispatcher.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace CefSharp
{
    /// <summary>
    /// A frame of the page.
    /// </summary>
    public interface IFrame
    {
        bool IsMain { get; }
    }

    public class FrameLoadEndEventArgs : EventArgs
    {
        public FrameLoadEndEventArgs(IFrame frame)
        {
            Frame = frame;
        }

        public IFrame Frame { get; private set; }
    }
}

namespace CefSharp.Wpf
{
    public class ChromiumWebBrowser : ContentControl, IDisposable
    {
        private string address;

        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        public ChromiumWebBrowser()
        {
            Content = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(4) };
        }

        private bool IsDisposed { get; set; }

        public string Address
        {
            get { return address; }
            set
            {
                address = value;
                ((TextBlock)Content).Text = value;
                Load();
            }
        }

        public void Reload(bool ignoreCache)
        {
            Load();
        }

        public void Dispose()
        {
            IsDisposed = true;
            FrameLoadEnd = null;
        }

        private void Load()
        {
            if (IsDisposed || string.IsNullOrEmpty(address)) return;
            var frame = new MainFrame();
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                var handler = FrameLoadEnd;
                if (handler != null) handler(this, new FrameLoadEndEventArgs(frame));
            }));
        }

        private sealed class MainFrame : IFrame
        {
            public bool IsMain { get { return true; } }
        }
    }
}
