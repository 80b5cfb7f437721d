/*
 * Wraps an LdCtrlProgressText element holding one text id, set by the public constructor or read
 * from an existing element, and exposed read-only through TextId.
 */
using Cyteza.Ets.Xml.ObjectModel;

namespace Cyteza.Ets.Sdk.LoadControls
{
	public sealed class ProgressText : LoadControl
	{
		internal ProgressText(object xmlObjectModelLoadControl) : base((Element)xmlObjectModelLoadControl)
		{
		}

		public ProgressText(uint textId) : base(new Cyteza.Ets.Xml.ObjectModel.LdCtrlProgressText())
		{
			this.TypedXmlLoadControl.TextId = textId;
		}

		public uint TextId { get { return this.TypedXmlLoadControl.TextId; } }

		private LdCtrlProgressText TypedXmlLoadControl { get { return (LdCtrlProgressText)this.XmlObjectModelLoadControl; } }
	}
}
