/*
 * Passes the wrapped object-model segment's memory type, address and user-memory flag straight
 * through, reading them on each access without caching.
 */
using Cyteza.Ets.Common.Types.Enumerations;

namespace Cyteza.Ets.Sdk.Product
{
	public sealed class ApplicationAbsoluteSegment : ApplicationSegment
	{
		/// <summary>
		/// Internal, so only code in this assembly creates these wrappers.
		/// </summary>
		internal ApplicationAbsoluteSegment(Cyteza.Ets.ObjectModel.Product.ApplicationAbsoluteSegment deagleObject, ApplicationSegmentCollection parentCollection)
			: base(deagleObject, parentCollection)
		{
		}

		public MemoryType MemoryType { get { return this.TypedDeagleObject.MemoryType; } }

		/// <summary>
		/// The cast holds because the constructor hands the base class an absolute segment.
		/// </summary>
		private Cyteza.Ets.ObjectModel.Product.ApplicationAbsoluteSegment TypedDeagleObject { get { return (Cyteza.Ets.ObjectModel.Product.ApplicationAbsoluteSegment)this.DeagleObject; } }
		public uint Address { get { return TypedDeagleObject.Address; } }
		public bool UserMemory { get { return TypedDeagleObject.UserMemory; } }
	}
}
