/*
 * STAND-IN for WPF's PresentationFramework, which Mono does not have: the type of the analyse
 * panel's plug-in control field (126), which the convert panel's code loads, so Mono loads those
 * classes in the tests. It is copied beside the tests only; Windows loads its own WPF before it.
 */
namespace System.Windows.Controls
{
    public class Control
    {
    }
}
