/*
 * Wraps an ObjectModel subtype collection so add-ins can read the subtypes of one data point type
 * by index, by name or by number. The name and number lookups scan the items through the generic
 * enumerator, which yields the stored values that are Sdk DatapointSubtype objects, and return the
 * first match or throw. CreateInstance turns each wrapped ObjectModel subtype into an Sdk subtype
 * whose parent collection is this one.
 */
using System.Linq;

// ReSharper disable once CheckNamespace

namespace Cyteza.Ets.Sdk.MasterData
	{
    /// <summary>
    /// Store typespecific datapoint subtypes.
    /// </summary>
    public sealed class DatapointSubtypeCollection : Sdk.DomCollection, System.Collections.Generic.IEnumerable<Sdk.MasterData.DatapointSubtype>
        {
        /// <summary>
        /// Both arguments go unchanged to the DomCollection base; parentObject is what Parent later
        /// casts to DatapointType.
        /// </summary>
        internal DatapointSubtypeCollection (ObjectModel.MasterData.DatapointSubtypeCollection deagleCollection, Sdk.DomObject parentObject) :
            base (deagleCollection, parentObject)
            {
            }

		/// <summary>
		/// Gets the parent.
		/// </summary>
		public new MasterData.DatapointType Parent
			{
            // Throws InvalidCastException when the parent given at construction is not a
            // DatapointType.
            get { return (MasterData.DatapointType) ParentInternal; }
            }

        /// <summary>
        /// Gets a data point subtype by index.
        /// </summary>
		public new Sdk.MasterData.DatapointSubtype this [int index]
			{
            get { return (Sdk.MasterData.DatapointSubtype) base [index]; }
            }

        /// <summary>
        /// Gets the <see cref="DatapointSubtype">DatapointSubtype</see> with the specified name.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentOutOfRangeException">No data point subtype with the name '{name}' exists</exception>
        public Sdk.MasterData.DatapointSubtype this [string name]
            {
            get
                {
                // This is a linear scan with an ordinal, case-sensitive string comparison; when
                // names repeat, the first one the enumerator yields wins.
                var query =
                    from p in this
                    where p.Name == name
                    select p;

                var result = query.FirstOrDefault();
                if (result != null)
                    {
                    return result;
                    }

                // Reached only when nothing matches; for example, name "X" gives the message No
                // data point subtype with name 'X' exists, with parameter name name.
                throw new System.ArgumentOutOfRangeException ("name", string.Format ("No data point subtype with name '{0}' exists", name));
                }
            }

        /// <summary>
        /// Gets the <see cref="DatapointSubtype">DatapointSubtype</see> with the specified number.
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentOutOfRangeException">No data point subtype with the number '{number}' exists</exception>
        public Sdk.MasterData.DatapointSubtype this [uint number]
            {
            get
                {
                // An int argument such as 3 binds to the index indexer, so a lookup by number
                // needs a uint, for example collection[3u].
                var query =
                    from p in this
                    where p.Number == number
                    select p;

                var result = query.FirstOrDefault ();
                if (result != null)
                    {
                    return result;
                    }

                throw new System.ArgumentOutOfRangeException ("number", string.Format ("No data point subtype with number {0} exists", number));
                }
            }

        #region IEnumerable<DatapointSubtype> Members

        /// <summary>
        /// The non-generic enumerator delegates to the generic one, so both yield the same filtered
        /// sequence.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator ()
            {
            return GetEnumerator ();
            }

        /// <summary>
        /// Retrieves an <see cref="IEnumerator{T}">IEnumerator{Sdk.MasterData.DatapointSubtype}</see> object over all items in this collection.
        /// </summary>
        /// <returns>an <see cref="IEnumerator{T}">IEnumerator{Sdk.MasterData.DatapointSubtype}</see> object over all items in this collection</returns>
        public new System.Collections.Generic.IEnumerator<Sdk.MasterData.DatapointSubtype> GetEnumerator ()
            {
            // OfType drops any stored value that is not an Sdk DatapointSubtype, including null
            // values.
            return InnerList.Values.OfType<Sdk.MasterData.DatapointSubtype> ().GetEnumerator ();
            }
        #endregion

        /// <summary>
        /// The as-cast hands null to the constructor when deagleObject is not an ObjectModel
        /// DatapointSubtype.
        /// </summary>
        internal override Sdk.DomObject CreateInstance (ObjectModel.DomObject deagleObject)
            {
            return new Sdk.MasterData.DatapointSubtype (deagleObject as ObjectModel.MasterData.DatapointSubtype,
                this);
            }
        }
    }
