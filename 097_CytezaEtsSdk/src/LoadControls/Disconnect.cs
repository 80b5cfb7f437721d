/*
 * Parameterless load control wrapping an LdCtrlDisconnect element, either newly created or one
 * handed to the internal constructor.
 */
namespace Cyteza.Ets.Sdk.LoadControls
{
    using Cyteza.Ets.Xml.ObjectModel;

    public sealed class Disconnect : LoadControl
    {
        internal Disconnect(object xmlObjectModelLoadControl) : base((Element)xmlObjectModelLoadControl)
        {
        }

        public Disconnect() : base(new LdCtrlDisconnect())
        {
        }
    }
}
