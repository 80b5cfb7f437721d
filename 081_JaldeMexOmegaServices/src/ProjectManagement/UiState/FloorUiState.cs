/*
 * Holds one floor's view settings for the plan editor: zoom, scroll offsets, and opacities for the
 * plan and its links. All are set by the constructor and can be changed afterwards.
 */
namespace JaldeMex.Omega.Services.ProjectManagement.UiState
{
    public class FloorUiState
    {
        public double Zoom { get; set; }

        public double HorizontalOffset { get; set; }

        public double VerticalOffset { get; set; }

        public double Opacity { get; set; }

        public double LinkOpacity { get; set; }

        public FloorUiState(double zoom, double horizontalOffset, double verticalOffset, double opacity,
            double linkOpacity)
        {
            Zoom = zoom;
            HorizontalOffset = horizontalOffset;
            VerticalOffset = verticalOffset;
            Opacity = opacity;
            LinkOpacity = linkOpacity;
        }
    }
}
