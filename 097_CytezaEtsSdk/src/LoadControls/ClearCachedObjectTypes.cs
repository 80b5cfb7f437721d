/*
 * Parameterless load control that wraps an LdCtrlClearCachedObjectTypes element, either newly
 * created or passed in through the internal constructor.
 */
namespace Cyteza.Ets.Sdk.LoadControls
{
    using Cyteza.Ets.Xml.ObjectModel;

    public sealed class ClearCachedObjectTypes : LoadControl
    {
        internal ClearCachedObjectTypes(object xmlObjectModelLoadControl) : base((Element)xmlObjectModelLoadControl)
        {
        }

        public ClearCachedObjectTypes() : base(new LdCtrlClearCachedObjectTypes())
        {
        }
 }
}
