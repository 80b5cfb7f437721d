/*
 * Links every parameter info and pairing info on a device description to the datapoint type entry,
 * from the external provider, whose Id equals its DatapointTypeId. Parameter infos come from seven
 * parameter categories, both at device level and inside each function. Pairing infos come from
 * function inputs, outputs and scene stored datapoints. An id with no match records a problem but
 * the step goes on. Any thrown exception records a file error, sets CanContinue to false and
 * returns null, which makes Pipeline throw.
 */
namespace Pellabex.Xml.Processing.Steps
{
    using System.Collections.Generic;
    using System.Linq;
    using Pellabex.Models;
    using Pellabex.Models.Info;
    using Pellabex.Utils;

    /// <summary>
    /// Represents the step that reads the DatapointTypes info.
    /// </summary>
    public class ReadDatapointTypesInfoStep : PipelineStepBase
    {
        private readonly IExternalDataProvider _externalDataProvider;

        /// <summary>
        /// constructor with external data provider
        /// </summary>
        /// <param name="xmlInfoProvider">information provider for xml</param>
        /// <param name="externalDataProvider">external data provider</param>
        public ReadDatapointTypesInfoStep(IXmlFileStreamProvider xmlInfoProvider, IExternalDataProvider externalDataProvider) : base(xmlInfoProvider)
        {
            _externalDataProvider = externalDataProvider;
        }

        /// <summary>
        /// Allows us to process the DatapointTypes from the description file.
        /// </summary>
        /// <param name="deviceDescription">
        /// Device description.
        /// </param>
        /// <returns>
        /// DeviceDescription.
        /// </returns>
        public override DeviceDescription? Process(DeviceDescription deviceDescription)
        {
            // CanContinue is set before the try, so it stays true when the step succeeds,
            // including when some ids were unmatched.
            CanContinue = true;

            try
            {
                var datapointTypeInfo = _externalDataProvider.ProvideDatapointTypeInfos();
                ReadDatapointTypeData(deviceDescription, datapointTypeInfo);
                // The same instance is returned, changed in place.
                return deviceDescription;
            }
            catch (System.Exception ex)
            {
                // Links made and missing-id entries added before the failure stay in place and are
                // reported together with this entry.
                _exceptions.Add(new PipelineStepException(
                    PipelineStepExceptionType.IncorrectDatapointTypesFileException, ex));
                CanContinue = false;
                return null;
            }
        }

        private void ReadDatapointTypeData(DeviceDescription deviceDescription,
            IEnumerable<DatapointTypeInfo> dataPointTypeInfos)
        {
            var parameterInfos = new List<ParameterInfo?>();

            // At device level, Parameters and each of its categories may be null; the ?? fallback
            // then adds nothing.
            parameterInfos.AddRange(deviceDescription.Parameters?.ParameterEnumLongs?.Select(x => x.ParameterInfo) ?? new List<ParameterInfo?>());
            parameterInfos.AddRange(deviceDescription.Parameters?.EnumParameters?.Select(x => x.ParameterInfo) ?? new List<ParameterInfo?>());
            parameterInfos.AddRange(deviceDescription.Parameters?.ParameterValueShorts?.Select(x => x.ParameterInfo) ?? new List<ParameterInfo?>());
            parameterInfos.AddRange(deviceDescription.Parameters?.ParameterEnumBytes?.Select(x => x.ParameterInfo) ?? new List<ParameterInfo?>());
            parameterInfos.AddRange(deviceDescription.Parameters?.ParameterValueBytes?.Select(x => x.ParameterInfo) ?? new List<ParameterInfo?>());
            parameterInfos.AddRange(deviceDescription.Parameters?.ParameterValueLongs?.Select(x => x.ParameterInfo) ?? new List<ParameterInfo?>());
            parameterInfos.AddRange(deviceDescription.Parameters?.ParameterArrays?.Select(x => x.ParameterInfo) ?? new List<ParameterInfo?>());

            // The function-level collections are used without null checks. A null Parameters or
            // category on any function throws, and the catch in Process reports it as a file
            // error.
            parameterInfos.AddRange(deviceDescription.Functions.SelectMany(
                                        x => x.Parameters.ParameterEnumLongs.Select(y => y.ParameterInfo)));
            parameterInfos.AddRange(deviceDescription.Functions.SelectMany(
                                        x => x.Parameters.EnumParameters.Select(y => y.ParameterInfo)));
            parameterInfos.AddRange(deviceDescription.Functions.SelectMany(
                                        x => x.Parameters.ParameterValueShorts.Select(y => y.ParameterInfo)));
            parameterInfos.AddRange(deviceDescription.Functions.SelectMany(
                                        x => x.Parameters.ParameterEnumBytes.Select(y => y.ParameterInfo)));
            parameterInfos.AddRange(deviceDescription.Functions.SelectMany(
                                        x => x.Parameters.ParameterValueBytes.Select(y => y.ParameterInfo)));
            parameterInfos.AddRange(deviceDescription.Functions.SelectMany(
                                        x => x.Parameters.ParameterValueLongs.Select(y => y.ParameterInfo)));
            parameterInfos.AddRange(deviceDescription.Functions.SelectMany(
                                        x => x.Parameters.ParameterArrays.Select(y => y.ParameterInfo)));

            // Parameters without an info give null entries here; they are skipped, which is why
            // the lookups below use the ! operator.
            foreach (var parameterInfo in parameterInfos.Where(x => x != null))
            {
                // This is a linear search, and with duplicate ids the first entry wins. Example:
                // three infos whose DatapointTypeId matches no entry add three
                // IncorrectDatapointTypeIdException entries that carry no id or inner exception.
                var datapointTypeInfo = dataPointTypeInfos.FirstOrDefault(x => x.Id == parameterInfo!.DatapointTypeId);
                if (datapointTypeInfo != null)
                {
                    parameterInfo!.DatapointTypeInfo = datapointTypeInfo;
                }
                else
                {
                    _exceptions.Add(
                        new PipelineStepException(PipelineStepExceptionType.IncorrectDatapointTypeIdException));
                }
            }

            var pairingInfos = new List<PairingInfo?>();
            pairingInfos.AddRange(deviceDescription.Functions.SelectMany(x => x.Inputs).Select(x => x.PairingInfo));
            pairingInfos.AddRange(deviceDescription.Functions.SelectMany(x => x.Outputs).Select(x => x.PairingInfo));
            // Scenes provide their pairing info through StoredDatapoint; a null StoredDatapoint
            // throws and ends the step as a file error.
            pairingInfos.AddRange(deviceDescription.Functions.SelectMany(x => x.Scenes).Select(x => x.StoredDatapoint.PairingInfo));

            // Null pairing infos are skipped in the same way as null parameter infos.
            foreach (var pairingInfo in pairingInfos.Where(x => x != null))
            {
                var datapointTypeInfo = dataPointTypeInfos.FirstOrDefault(x => x.Id == pairingInfo!.DatapointTypeId);
                if (datapointTypeInfo != null)
                {
                    pairingInfo!.DatapointTypeInfo = datapointTypeInfo;
                }
                else
                {
                    // An unmatched pairing id uses the same exception type as an unmatched
                    // parameter id, so the two cases cannot be told apart in the collected list.
                    _exceptions.Add(
                        new PipelineStepException(PipelineStepExceptionType.IncorrectDatapointTypeIdException));
                }
            }
        }
    }
}
