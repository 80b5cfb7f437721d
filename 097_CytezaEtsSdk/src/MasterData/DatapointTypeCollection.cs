/*
 * Wraps the ObjectModel collection of data point types held by the CYTEZA master data and exposes
 * each type by index, by name or by number. Both lookups walk the collection through the generic
 * enumerator, which returns the stored values that are Sdk DatapointType objects, and either
 * return the first match or throw ArgumentOutOfRangeException. CreateInstance builds the Sdk
 * wrapper for an ObjectModel type, with this collection as its parent collection.
 */
using System.Linq;

// ReSharper disable once CheckNamespace

namespace Cyteza.Ets.Sdk.MasterData
	{
    /// <summary>
    /// Collection of datapoint types.
    /// </summary>
    public sealed class DatapointTypeCollection : DomCollection, System.Collections.Generic.IEnumerable<MasterData.DatapointType>
		{
        /// <summary>
        /// CytezaMasterData.DatapointTypes creates this collection with itself as parentObject, which
        /// is why the Parent cast to CytezaMasterData holds there.
        /// </summary>
        internal DatapointTypeCollection (ObjectModel.MasterData.DatapointTypeCollection deagleCollection, 
            DomObject parentObject) : base (deagleCollection, parentObject)
			{
			}

        /// <summary>
        /// Gets the parent CYTEZA master data object.
        /// </summary>
        public new MasterData.CytezaMasterData Parent
			{
            get { return (MasterData.CytezaMasterData) ParentInternal; }
			}

        /// <summary>
        /// Gets a data point type by index.
        /// </summary>
        public new MasterData.DatapointType this [int index]
            {
            get { return (MasterData.DatapointType) base [index]; }
            }

        /// <summary>
        /// Gets the <see cref="DatapointType">DatapointType</see> with the specified name.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentOutOfRangeException">No data point type with the name '{name}' exists</exception>
        public MasterData.DatapointType this [string name]
			{
            get
                {
                // This uses the same linear, ordinal and case-sensitive match as the subtype
                // collection; when names repeat, the first hit is returned.
                var query =
                    from p in this
                    where p.Name == name
                    select p;

                var result = query.FirstOrDefault();
                if (result != null)
                    {
                    return result;
                    }

                throw new System.ArgumentOutOfRangeException ("name", string.Format ("No data point type with name '{0}' exists", name));
                }
            }

        /// <summary>
        /// Gets the <see cref="DatapointType">DatapointType</see> with the specified number.
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentOutOfRangeException">No data point type with the number '{number}' exists</exception>
        public MasterData.DatapointType this [uint number]
            {
            get
                {
                // Pass a uint, for example types[1u]; an int literal picks the index indexer
                // instead.
                var query =
                    from p in this
                    where p.Number == number
                    select p;

                var result = query.FirstOrDefault();
                if (result != null)
                    {
                    return result;
                    }

                // For number 7 with no match, the message reads No data point type with number 7
                // exists, with parameter name number.
                throw new System.ArgumentOutOfRangeException ("number", string.Format ("No data point type with number {0} exists", number));
                }
            }

        #region IEnumerable<DatapointType> Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator ()
            {
            return GetEnumerator ();
            }

        /// <summary>
        /// Retrieves an <see cref="IEnumerator{ T}">IEnumerator{DatapointType}</see> object over all items in this collection.
        /// </summary>
        /// <returns>an <see cref="IEnumerator{T}">IEnumerator{DatapointType}</see> object over all items in this collection</returns>
        public new System.Collections.Generic.IEnumerator<MasterData.DatapointType> GetEnumerator ()
            {
            // OfType skips values that are not Sdk DatapointType objects, and it also skips null
            // values.
            return InnerList.Values.OfType<MasterData.DatapointType> ().GetEnumerator ();
            }
        #endregion

        /// <summary>
        /// The direct cast throws InvalidCastException if deagleObject is not an ObjectModel
        /// DatapointType.
        /// </summary>
        internal override DomObject CreateInstance (ObjectModel.DomObject deagleObject)
            {
            return new MasterData.DatapointType ((ObjectModel.MasterData.DatapointType) deagleObject, this);
            }
		}
	}
