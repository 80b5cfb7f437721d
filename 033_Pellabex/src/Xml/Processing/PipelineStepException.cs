namespace Pellabex.Xml.Processing
{
    using System;

    /// <summary>
    /// Pipeline step exception
    /// </summary>
    public class PipelineStepException : Exception
    {
        /// <summary>
        /// Constructs a new exception.
        /// </summary>
        /// <param name="type">
        /// The type of the exception
        /// </param>
        /// <param name="ex">
        /// The exception
        /// </param>
        public PipelineStepException(PipelineStepExceptionType type, Exception ex)
        {
            this.Type = type;
            this.InternalException = ex;
        }

        /// <summary>
        /// Constructs a new exception.
        /// </summary>
        /// <param name="type">
        /// The type of the exception
        /// </param>
        public PipelineStepException(PipelineStepExceptionType type)
        {
            this.Type = type;
        }

        /// <summary>
        /// Gets the type of exception.
        /// </summary>
        public PipelineStepExceptionType Type { get; private set; }

        /// <summary>
        /// Gets the reference to base exception.
        /// </summary>
        public Exception InternalException { get; private set; }
    }
}
