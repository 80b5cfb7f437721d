/*
 * Parameterless load control wrapping an LdCtrlClearLCFilterTable element, built fresh by the
 * public constructor or taken from an existing element by the internal one.
 */
namespace Cyteza.Ets.Sdk.LoadControls
{
    using Cyteza.Ets.Xml.ObjectModel;

    public sealed class ClearLCFilterTable : LoadControl
    {
        internal ClearLCFilterTable(object xmlObjectModelLoadControl) : base((Element)xmlObjectModelLoadControl)
        {
        }

        public ClearLCFilterTable() : base(new LdCtrlClearLCFilterTable())
        {
        }

        private LdCtrlClearLCFilterTable TypedXmlLoadControl
        {
            get
            {
                return (LdCtrlClearLCFilterTable)XmlObjectModelLoadControl;
            }
        }
    }
}
