/*
 * Declares an empty user control that exposes only an ID computed from its full type name's hash.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;


namespace dalnetix.UI.Components.Control
{
    public class SpinningWheel : UserControl
    {
        public static readonly int ID = typeof(SpinningWheel).FullName.GetHashCode();
    }
}
