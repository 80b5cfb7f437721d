/*
 * Wraps an LdCtrlMapError element holding a filter byte, an original error code and the error code
 * it maps to; the values are set at construction and exposed read-only.
 */
using Cyteza.Ets.Xml.ObjectModel;

namespace Cyteza.Ets.Sdk.LoadControls
{
	public sealed class MapError : LoadControl
	{
		/// <summary>
		/// Wraps an existing element; a non-Element argument fails the cast with
		/// InvalidCastException.
		/// </summary>
		internal MapError(object xmlObjectModelLoadControl) : base((Element)xmlObjectModelLoadControl)
		{
		}

		public MapError(byte ldCtrlFilter, uint originalError, uint mappedError) : base(new Cyteza.Ets.Xml.ObjectModel.LdCtrlMapError())
		{
			this.TypedXmlLoadControl.LdCtrlFilter = ldCtrlFilter;
			this.TypedXmlLoadControl.OriginalError = originalError;
			this.TypedXmlLoadControl.MappedError = mappedError;
		}

		/// <summary>
		/// Same as the three-argument form with the filter set to 0.
		/// </summary>
		public MapError(uint originalError, uint mappedError) : base(new Cyteza.Ets.Xml.ObjectModel.LdCtrlMapError())
		{
			this.TypedXmlLoadControl.LdCtrlFilter = 0;
			this.TypedXmlLoadControl.OriginalError = originalError;
			this.TypedXmlLoadControl.MappedError = mappedError;
		}

		public byte LdCtrlFilter { get { return this.TypedXmlLoadControl.LdCtrlFilter; } }
		public uint OriginalError { get { return this.TypedXmlLoadControl.OriginalError; } }
		public uint MappedError { get { return this.TypedXmlLoadControl.MappedError; } }
		private LdCtrlMapError TypedXmlLoadControl { get { return (LdCtrlMapError)this.XmlObjectModelLoadControl; } }
	}
}
