/*
 * Wraps an LdCtrlLoadImageRelMem element that addresses an object only by index and carries an
 * unsigned 32-bit offset and size. With no alternative addressing form and no Specified flags,
 * every getter returns the stored value directly.
 */
using Cyteza.Ets.Xml.ObjectModel;

namespace Cyteza.Ets.Sdk.LoadControls
{
	public sealed class LoadImageRelMem : LoadControl
	{
		internal LoadImageRelMem(object xmlObjectModelLoadControl) : base((Element)xmlObjectModelLoadControl)
		{
		}

		public LoadImageRelMem(byte objectIndex, uint offset, uint size) : base(new Cyteza.Ets.Xml.ObjectModel.LdCtrlLoadImageRelMem())
		{
			this.TypedXmlLoadControl.ObjIdx = objectIndex;
			this.TypedXmlLoadControl.Offset = offset;
			this.TypedXmlLoadControl.Size = size;
		}

		public byte ObjectIndex { get { return this.TypedXmlLoadControl.ObjIdx; } }

		public uint Offset { get { return this.TypedXmlLoadControl.Offset; } }

		public uint Size { get { return this.TypedXmlLoadControl.Size; } }

		private LdCtrlLoadImageRelMem TypedXmlLoadControl { get { return (LdCtrlLoadImageRelMem)this.XmlObjectModelLoadControl; } }
	}
}
