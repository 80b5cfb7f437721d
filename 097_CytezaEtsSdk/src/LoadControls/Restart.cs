/*
 * Wraps an LdCtrlRestart element with no fields of its own; the public constructor creates an
 * empty one.
 */
using Cyteza.Ets.Xml.ObjectModel;

namespace Cyteza.Ets.Sdk.LoadControls
{
	public sealed class Restart : LoadControl
	{
		internal Restart(object xmlObjectModelLoadControl) : base((Element)xmlObjectModelLoadControl)
		{
		}

		public Restart() : base(new LdCtrlRestart())
		{
		}

		private LdCtrlRestart TypedXmlLoadControl { get { return (LdCtrlRestart)this.XmlObjectModelLoadControl; } }
	}
}
