namespace Pellabex.Xml.Processing.Steps
{
    using System.Collections.Generic;
    using Pellabex.Models;
    using Pellabex.Utils;

    /// <summary>
    /// Represents a base step that is meant to be inherited for custom steps.
    /// </summary>
    public abstract class PipelineStepBase : IPipelineStep
    {
        /// <summary>
        /// collection of exceptions
        /// </summary>
        protected readonly IList<PipelineStepException> _exceptions;

        /// <summary>
        /// XML file provider.
        /// </summary>
        protected readonly IXmlFileStreamProvider _xmlInfoProvider;

        /// <summary>
        /// default constructor
        /// </summary>
        public PipelineStepBase()
        { 
        }

        /// <summary>
        /// Constructs a pipeline step base.
        /// </summary>
        /// <param name="xmlInfoProvider">
        /// The xml file info provider.
        /// </param>
        public PipelineStepBase(IXmlFileStreamProvider xmlInfoProvider)
        {
            _exceptions = new List<PipelineStepException>();
            _xmlInfoProvider = xmlInfoProvider;
        }

        /// <summary>
        /// Gets the list of exceptions of current step.
        /// </summary>
        public IEnumerable<PipelineStepException>? StepExceptions => _exceptions;

        /// <summary>
        /// Gets the boolean value that determines whether the step
        /// can complete its task.
        /// </summary>
        public bool CanContinue { get; protected set; }

        /// <summary>
        /// Allows us to process the steps of a  Epos xml file.
        /// </summary>
        /// <param name="deviceDescription">
        /// Device description.
        /// </param>
        /// <returns>
        /// DeviceDescription.
        /// </returns> 
        public abstract DeviceDescription? Process(DeviceDescription deviceDescription);
    }
}
