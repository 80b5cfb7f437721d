/*
 * STAND-IN for WPF's PresentationCore, which Mono does not have: the type that 126's page view
 * models name in their signatures (a page's icon), so Mono loads those classes in the tests.
 * It is copied beside the tests only; Windows loads its own WPF before it.
 */
namespace System.Windows.Media
{
    public abstract class ImageSource
    {
    }
}
