namespace Cyteza.Ets.Common.Types.Exceptions
{
    /// <summary>
    /// An ObjectModelException with the reason IpConstraintViolation exception
    /// </summary>
    public class IpConstraintViolationException : ObjectModelException
    {

        private readonly IpConstraintResult _result;

        /// <summary>
        /// Indicates the violated IP constraint.
        /// </summary>
        public IpConstraintResult Reason { get { return _result; } }
        /// <summary>
        /// Constructor with format arguments.
        /// </summary>
        /// <param name="result">The violated IP constraint</param>
        /// <param name="arguments">The format string arguments</param>
        public IpConstraintViolationException(IpConstraintResult result, params object[] arguments)
            : base(typeof(IpConstraintViolationException), result.ToString(), arguments)
        {
            _result = result;
        }

        /// <summary>
        /// Constructor without inner exception.
        /// </summary>
        /// <param name="result">The violated IP constraint</param>
        public IpConstraintViolationException(IpConstraintResult result)
            : base(typeof(IpConstraintViolationException), result.ToString())
        {
            _result = result;
        }
    }
}
