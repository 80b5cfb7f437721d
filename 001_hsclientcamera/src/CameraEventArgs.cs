/*
 * Carries a view mode, a camera ID and an optional message, which defaults to null, for camera
 * events.
 */
using System;
using dalnetix.UI.Panel;

namespace hs_client_camera
{
  public sealed class CameraEventArgs : EventArgs
  {
    public CameraEventArgs(Mode mode, int id, string message = null)
    {
      Mode = mode;
      ID = id;
      Message = message;
    }

    public Mode Mode { get; private set; }
    public int ID { get; private set; }
    public string Message { get; private set; }
  }
}
