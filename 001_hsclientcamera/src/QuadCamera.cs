/*
 * Screen content that lists the cameras from project data, shows one of them, and lets the user
 * browse them in a single view or a four-camera multi-view. Calls are expected in order: init sets
 * the localization prefix used by onProjectData, onProjectData builds the Camera list, and run
 * stores the display canvas. show(pos) then builds the views inside a container added to that
 * canvas. selectedCamera and camera track the current position and are shared by the navigation
 * handlers. clear stops the decoders and removes every view.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Xml;

using Selsatia.Common.L10N;
using hs_client_camera.Decoder;
using dalnetix;
using dalnetix.Media;
using dalnetix.UI.Extension;
using dalnetix.UI.Panel;

namespace hs_client_camera
{
  public class QuadCamera : ILocalizableQuadContent, IQuadContent, IFullExtendableQuadContent
  {
    private Camera camera;
    /// <summary>
    /// Index into cameras of the current camera, or the first of the visible four in multi-view;
    /// clear sets it to -1.
    /// </summary>
    private volatile int selectedCamera;
    private IList<Camera> cameras;

    private Canvas display;
    private Canvas container;
    private ICameraView cameraView;
    private SingleCameraView singleCameraView;
    private MultiCameraView multiCameraView;
    private CQuadSubControl camControl;

    private ZoomActions zoomActions;

    private string l10nPrefix;
    private string multiViewIconName;
    private string singleViewIconName;
    private string startIconName;
    private string stopIconName;
    /// <summary>
    /// Set after project data loads; only when true are the multi-view and the navigation control
    /// created and used.
    /// </summary>
    private bool hasMultipleCameras;

    public QuadCamera()
    {
      cameras = new List<Camera>();
    }

    public int _id { get; set; }
    public string _title { get; set; }

    #region Properties

    private bool SingleCameraViewIsActive
    {
      get { return cameraView is SingleCameraView; }
    }

    #endregion Properties

    public void init(int id, string title)
    {
      _id = id;
      _title = title;

      // Strips a trailing "title" from the title, so "quad.cam.title" becomes "quad.cam."; other
      // titles stay unchanged.
      l10nPrefix = System.Text.RegularExpressions.Regex.Replace(_title, "(^.*)title$", "$1");

      zoomActions = new ZoomActions(_title,
                                    OnBeforeExpand, OnAfterExpand,
                                    OnBeforeShrink, OnAfterShrink, false);
    }

    public void onBroadcast(string msg, string value)
    {
      // Only reacts to "<id>_SubControlPosition"; with _id 7, the message "7_SubControlPosition"
      // and value "2" call show(2).
      if (string.IsNullOrWhiteSpace(msg) || string.IsNullOrWhiteSpace(value) || !msg.Equals(_id + "_SubControlPosition")) { return; }

      int tmp = 0;
      if (int.TryParse(value, out tmp))
      {
        show(tmp);
      }
    }

    public void onAbortAction() { }

    public void onHaltPlugin()
    {
      clear();
    }

    public void onSetConfigState(bool state) { }

    public void onDesignData(byte[] data)
    {
      try
      {
        using (var xml = XmlReader.Create(new MemoryStream(data)))
        {
          xml.MoveToContent();
          while (xml.Read())
          {
            switch (xml.NodeType)
            {
              case XmlNodeType.Element:
                switch (xml.Name)
                {
                  case "camControl":
                    multiViewIconName = xml.GetAttribute("iconMultiView");
                    singleViewIconName = xml.GetAttribute("iconSingleView");
                    startIconName = xml.GetAttribute("iconStart");
                    stopIconName = xml.GetAttribute("iconStop");
                    break;
                  case "cmd_btn":
                    string pos = xml.GetAttribute("pos");
                    if (pos != null)
                    {
                      int p = int.Parse(pos);
                      if (p >= 1 && p <= 6)
                      {
                        // Button design data goes into a shared static list on SingleCameraView at
                        // index pos-1; a non-numeric pos throws and the whole read is logged and
                        // stopped.
                        SingleCameraView.cmdBtnDataList[p - 1] = new CButtonData(xml);
                      }
                    }
                    break;
                }
                break;
            }
          }
        }
      }
      catch (Exception exc) { CLog.logError(GetType().FullName, exc); }
    }

    public void onProjectData(byte[] data)
    {
      try
      {
        using (var xml = XmlReader.Create(new MemoryStream(data)))
        {
          xml.MoveToContent();

          int index = 0;
          while (xml.Read())
          {
            switch (xml.NodeType)
            {
              case XmlNodeType.Element:
                switch (xml.Name)
                {
                  case "cam":
                    // Cameras are indexed in document order, starting at 0.
                    var camera = new Camera(index++);
                    using (var subtree = xml.ReadSubtree())
                    {
                      camera.OnProjectData(subtree, l10nPrefix);
                      camera.Decoder.StartedEvent += OnStarted;
                      camera.Decoder.StoppedEvent += OnStopped;
                    }
                    cameras.Add(camera);
                    break;
                }
                break;
            }
          }
        }
      }
      catch (Exception exc) { CLog.logError(GetType().FullName, exc); }
      finally
      {
        // Runs in finally, so a partly read document still sets the flag from the cameras added so
        // far.
        hasMultipleCameras = cameras.Count > 1;
      }
    }

    public void onUserDefData(byte[] data) { }

    public void run(Canvas display)
    {
      this.display = display;

      // Print cameras
      var builder = new System.Text.StringBuilder(256);
      for (int i = 0; i < cameras.Count; i++)
      {
        var camera = cameras[i];
        builder.AppendLine(camera.ToString());
      }
      CLog.logInfo(GetType().FullName, builder.ToString());
      builder = null;
    }

    public void show(int pos)
    {
      try
      {
        if (cameras.Count > 0)
        {
          selectedCamera = 0;
          // An out-of-range pos falls back to the first camera; with 3 cameras, pos 5 shows camera
          // 0.
          if (pos >= 0 && pos < cameras.Count)
          {
            selectedCamera = pos;
          }

          camera = cameras[selectedCamera];

          container = new Canvas { Width = display.Width, Height = display.Height };
          container.Left(display.Left());
          container.Top(display.Top());

          var size = new Size(display.Width, display.Height);
          singleCameraView = new SingleCameraView(camera, size);
          cameraView = singleCameraView;

          container.Children.Add(singleCameraView);

          if (hasMultipleCameras)
          {
            multiCameraView = new MultiCameraView(cameras, size);
            multiCameraView.CameraSelectionEvent += OnCameraSelection;
            // The multi-view starts disabled because the single view is shown first.
            multiCameraView.Disable();

            camControl = new CQuadSubControl();
            camControl.run(OnLeftClick, OnRightClick, OnViewChange, OnPlay);
            camControl.ActionButton1Icon = multiViewIconName;
            camControl.Action2Active = false;

            container.Children.Add(multiCameraView);
            container.Children.Add(camControl);

            UpdateCamControl(selectedCamera);
          }

          display.Children.Add(container);

          // Initialization
          ShowCamera();
        }
      }
      catch (Exception exc) { CLog.logError(GetType().FullName, exc); clear(); }
    }

    public void clear()
    {
      try
      {
        // Stop and clear decoder
        if (camera != null && camera.Decoder != null)
        {
          camera.Decoder.Stop();
        }
        // Keeps navigation from pointing at a camera after teardown; show resets it.
        selectedCamera = -1;

        if (cameras != null)
        {
          foreach (var cam in cameras)
          {
            cam.Clear();
          }
        }

        if (camControl != null)
        {
          // Each view is removed in its own try block, so a failure in one still lets the others
          // be cleared, and finally drops the reference either way.
          try
          {
            if (container.Children.Contains(camControl))
            {
              container.Children.Remove(camControl);
            }
            camControl.clear();
          }
          catch (Exception exc) { CLog.logError(GetType().FullName, exc); }
          finally { camControl = null; }
        }

        if (singleCameraView != null)
        {
          try
          {
            if (container.Children.Contains(singleCameraView))
            {
              container.Children.Remove(singleCameraView);
            }
            singleCameraView.Clear();
          }
          catch (Exception exc) { CLog.logError(GetType().FullName, exc); }
          finally { singleCameraView = null; }
        }

        if (multiCameraView != null)
        {
          multiCameraView.CameraSelectionEvent -= OnCameraSelection;
          try
          {
            if (container.Children.Contains(multiCameraView))
            {
              container.Children.Remove(multiCameraView);
            }
            multiCameraView.Clear();
          }
          catch (Exception exc) { CLog.logError(GetType().FullName, exc); }
          finally { multiCameraView = null; }
        }

        if (container != null)
        {
          try
          {
            if (display.Children.Contains(container))
            {
              display.Children.Remove(container);
            }
          }
          catch (Exception exc) { CLog.logError(GetType().FullName, exc); }
          finally { container = null; }
        }

        camera = null;
      }
      catch (Exception exc) { CLog.logError(GetType().FullName, exc); }
    }

    #region ILocalizableQuadContent
    public void OnCultureChanged(CultureEventArgs args)
    {
    }

    public void OnFullScreenMode()
    {
      CQuadEnvironment._item.Zoom(Mode.Full, container, display, zoomActions);
    }

    public void OnHalfScreenMode()
    {
      CQuadEnvironment._item.Zoom(Mode.Half, container, display, zoomActions);
    }
    #endregion ILocalizableQuadContent

    #region Event Handlers

    private void OnCameraSelection(object sender, CameraEventArgs args)
    {
      if (args != null)
      {
        selectedCamera = args.ID;
        // The event's ID is used directly as an index into cameras.
        camera = cameras[selectedCamera];
        OnViewChange();
      }
    }

    private void OnBeforeExpand(ZoomArgs args)
    {
      try
      {
        // Single- OR MultiCameraView
        cameraView.OnBeforeExpand(args);

        if (hasMultipleCameras)
        {
          // Expanding moves the control to the top; OnBeforeShrink moves it down by its own
          // height.
          camControl.Top(0);
        }
      }
      catch (Exception exc) { CLog.logError(GetType().FullName, exc); }
    }

    private void OnAfterExpand(ZoomArgs args)
    {
      try
      {
        // Single- OR MultiCameraView
        singleCameraView.OnAfterExpand(args);

        if (hasMultipleCameras)
        {
          multiCameraView.OnAfterExpand(args);

          if (args.Mode == Mode.Full)
          {
            // Centres the control in the wider full-screen area; a 1920-wide zoom on a 960-wide
            // display gives 480.
            double left = (args.Size.Width - display.Width) / 2;
            camControl.Left(left);
          }
        }
      }
      catch (Exception exc) { CLog.logError(GetType().FullName, exc); }
    }

    private void OnBeforeShrink(ZoomArgs args)
    {
      try
      {
        // Single- OR MultiCameraView
        cameraView.OnBeforeShrink(args);

        if (hasMultipleCameras)
        {
          double top = camControl.Height;
          camControl.Top(top);
        }
      }
      catch (Exception exc) { CLog.logError(GetType().FullName, exc); }
    }

    private void OnAfterShrink(ZoomArgs args)
    {
      try
      {
        // Single- OR MultiCameraView
        singleCameraView.OnAfterShrink(args);

        if (hasMultipleCameras)
        {
          multiCameraView.OnAfterShrink(args);

          double left = 0;
          camControl.Left(left);
        }
      }
      catch (Exception exc) { CLog.logError(GetType().FullName, exc); }
    }

    private void OnLeftClick()
    {
      try
      {
        if (selectedCamera > 0)
        {
          // Single view steps back one camera. Multi-view steps back two, or one when at index 1,
          // so the start never goes below 0.
          int offset = SingleCameraViewIsActive ?
              -1 : (selectedCamera > 1 ? -2 : -1);
          ShowCamera(offset);
        }
      }
      catch (Exception exc) { CLog.logError(GetType().FullName, exc); }
    }

    private void OnRightClick()
    {
      try
      {
        if (selectedCamera < cameras.Count - 1)
        {
          // Multi-view advances by two; with 6 cameras, a start of 0 moves to 2.
          int offset = SingleCameraViewIsActive ? 1 : 2;
          ShowCamera(offset);
        }
      }
      catch (Exception exc) { CLog.logError(GetType().FullName, exc); }
    }

    private void OnViewChange()
    {
      try
      {
        // Toggle between Single- and MultiCameraView
        if (SingleCameraViewIsActive)
        {
          cameraView.HideCamera(camera);
          camControl.ActionButton1Icon = singleViewIconName;
          cameraView = multiCameraView;

          // Entering multi-view shifts the start back so four cameras fit before the end. With 6
          // cameras and 4 selected, 6-4 is not more than 4, so the offset is -(4+4-6) = -2 and
          // cameras 2 to 5 show. With fewer than 4 cameras there is no shift.
          int offset = cameras.Count < 4 || cameras.Count - selectedCamera > 4 ?
            0 : -(selectedCamera + 4 - cameras.Count);
          ShowCamera(offset);
        }
        else
        {
          cameraView.HideCamera(camera);
          camControl.ActionButton1Icon = multiViewIconName;
          cameraView = singleCameraView;

          ShowCamera();
        }
      }
      catch (Exception exc) { CLog.logError(GetType().FullName, exc); }
    }

    private void OnPlay()
    {
      camControl.Action2Active = false;
      // Toggles the current decoder: an active one is stopped, anything else is started.
      if (camera?.Decoder?.IsActive == true)
      {
        camera?.Decoder?.Stop();
      }
      else
      {
        camera?.Decoder?.Start();
      }
    }

    #endregion Event Handlers

    #region Private Methods

    private void UpdateCamControl(int index)
    {
      UpdateCamControl(index, cameras[index].Caption);
    }

    private void UpdateCamControl(int index, string title)
    {
      // Right stays active while a full page remains past index; with 6 cameras in multi-view at
      // index 2, 2 < 6-4 is false. Left in multi-view also needs more than four cameras.
      int quadSize = SingleCameraViewIsActive ? 1 : 4;

      camControl._leftActive = ((SingleCameraViewIsActive && index > 0) ||
          (!SingleCameraViewIsActive && index > 0 && cameras.Count > 4));
      camControl._rightActive = (index < cameras.Count - quadSize);
      // The caption is shown only in single view.
      camControl._text = SingleCameraViewIsActive ? title : null;
    }

    private void ShowCamera(int offset = 0)
    {
      try
      {
        // The offset is applied before indexing; an index out of range throws, and the catch below
        // logs it.
        selectedCamera += offset;
        camera = cameras[selectedCamera];
        cameraView.ShowCamera(camera);

        if (hasMultipleCameras)
        {
          UpdateCamControl(selectedCamera);
        }
      }
      catch (Exception exc) { CLog.logError(GetType().FullName, exc); }
    }

    #endregion Private Methods

    #region Event Handling

    private void OnStarted(object sender, DecoderEventArgs args)
    {
      if (camControl == null) { return; }
      int id = camera.ID;
      int cameraId = args.ID;
    }

    private void OnStopped(object sender, DecoderEventArgs args)
    {
      if (camControl == null) { return; }
      int id = camera.ID;
      int cameraId = args.ID;
    }

    #endregion Event Handling
  }
}
