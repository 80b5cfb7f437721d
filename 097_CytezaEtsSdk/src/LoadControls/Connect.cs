/*
 * Parameterless load control wrapping an LdCtrlConnect element, either new or one passed to the
 * internal constructor.
 */
namespace Cyteza.Ets.Sdk.LoadControls
{
    using Cyteza.Ets.Xml.ObjectModel;

    public sealed class Connect : LoadControl
    {
        internal Connect(object xmlObjectModelLoadControl) : base((Element)xmlObjectModelLoadControl)
        {
        }

        public Connect() : base(new LdCtrlConnect())
        {
        }
    }
}
