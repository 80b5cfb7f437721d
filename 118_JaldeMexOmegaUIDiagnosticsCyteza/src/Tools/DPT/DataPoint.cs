/*
 * Base contract for datapoint types. Each subclass lists the ids it handles in Ids and converts
 * values both ways: from text or raw bytes into an object, and from text or an object into raw
 * bytes.
 */
namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Tools.DPT
{
    /// <summary>
    /// Internal and abstract, so only subclasses in this assembly provide the actual encoding for
    /// each id.
    /// </summary>
    internal abstract class DataPoint
    {
        /// <summary>
        /// The Id of the DPT
        /// </summary>
        public abstract string[] Ids { get; }

        /// <summary>
        /// parse a string into all the dpt version
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public abstract object FromDataPoint(string data);

        /// <summary>
        /// parse a raw data into all dpt
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public abstract object FromDataPoint(byte[] data);

        /// <summary>
        /// Transform a string to raw data
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public abstract byte[] ToDataPoint(string value);

        /// <summary>
        /// Transform an object to raw data
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public abstract byte[] ToDataPoint(object value);
    }
}
