/*
 * Builds a device description by passing one DeviceDescription object through a fixed, ordered
 * list of steps. ReadDeviceDescription points the shared XML provider at the files and the device,
 * then runs the steps. Each step gets the description returned by the step before it, and the
 * exceptions each step reports are collected. If any step reports that it cannot continue, the run
 * stops with an ApplicationException.
 */
namespace Pellabex.Xml.Processing
{
    using System.Collections.Generic;
    using System.Reflection;
    using Pellabex.Models;
    using Pellabex.Utils;
    using Pellabex.Xml.Processing.Dependencies;
    using Pellabex.Xml.Processing.Steps;

    /// <summary>
    /// Represents a pipeline.
    /// </summary>
    public class Pipeline : IPipeline
    {
        /// <summary>
        /// Not readonly because Configure replaces the list on every run.
        /// </summary>
        IEnumerable<IPipelineStep> _steps;
        private readonly IXmlFileStreamProvider _xmlInfoProvider;
        private readonly IOperatorFactory _operatorFactory;
        private readonly IOperandFactory _operandFactory;
        private readonly IExternalDataProvider _externalDataProvider;
        /// <summary>
        /// Holds the problems the steps report during one ReadDeviceDescription call; it is cleared
        /// at the start of each run.
        /// </summary>
        private readonly List<PipelineStepException> _pipelineStepExceptions = new List<PipelineStepException>();

        /// <summary>
        /// constructor of pipeline
        /// </summary>
        /// <param name="xmlInfoProvider">xml Info provider.</param>
        /// <param name="operatorFactory">operator factory.</param>
        /// <param name="operandFactory">Operand factory.</param>
        /// <param name="externalDataProvider">External dataprovider.</param>
        public Pipeline(
            IXmlFileStreamProvider xmlInfoProvider,
            IOperatorFactory operatorFactory,
            IOperandFactory operandFactory,
            IExternalDataProvider externalDataProvider)
        {
            _xmlInfoProvider = xmlInfoProvider;
            _operandFactory = operandFactory;
            _operatorFactory = operatorFactory;
            _externalDataProvider = externalDataProvider;
            Configure();
        }

        void Configure()
        {
            _steps = PipelineSteps();
        }

        private IEnumerable<IPipelineStep> PipelineSteps()
        {
            // Order matters because each step works on the description the previous step returned.
            // A later step sees only what earlier steps attached; for example,
            // ReadDatapointTypesInfoStep links the ParameterInfo and PairingInfo objects that are
            // already present.
            var steps = new List<IPipelineStep>
            {
                new ReadDeviceDescriptionFileStep(_xmlInfoProvider),
                new ReadDependenciesInfoStep(
                    _xmlInfoProvider,
                    _operatorFactory,
                    _operandFactory),
                new ReadFunctionsInfoStep(_xmlInfoProvider, _externalDataProvider),
                new ReadChannelsInfoStep(_xmlInfoProvider, _externalDataProvider),
                new ReadParametersInfoStep(_xmlInfoProvider, _externalDataProvider),
                new ReadDeviceInfoStep(_xmlInfoProvider, _externalDataProvider),
                new ReadPairingsInfoStep(_xmlInfoProvider, _externalDataProvider),
                new ReadDatapointTypesInfoStep(_xmlInfoProvider, _externalDataProvider)
            };
            return steps;
        }

        /// <summary>
        /// Reads the Device description, the device file name is necessary.
        /// </summary>
        /// <param name="deviceFileName">
        /// Device file name.
        /// </param>
        /// <param name="xmlProjectManifestPrefix">
        /// Xml Project manifest prefix.
        /// </param>
        /// <param name="deviceDefinitionsProjectManifestPrefix">
        /// Device definitions project manifest prefix
        /// </param>
        /// <param name="assembly">
        /// Assembly for referencing embedded files
        /// </param>
        /// <returns>
        /// device description
        /// </returns>
        public DeviceDescription ReadDeviceDescription(string deviceFileName, string xmlProjectManifestPrefix, string deviceDefinitionsProjectManifestPrefix, Assembly assembly)
        {
            // Every step shares this provider, so its paths and device name must be set before the
            // steps run.
            _xmlInfoProvider.SetFilesPath(xmlProjectManifestPrefix, deviceDefinitionsProjectManifestPrefix, assembly);
            _xmlInfoProvider.SetDeviceName(deviceFileName);
            return GetDeviceDescription();
        }

        private DeviceDescription GetDeviceDescription()
        {
            var description = new DeviceDescription();
            _pipelineStepExceptions.Clear();
            // Rebuilding the steps gives each one a fresh exception list and a reset CanContinue,
            // because both live on the step instances; reusing the old steps would carry
            // exceptions over from the previous run.
            Configure();
            foreach (var step in _steps)
            {
                // The shown steps return null on failure but also set CanContinue to false, so the
                // check below stops the loop before a null description reaches the next step.
                description = step.Process(description);
                if (step.StepExceptions != null)
                {
                    // This happens before the CanContinue check, so the failing step's own
                    // exception is kept even though the method then throws.
                    _pipelineStepExceptions.AddRange(step.StepExceptions);
                }

                if (step.CanContinue == false)
                {
                    // If a step does not override ToString, the message contains the step's type
                    // name.
                    throw new System.ApplicationException("Step " + step.ToString() + " cannot be completed");
                }
            }

            return description;
        }
    }
}
