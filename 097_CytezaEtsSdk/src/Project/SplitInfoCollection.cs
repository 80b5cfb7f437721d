/*
 * Exposes the split points of an installation as SplitInfo wrappers. Items can be reached by
 * position or by their cookie GUID, and CreateInstance gives each new wrapper this collection and
 * its parent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.ObjectModel;

namespace Cyteza.Ets.Sdk.Project
{
	public class SplitInfoCollection : DomCollection, IEnumerable<SplitInfo>
	{
		#region Construction

		internal SplitInfoCollection(Cyteza.Ets.ObjectModel.ReadOnlyDomCollection deagleCollection, DomObject parentObject)
			: base(deagleCollection, parentObject)
		{
		}

		#endregion // Construction

		#region Overrides

		internal override DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject)
		{
			return new SplitInfo(deagleObject, this.ParentInternal, this);
		}

		#endregion

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		#region Public

		public new IEnumerator<SplitInfo> GetEnumerator()
		{
			// Only InnerList entries that are SplitInfo instances are yielded; any others are
			// skipped.
			return this.InnerList.Values.OfType<SplitInfo>().GetEnumerator();
		}

		public new SplitInfo this[int index]
		{
			get
			{
				return (SplitInfo)base[index];
			}
		}

		public SplitInfo this[Guid cookie]
		{
			get
			{
				// The cookie lookup is a linear scan over the enumerator. If cookies repeat, the
				// first one enumerated wins.
				var splitInfoCollection = this.Where(s => s.Cookie == cookie);

				var splitinfo = splitInfoCollection.FirstOrDefault();
				if (splitinfo == null)
				{
					// A missing cookie throws instead of returning null, so callers that need to
					// probe must enumerate the collection themselves.
					throw new ArgumentException(string.Format("No split info with cookie '{0}' exists", cookie));
				}

				return splitinfo;
			}
		}

		#endregion // Public
	}
}
