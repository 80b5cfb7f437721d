/*
 * Shows a web page in a Chromium browser inside a Grid placed on a host canvas, and reloads it on
 * a timer. onDesignData sets the Grid's position and size, and onProjectData sets the start URL
 * and refresh interval. run stores the canvas and wires the refresh delegates, then show builds
 * the Grid, starts the browser and starts the timer, so calls must come in that order. The timer
 * fires on a worker thread and hands each reload to the Grid's dispatcher. clear and onAbortAction
 * stop the timer before releasing the browser.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Navigation;
using System.Timers;
using dalnetix;
using dalnetix.UI.Extension;
using dalnetix.Browser;
using CefSharp;
using CefSharp.Wpf;

namespace hs_client_quad_ajax
{
  /// <summary>
  /// CQuadAjax
  /// </summary>
  public sealed class CQuadAjax : IQuadContent
  {
    /// <summary>
    /// A start URL whose absolute path begins with this prefix turns periodic refresh off.
    /// </summary>
    private const string AjaxUriPath = "/opt/hsav-selsatia";
    /// <summary>
    /// Bounds of the refresh interval in minutes; values outside them are replaced by the maximum.
    /// </summary>
    private const short minimumRefreshInterval = 5;
    private const short maximumRefreshInterval = 720;
    private const bool noCache = false;

    /// <summary>
    /// display canvas
    /// </summary>
    private Canvas display;

    /// <summary>
    /// browser canvas
    /// </summary>
    private Canvas browserCanvas;

    /// <summary>
    /// browser host
    /// </summary>
    private Grid browserHost;

    /// <summary>
    /// browser
    /// </summary>
    private WebBrowser webBrowser;

    /// <summary>
    /// Chromium browser
    /// </summary>
    private ChromiumWebBrowser chromiumBrowser;

    /// <summary>
    /// the initial uri
    /// </summary>
    private Uri uri;

    /// <summary>
    /// refresh timer and event handler
    /// </summary>
    private Timer               refreshTimer = null;
    /// <summary>
    /// Kept in a field so the same delegate instance can be removed from the timer in
    /// DestructRefreshTimer.
    /// </summary>
    private ElapsedEventHandler refreshTimerEventHandler = null;

    /// <summary>
    /// refresh and showPage delegates
    /// </summary>
    private Action<bool> PageRefresh;
    /// <summary>
    /// Set in init and run on the UI dispatcher each time the main frame finishes loading.
    /// </summary>
    private Action       ShowPageAction;

    /// <summary>
    /// refresh states
    /// </summary>
    private int  refreshInterval = 720;
    /// <summary>
    /// True when the start URL matches AjaxUriPath or the configured interval is -1; read by run,
    /// show and OnForegroundChanged.
    /// </summary>
    private bool noRefresh = false;

    /// <summary>
    /// debug state
    /// </summary>
    private bool verbose = false;

    /// <summary>
    /// configuration options
    /// </summary>
    private double displayLeft = 0;
    /// <summary>
    /// Defaults used when the design XML has no display element or its attributes are not integers.
    /// </summary>
    private double displayTop = 40;
    private double displayWidth = 507;
    private double displayHeight = 273;
    #region IQuadContent implementation

    public int _id
    {
        get; set;
    }

    public string _title
    {
        get; set;
    }

    /// <summary>
    /// initialize
    /// </summary>
    public void init(int id, string title)
    {
      _id      = id;
      _title   = title;
      // Must be set before show, because the browser's load-end handler dispatches this delegate.
      ShowPageAction = ShowBrowser;
    }

    /// <summary>
    /// onBroadcast
    /// </summary>
    public void onBroadcast(string msg, string value)
    {
      // A reconnect request reloads the page and always answers on channel 1-100; the two
      // exceptions Refresh catches itself still produce the "refreshed" reply.
      if (msg == "0-9" && value == "RECONNECT")
      {
        try
        {
          if (webBrowser != null || chromiumBrowser != null)
            Refresh(false);

          CQuadEnvironment._item.sendBroadcast("1-100", "0-9: refreshed");
        }
        catch
        {
          CQuadEnvironment._item.sendBroadcast("1-100", "0-9: exception");
        }
      }
    }

    /// <summary>
    /// onSetConfigState
    /// </summary>
    public void onSetConfigState(bool state)
    {
    }

    /// <summary>
    /// onAbortAction
    /// </summary>
    public void onAbortAction()
    {
      // The timer is disposed before the browser so no pending refresh runs against a released
      // browser.
      if (refreshTimer != null)
        DestructRefreshTimer();

      StopBrowser();
    }

    /// <summary>
    /// onHaltPlugin
    /// </summary>
    public void onHaltPlugin()
    {
      clear();
    }

    /// <summary>
    /// onDesignData
    /// at the start: test and set configState
    /// </summary>
    public void onDesignData(byte[] data)
    {
      try
      {
        using (XmlReader reader = XmlReader.Create(new MemoryStream(data)))
        {
          // MoveToContent stops on the root element and the first Read moves past it, so the root
          // itself is never matched, only elements below it.
          reader.MoveToContent();

          while (reader.Read())
          {
            switch (reader.NodeType)
            {
              case XmlNodeType.Element:
                {
                  string nodeName = reader.Name;

                  if (nodeName == "display")
                  {
                    int value = 0;
                    // Values are parsed as integers, so an attribute such as "10.5" fails and
                    // leaves the current value unchanged.
                    if (int.TryParse(reader.GetAttribute("left"), out value))
                      displayLeft = value;
                    if (int.TryParse(reader.GetAttribute("top"), out value))
                      displayTop = value;
                    if (int.TryParse(reader.GetAttribute("width"), out value))
                      displayWidth = value;
                    if (int.TryParse(reader.GetAttribute("height"), out value))
                      displayHeight = value;
                  }
                }
                break;
            }
          }
        }
      }
      catch(Exception e)
      {
        CLog.logError(GetType().FullName, e);
      }
    }
    
    /// <summary>
    /// onProjectData
    /// </summary>
    public void onProjectData(byte[] data)
    {
      try
      {
        using (XmlReader reader = XmlReader.Create(new MemoryStream(data)))
        {
          reader.MoveToContent();

          while (reader.Read())
          {
            switch (reader.NodeType)
            {
              case XmlNodeType.Element:
                {
                  string nodeName = reader.Name;

                  if (nodeName == "settings")
                  {
                    // This local shadows the field; the field is written only once the interval is
                    // known.
                    bool noRefresh = false;

                    // read initial uri
                    string value = reader.GetAttribute("starturl");

                    if (!string.IsNullOrEmpty(value))
                    {
                      // A relative or malformed URL throws here; the outer catch logs it and the
                      // rest of the XML is skipped.
                      uri = new Uri(value);
                      noRefresh = uri.AbsolutePath.StartsWith(AjaxUriPath);
                    }

                    // read debug state
                    verbose = false;

                    // read refresh in minutes; valid range [5 .. 720]; default 720 min
                    int nRefreshInterval = -1;

                    // TryParse sets the out value to 0 when it fails, so if both attributes are
                    // missing the value ends as 0, is out of range, and becomes 720; only an
                    // explicit "-1" disables refresh.
                    if (!int.TryParse(reader.GetAttribute("refresh"), out nRefreshInterval))
                    {
                      // old format
                      int.TryParse(reader.GetAttribute("reconnect"), out nRefreshInterval);
                    }

                    // valid: -1 .. no refresh; [5 .. 720] valid range
                    if (nRefreshInterval != -1) // yes refresh
                    {
                      // Examples: refresh="3" becomes 720, "60" stays 60, "-5" becomes 720.
                      if (nRefreshInterval < minimumRefreshInterval || nRefreshInterval > maximumRefreshInterval)
                      {
                        nRefreshInterval = maximumRefreshInterval;
                      }
                    }

                    refreshInterval = nRefreshInterval;
                    this.noRefresh = noRefresh || refreshInterval == -1;
                  }
                }
                break;
            }
          }
        }
      }
      catch(Exception e)
      {
        CLog.logError(GetType().FullName, e);
      }
    }
    
    /// <summary>
    /// onUserDefData
    /// </summary>
    public void onUserDefData(byte[] data)
    {
    }



    /// <summary>
    /// run
    /// </summary>
    public void run(Canvas display)
    {
      try
      {
        CQuadEnvironment._item.registerForegroundChange(OnForegroundChanged);

        this.display = display;
        // When refresh is off, neither delegate is set and show never creates the timer.
        if (!noRefresh)
        {
          PageRefresh = Refresh;
          refreshTimerEventHandler = OnRefresh;
            }
      }
      catch (Exception e)
      {
        CLog.logError(GetType().FullName, e);
      }
    }

    /// <summary>
    /// show
    /// </summary>
    public void show(int pos)
    {
      try
      {
        // create container for web browser
        browserHost = new Grid();
        // Position and size come from onDesignData; display must already be set by run, otherwise
        // the exception is logged.
        browserHost.Left(displayLeft);
        browserHost.Top(displayTop);
        browserHost.Width = displayWidth;
        browserHost.Height = displayHeight;
        display.Children.Add(browserHost);

        // run browser
        RunBrowser();

        // begin refresh cycle
        if (!noRefresh && refreshTimer == null)
          CreateRefreshTimer();
      }
      catch (Exception e)
      {
        CLog.logError(GetType().FullName, e);
      }
    }

    /// <summary>
    /// clear
    /// </summary>
    public void clear()
    {
      try
      {
        // refresh timer
        if (refreshTimer != null)
          DestructRefreshTimer();

        // stop browser
        StopBrowser();

        // release sub-elements
        if (browserCanvas != null)
        {
          display.Children.Remove(browserCanvas);
          browserCanvas = null;
        }

        if (browserHost != null)
        {
          display.Children.Remove(browserHost);
          browserHost = null;
        }
      }
      catch (Exception e)
      {
        CLog.logError(GetType().FullName, e);
      }
    }
    #endregion

    /// <summary>
    /// CreateRefreshTimer
    /// </summary>
    private void CreateRefreshTimer()
    {
      // The interval is in minutes, so 720 gives 43,200,000 ms (12 hours) and 5 gives 300,000 ms.
      refreshTimer = new Timer(60000 * refreshInterval);
      refreshTimer.Elapsed += refreshTimerEventHandler;
      refreshTimer.Start();
    }

    /// <summary>
    /// DestructRefreshTimer
    /// </summary>
    private void DestructRefreshTimer()
    {
      // The field is set to null afterwards so the null checks in show and OnForegroundChanged
      // create a fresh timer.
      refreshTimer.Stop();
      refreshTimer.Elapsed -= refreshTimerEventHandler;
      refreshTimer.Close();
      refreshTimer.Dispose();
      refreshTimer = null;
    }

    /// <summary>
    /// RunBrowser
    /// </summary>
    private void RunBrowser()
    {
      // use chromium browser from factory
      chromiumBrowser = CefBrowserFactory.Instance.GetNewBrowser();

      // uri comes from onProjectData; without a starturl attribute it is null and this line
      // throws, which show logs.
      chromiumBrowser.Address = uri.AbsoluteUri;
      chromiumBrowser.FrameLoadEnd += (sender, args) =>
      {
        // Only the main frame counts, so a finished iframe does not reveal the page; the event is
        // raised off the UI thread, hence the dispatcher call.
        if (args.Frame.IsMain)
          browserHost.Dispatcher.BeginInvoke(DispatcherPriority.Render, ShowPageAction);
      };

      if (browserHost != null)
      {
        chromiumBrowser.Width = browserHost.Width;
        chromiumBrowser.Height = browserHost.Height;
        browserHost.Children.Add(chromiumBrowser);
        // The Grid stays hidden until the first main-frame load ends and ShowBrowser makes it
        // visible.
        browserHost.Visibility = Visibility.Hidden;
      }
    }

    /// <summary>
    /// StopBrowser
    /// </summary>
    private void StopBrowser()
    {
      // release web broser
      if (webBrowser != null)
      {
        webBrowser.LoadCompleted -= OnLoadCompleted;
        webBrowser.Navigating -= OnNavigating;
        webBrowser.Dispose();
        webBrowser = null;
      }

      // release chromium broser
      if (browserHost != null && chromiumBrowser != null)
      {
        // Disposal depends on browserHost being non-null, so clear must call StopBrowser before it
        // sets browserHost to null.
        chromiumBrowser.Dispose();
        chromiumBrowser = null;
      }
    }

    /// <summary>
    /// Refresh
    /// </summary>
    private void Refresh(bool noCache)
    {
      try
      {
        // The noCache parameter shadows the class constant; true makes the reload bypass the
        // cache.
        if (webBrowser != null)
          webBrowser.Refresh(noCache);

        if (chromiumBrowser != null)
          chromiumBrowser.Reload(noCache);
      }
      catch (ObjectDisposedException e)
      {
        // e.g. when reconnect after system error
        CLog.logError(GetType().FullName, e);
      }
      catch (InvalidOperationException e)
      {
        // expected since Internet Explorer 9?
        CLog.logError(GetType().FullName, e);
      }
    }

    /// <summary>
    /// OnForegroundChanged event handler
    /// </summary>
    private void OnForegroundChanged(bool isFront)
    {
      try
      {
        if (browserCanvas != null)
        {
          if (isFront)
          {
            // Coming to the front restarts the browser if needed and either resumes the stopped
            // timer or creates a new one.
            if (!browserCanvas.IsVisible)
            {
              browserCanvas.Visibility = Visibility.Visible;

              if (webBrowser == null)
                RunBrowser();

              if (!noRefresh)
              {
                if (refreshTimer == null)
                  CreateRefreshTimer();
                else
                  refreshTimer.Start();
              }
            }
          }
          else if (browserCanvas.IsVisible)
          {
            // The timer is stopped rather than disposed, so coming back to the front resumes it
            // with a full interval.
            browserCanvas.Visibility = Visibility.Collapsed;
            if (refreshTimer != null)
              refreshTimer.Stop();
          }
        }
      }
      catch (Exception e)
      {
        CLog.logError(GetType().FullName, e);
      }
    }

    /// <summary>
    /// OnLoadCompleted
    /// </summary>
    private void OnLoadCompleted(object sender, NavigationEventArgs args)
    {
      ShowBrowser();
    }

    /// <summary>
    /// ShowBrowser
    /// </summary>
    private void ShowBrowser()
    {
      browserHost.Visibility = Visibility.Visible;
    }

    /// <summary>
    /// OnNavigating event handler
    /// </summary>
    private void OnNavigating(object sender, NavigatingCancelEventArgs args)
    {
      // suppress any messages when not in verbose mode
      if (!verbose)
      {
        // The local shadows the field; the sender is used so the handler acts on whichever browser
        // raised the event.
        WebBrowser webBrowser = sender as WebBrowser;

        if (webBrowser != null)
          webBrowser.SetProperty("Silent", true);
      }
    }

    /// <summary>
    /// OnRefresh event handler
    /// </summary>
    private void OnRefresh(object source, ElapsedEventArgs args)
    {
      // Elapsed runs on a thread-pool thread, so the reload is marshalled to the Grid's dispatcher
      // with noCache false.
      browserHost.Dispatcher.BeginInvoke(DispatcherPriority.Render, PageRefresh, /* noCache: */false);
    }
  }
}
