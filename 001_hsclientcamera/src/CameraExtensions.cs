/*
 * Gives the camera's decoder URI as text with any "user:password@" part removed, or null when
 * there is no camera.
 */
namespace hs_client_camera
{
  static class CameraExtensions
  {
    public static string GetCleanUri(this Camera camera)
    {
      if (camera == null) { return null; }
      if (string.IsNullOrEmpty(camera.Decoder.Uri.UserInfo)) { return camera.Decoder.Uri.ToString(); }
      return camera.Decoder.Uri.ToString().Replace(camera.Decoder.Uri.UserInfo + "@", string.Empty);
    }
  }
}
