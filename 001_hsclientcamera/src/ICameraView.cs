/*
 * Contract for a view that shows or hides cameras and is notified before and after expand and
 * shrink zoom transitions.
 */
using dalnetix.UI.Panel;

namespace hs_client_camera
{
    internal interface ICameraView
    {
        void ShowCamera(Camera camera);

        void HideCamera(Camera camera);

        void OnBeforeExpand(ZoomArgs args);

        void OnAfterExpand(ZoomArgs args);

        void OnBeforeShrink(ZoomArgs args);

        void OnAfterShrink(ZoomArgs args);
    }
}
