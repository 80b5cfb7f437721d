namespace Cyteza.Ets.Sdk
{
    /// <summary>
    /// Holds a looked-up reference to another SDK object, which may be null: once the lookup has run,
    /// a null result is kept as well and the lookup is not repeated.
    /// </summary>
    internal sealed class NullableCrossReference<T> where T : class
    {
        private readonly T _reference;

        internal NullableCrossReference(T reference)
        {
            _reference = reference;
        }

        internal T Reference
        {
            get { return _reference; }
        }
    }
}
