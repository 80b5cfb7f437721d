namespace Cyteza.Ets.Common.Types.Exceptions
{
    /// <summary>
    /// An ObjectModelException with the reason ZombieException
    /// </summary>
    public class ZombieException : ObjectModelException
    {
        /// <summary>
        /// Constructor for a ZombieException
        /// </summary>
        /// <param name="objectDescription">A description of the zombie object</param>
        public ZombieException(string objectDescription)
            : base(typeof(ZombieException), "ZombieMessage", objectDescription)
        {
            
        }
    }
}
